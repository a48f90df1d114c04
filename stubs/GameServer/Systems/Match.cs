// Stand-in for the game's server: matching roles for a dungeon room: the queue, the match and going in.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ServerStandIn
{
    /// <summary>
    /// A room is entered through a match (MSGC2S_CREATEMATCH, 21/67 type 1 {room}: UIActiveCopy's
    /// enter button, a GoWay of type 4); a room with no entry left today is not matched. The role
    /// joins the room's queue and gets its place in it (MSGS2C_SYNCMATCHINFO, 20/68 type 7 {room,
    /// 0 seconds waited, roles waiting} → the match indicator UIRoomMatch). When other roles wait for
    /// the room, all of them are matched: each gets the match (MSGS2C_MATCHROOM_UPDATEENTERCHECK,
    /// type 6 {room, match, each role and whether it agreed} → UIMatchTeam) and answers it
    /// (MSGC2S_MATCHROOM_ENTER_ACK, type 3: 1 agree, 0 refuse, 2 the window closed); once every one
    /// agreed the match ends (MSGS2C_ENDMATCHROOM, type 8) and each enters the room
    /// (<see cref="CopyRoom.Enter"/>); a refusal ends it for all. A role still alone in the queue after
    /// <see cref="Wait"/> seconds is offered to go in alone (MSGS2C_MATCHROOM_ENTER_SIGNLE, type 5 → the client's prompt):
    /// going alone (MSGC2S_MATCHROOM_ENTER_SINGLE, type 5, oper 1) enters the room; cancelling
    /// (MSGC2S_MATCHROOM_CANCEL, type 4) leaves the queue (type 8).
    /// </summary>
    public class Match : GameSystem
    {
        private const int Alone = 1, Agree = 1;

        /// <summary>The seconds a role waits alone before it may go in alone: the client's own count (DataManager.UpdateMatchTime's end of the match).</summary>
        private const int Wait = 40;

        private class Entry
        {
            public Client Client;
            public int Room;
            public int Index;
            /// <summary>The roles matched with this one (itself included), null while waiting.</summary>
            public List<Entry> Match;
            public bool Agreed;
            public System.DateTime Since;
            public bool Offered;
        }

        /// <summary>The roles in a queue or a match, by role id.</summary>
        private static readonly Dictionary<uint, Entry> queue = new Dictionary<uint, Entry>();
        private static int lastIndex;

        /// <summary>Offers each role that waited alone <see cref="Wait"/> seconds to go in alone.</summary>
        private readonly Timer clock = new Timer(_ =>
        {
            List<Entry> alone;
            lock (queue)
            {
                alone = queue.Values.Where(e => e.Match == null && !e.Offered && (Clock.UtcNow - e.Since).TotalSeconds >= Wait).ToList();
                foreach (Entry e in alone)
                    e.Offered = true;
            }
            foreach (Entry e in alone)
            {
                e.Client.Send(new MSGS2C_MATCHROOM_ENTER_SIGNLE { index = e.Room, matchindex = e.Index });
                Log.Info(e.Client.Name, "match " + e.Index + " for room " + e.Room + ": alone in the queue " + Wait + " s, offered to go in alone");
            }
        }, null, 1000, 1000);

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_CREATEMATCH>();
                yield return Of<MSGC2S_MATCHROOM_ENTER_SINGLE>();
                yield return Of<MSGC2S_MATCHROOM_CANCEL>();
                yield return Of<MSGC2S_MATCHROOM_ENTER_ACK>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_CREATEMATCH>())
            {
                Join(c, MySerializer.Deserialize<MSGC2S_CREATEMATCH>(body).index);
                return;
            }
            List<Entry> enter = new List<Entry>();
            List<Entry> end = new List<Entry>();
            lock (queue)
            {
                Entry e;
                if (!queue.TryGetValue(c.Role.CharId, out e))
                {
                    Log.Info(c.Name, "no match waiting");
                    return;
                }
                if ((param, type) == Of<MSGC2S_MATCHROOM_ENTER_ACK>() && e.Match != null)
                {
                    if (MySerializer.Deserialize<MSGC2S_MATCHROOM_ENTER_ACK>(body).result == Agree)
                    {
                        e.Agreed = true;
                        if (e.Match.All(m => m.Agreed))
                            enter = e.Match;
                        else
                            foreach (Entry m in e.Match)
                                m.Client.Send(Check(e.Match, m));
                    }
                    else
                        end = e.Match;
                }
                else if ((param, type) == Of<MSGC2S_MATCHROOM_ENTER_SINGLE>() && e.Match == null && MySerializer.Deserialize<MSGC2S_MATCHROOM_ENTER_SINGLE>(body).oper == Alone)
                    enter.Add(e);
                else if ((param, type) == Of<MSGC2S_MATCHROOM_CANCEL>())
                    end = e.Match ?? new List<Entry> { e };
                foreach (Entry m in enter.Concat(end))
                    queue.Remove(m.Client.Role.CharId);
            }
            foreach (Entry m in enter.Concat(end))
                m.Client.Send(new MSGS2C_ENDMATCHROOM { matchindex = m.Index });
            foreach (Entry m in enter)
                CopyRoom.Enter(m.Client, m.Room);
            if (end.Count > 0)
                Log.Info(c.Name, "match for room " + end[0].Room + " ended for " + end.Count + " role(s)");
        }

        private static void Join(Client c, int room)
        {
            if (!CopyRoom.CanEnter(c, room))
                return;
            Entry me = new Entry { Client = c, Room = room, Since = Clock.UtcNow };
            List<Client> online = Systems.Others(c);
            List<Entry> waiting;
            lock (queue)
            {
                me.Index = ++lastIndex;
                queue[c.Role.CharId] = me;
                waiting = queue.Values.Where(e => e.Room == room && e.Match == null && (e == me || online.Contains(e.Client))).ToList();
                if (waiting.Count > 1)
                    foreach (Entry e in waiting)
                        e.Match = waiting;
            }
            c.Send(new MSGS2C_SYNCMATCHINFO { index = room, number = waiting.Count });
            if (waiting.Count == 1)
            {
                Log.Info(c.Name, "match " + me.Index + " for room " + room + ": alone in the queue");
                return;
            }
            foreach (Entry e in waiting)
                e.Client.Send(Check(waiting, e));
            Log.Info(c.Name, "match for room " + room + ": " + string.Join(", ", waiting.Select(e => e.Client.Role.Name)));
        }

        /// <summary>The match as one of its roles sees it: the room, its own match index, every role and whether it agreed.</summary>
        private static MSGS2C_MATCHROOM_UPDATEENTERCHECK Check(List<Entry> match, Entry to)
        {
            MSGS2C_MATCHROOM_UPDATEENTERCHECK m = new MSGS2C_MATCHROOM_UPDATEENTERCHECK();
            m.index = to.Room;
            m.matchindex = to.Index;
            m.data = match.Select(e => new MSGS2C_MATCHROOM_UPDATEENTERCHECK.MatchPlayerInfo
            {
                id = e.Client.Role.CharId,
                result = e.Agreed ? Agree : 0,
                occ = e.Client.Role.Occupation,
                occstage = e.Client.Role.OccStage,
                level = (uint)e.Client.Role.Level,
                szName = e.Client.Role.Name,
            }).ToArray();
            m.num = m.data.Length;
            return m;
        }
    }
}
