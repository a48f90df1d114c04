// Stand-in for the game's server: the role's moves (where it walks to is where it stands when it enters again).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Movement. The client's move messages (MSGC2S_NEWMOVE, family 21/4, its byType
    /// after the u64 game time: 1 a move by the joystick from a place, 2 the stop at a place, 6 a
    /// step of a walk to a point, from a place towards the next corner) tell where the role is;
    /// the server keeps that place on the role (X, Z), which the player data and the region-enter
    /// message send when it enters again. The client moves the role itself; the roles on the same
    /// map see it move (MSGS2C_LOGIC2C_SHAPEMOVE, 20/4 type 1 → OnOtherMove, a step of a walk as a
    /// move towards its corner; MSGS2C_LOGIC2C_SHAPEMOVE_STOP, 20/4 type 2 → OnOtherStop). Type 10,
    /// the map window's question for the lines, goes to MapTravel. Roles on one map see each other:
    /// when a client has loaded a map it gets the roles there (MSGS2C_RGNADDSHAPE, 20/1 type 4, type
    /// 100, the player record of their base properties, what they wear, their PK mode and their mount) and they
    /// get it; a role that leaves the map or the world goes from theirs (MSGS2C_RGNDELSHAPE, 20/1
    /// type 5).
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
            MSGS2C_NEWMOVE seen;
            if ((C2S_NEWMOVE)kind == C2S_NEWMOVE.C2S_NEWMOVE_SHAPESTOP)
                seen = new MSGS2C_LOGIC2C_SHAPEMOVE_STOP { nTargetType = (int)ObjectType.NTYPE_PLAYER, nTargetID = (int)c.Role.CharId, fEndX = x, fEndZ = z };
            else
            {
                float dir = (C2S_NEWMOVE)kind == C2S_NEWMOVE.C2S_NEWMOVE_SHAPEMOVE
                    ? MySerializer.Deserialize<MSGC2S_C2LOGIC_SHAPEMOVE>(body).fMoveDir
                    : Direction(MySerializer.Deserialize<MSGC2S_MOVESTEP>(body), x, z);
                seen = new MSGS2C_LOGIC2C_SHAPEMOVE { nTargetType = (int)ObjectType.NTYPE_PLAYER, nTargetID = (int)c.Role.CharId, fStartX = x, fStartZ = z, fFaceDir = dir, fMoveDir = dir, nMoveType = 1 };
            }
            foreach (Client o in OnMap(c, false))
                o.Send(seen);
        }

        private static float Direction(MSGC2S_MOVESTEP step, float x, float z)
        {
            return Helper.GetRadian(step.fDestX - x, step.fDestZ - z);
        }

        public override void Left(Client c)
        {
            Hide(c);
        }

        /// <summary>The clients whose roles are on the client's map (with it or not).</summary>
        public static List<Client> OnMap(Client c, bool withSelf)
        {
            List<Client> list = Systems.Others(c).Where(o => o.Role != null && o.Role.MapId == c.Role.MapId).ToList();
            if (withSelf)
                list.Add(c);
            return list;
        }

        /// <summary>The client has loaded its map: it and the roles there see each other.</summary>
        public static void ShowPlayers(Client c)
        {
            foreach (Client o in OnMap(c, false))
            {
                c.Send(AddShape(o.Role));
                o.Send(AddShape(c.Role));
                Log.Info(c.Name, "sees " + o.Role.Name + " and is seen");
            }
        }

        /// <summary>The role leaves its map: the roles there no longer see it.</summary>
        public static void Hide(Client c)
        {
            MSGS2C_RGNDELSHAPE del = new MSGS2C_RGNDELSHAPE();
            del.nTargetID = (int)c.Role.CharId;
            del.nTargType = (int)ObjectType.NTYPE_PLAYER;
            foreach (Client o in OnMap(c, false))
                o.Send(del);
        }

        private static MSGS2C_RGNADDSHAPE AddShape(RoleRecord r)
        {
            byte[] record = PlayerData.Pack(new[]
            {
                (ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY, PlayerData.BaseProperty(r)),
                (ECBINARYDATAWITHCLIENT.ECB_EQUIPMENT, PlayerData.Items(r.Equips)),
                (ECBINARYDATAWITHCLIENT.ECB_PKDATA, Pk.Record(r)),
                (ECBINARYDATAWITHCLIENT.ECB_RIDE_BRIEF, RideSystem.Brief(r)),
            });
            return MapSystem.AddShape(ObjectType.NTYPE_PLAYER, r.CharId, r.X, r.Z, r.Speed, r.RegionId, record);
        }

        private static string F(float v)
        {
            return v.ToString("0.#", CultureInfo.InvariantCulture);
        }
    }
}
