// Stand-in for the game's server: the role's moves (where it walks to is where it stands when it enters again).
using System.Collections.Generic;
using System.Globalization;

namespace ServerStandIn
{
    /// <summary>
    /// Movement (jobs.md 7). The client's move messages (MSGC2S_NEWMOVE, family 21/4, its byType
    /// after the u64 game time: 1 a move by the joystick from a place, 2 the stop at a place, 6 a
    /// step of a walk to a point, from a place towards the next corner) tell where the role is;
    /// the server keeps that place on the role (X, Z), which the player data and the region-enter
    /// message send when it enters again. The client moves the role itself: the messages are not
    /// answered. Type 10, the map window's question for the lines, goes to MapTravel.
    /// </summary>
    public class Move : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            // The type byte at offset 14 is the game time's: the family takes every type.
            get { yield return ((byte)EClientMsgTypeLogic.client_msgtype_newmove, AnyType); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            byte kind = MySerializer.Deserialize<MSGC2S_NEWMOVE>(body).byType;
            float x, z;
            string what;
            switch ((C2S_NEWMOVE)kind)
            {
                case C2S_NEWMOVE.C2S_NEWMOVE_SHAPEMOVE:
                    MSGC2S_C2LOGIC_SHAPEMOVE move = MySerializer.Deserialize<MSGC2S_C2LOGIC_SHAPEMOVE>(body);
                    (x, z, what) = (move.fStartX, move.fStartZ, "moves from");
                    break;
                case C2S_NEWMOVE.C2S_NEWMOVE_SHAPESTOP:
                    MSGC2S_C2LOGIC_SHAPEMOVE_STOP stop = MySerializer.Deserialize<MSGC2S_C2LOGIC_SHAPEMOVE_STOP>(body);
                    (x, z, what) = (stop.fEndX, stop.fEndZ, "stops at");
                    break;
                case C2S_NEWMOVE.C2S_NEWMOVE_MOVESTEP:
                    MSGC2S_MOVESTEP step = MySerializer.Deserialize<MSGC2S_MOVESTEP>(body);
                    (x, z, what) = (step.fStartX, step.fStartZ, "walks towards " + F(step.fDestX) + "," + F(step.fDestZ) + " from");
                    break;
                case C2S_NEWMOVE.C2S_NEWMOVE_QUESTSWITCH:
                    MapTravel.Lines(c, MySerializer.Deserialize<MSGC2S_QUESTSWITCH>(body));
                    return;
                default:
                    Log.Info(c.Name, "move message type " + kind + ": not kept");
                    return;
            }
            c.Role.X = x;
            c.Role.Z = z;
            c.Save();
            Log.Info(c.Name, what + " " + F(x) + "," + F(z));
        }

        private static string F(float v)
        {
            return v.ToString("0.#", CultureInfo.InvariantCulture);
        }
    }
}
