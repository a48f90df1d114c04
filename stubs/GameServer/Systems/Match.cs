// Stand-in for the game's server: matching roles for a dungeon room (jobs.md 63-64): the queue, the match and going in.
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// A room is entered through a match (MSGC2S_CREATEMATCH, 21/67 type 1 {room}: UIActiveCopy's
    /// enter button, a GoWay of type 4). A role that asks for a room alone is offered to go in
    /// alone (MSGS2C_MATCHROOM_ENTER_SIGNLE, 20/68 type 5 {room, match} → the client's prompt);
    /// going alone (MSGC2S_MATCHROOM_ENTER_SINGLE, type 5, oper 1) enters the room
    /// (<see cref="CopyRoom.Enter"/>); cancelling (MSGC2S_MATCHROOM_CANCEL, type 4) ends the match
    /// (MSGS2C_ENDMATCHROOM, type 8). A room with no entry left today is not matched.
    /// </summary>
    public class Match : GameSystem
    {
        private const int Alone = 1;

        /// <summary>The waiting roles: role id → (room, match index).</summary>
        private static readonly Dictionary<uint, (int Room, int Index)> waiting = new Dictionary<uint, (int, int)>();
        private static int lastIndex;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_CREATEMATCH>();
                yield return Of<MSGC2S_MATCHROOM_ENTER_SINGLE>();
                yield return Of<MSGC2S_MATCHROOM_CANCEL>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            uint id = c.Role.CharId;
            if ((param, type) == Of<MSGC2S_CREATEMATCH>())
            {
                int room = MySerializer.Deserialize<MSGC2S_CREATEMATCH>(body).index;
                if (!CopyRoom.CanEnter(c, room))
                    return;
                int index;
                lock (waiting)
                {
                    index = ++lastIndex;
                    waiting[id] = (room, index);
                }
                c.Send(new MSGS2C_MATCHROOM_ENTER_SIGNLE { index = room, matchindex = index });
                Log.Info(c.Name, "match " + index + " for room " + room + ": alone, offered to go in alone");
                return;
            }
            (int Room, int Index) match;
            lock (waiting)
            {
                if (!waiting.TryGetValue(id, out match))
                {
                    Log.Info(c.Name, "no match waiting");
                    return;
                }
                waiting.Remove(id);
            }
            if ((param, type) == Of<MSGC2S_MATCHROOM_ENTER_SINGLE>() && MySerializer.Deserialize<MSGC2S_MATCHROOM_ENTER_SINGLE>(body).oper == Alone)
            {
                CopyRoom.Enter(c, match.Room);
                return;
            }
            c.Send(new MSGS2C_ENDMATCHROOM { matchindex = match.Index });
            Log.Info(c.Name, "match " + match.Index + " for room " + match.Room + " cancelled");
        }
    }
}
