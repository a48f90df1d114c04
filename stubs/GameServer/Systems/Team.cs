// Stand-in for the game's server: teams (MSGC2S_TEAM, 21/3), answered with MSGS2C_TEAM (20/S2C_TEAM) as NetManager.OnMsgTeam reads them.
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Teams live while the server runs (the real server keeps none across restarts either): a
    /// team's id is its first leader's role id. Create sends the member list (type 7) and the
    /// target (14); an invite (type 4) goes to the online role of that name; accepting it adds the
    /// role (making the inviter's team first when the inviter has none) and sends every member the
    /// new list; leaving sends the leaver "team gone" (9), the others "member out" (8) and, when the
    /// leader left, the new leader (10).
    /// </summary>
    public class Team : GameSystem
    {
        private class Party
        {
            public uint Id;
            public uint Leader;
            public int RecType;
            public uint MinLevel;
            public uint MaxLevel;
            public readonly List<Client> Members = new List<Client>();
        }

        private static readonly List<Party> parties = new List<Party>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_CREATETEAM>();
                yield return Of<MSGC2S_SETTARGETTYPE>();
                yield return Of<MSGC2S_LEAVETEAM>();
                yield return Of<MSGC2S_INVITE2TEAM>();
                yield return Of<MSGC2S_ANSWERINVITE2TEAM>();
            }
        }

        /// <summary>The online members of c's team (c alone when it has none).</summary>
        public static List<Client> Members(Client c)
        {
            lock (parties)
            {
                Party p = PartyOf(c);
                return p == null ? new List<Client> { c } : Online(p);
            }
        }

        /// <summary>The members still on the gateway: only they are sent to (a member who left keeps its place).</summary>
        private static List<Client> Online(Party p)
        {
            lock (Systems.Online)
                return p.Members.Where(Systems.Online.Contains).ToList();
        }

        private static Party PartyOf(Client c)
        {
            return parties.FirstOrDefault(p => p.Members.Contains(c));
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (parties)
            {
                Party p = PartyOf(c);
                switch (type)
                {
                    case 1:
                        {
                            MSGC2S_CREATETEAM m = MySerializer.Deserialize<MSGC2S_CREATETEAM>(body);
                            if (p != null)
                            {
                                Log.Info(c.Name, "create team: already in team " + p.Id);
                                return;
                            }
                            p = Create(c, m.rectype, m.minlevel, m.maxlevel);
                            Log.Info(c.Name, "team " + p.Id + " made by '" + c.Role.Name + "'");
                            SendList(p);
                            break;
                        }
                    case 2:
                        {
                            MSGC2S_SETTARGETTYPE m = MySerializer.Deserialize<MSGC2S_SETTARGETTYPE>(body);
                            if (p == null || p.Leader != c.Role.CharId)
                                return;
                            p.RecType = m.rectype;
                            p.MinLevel = m.minlevel;
                            p.MaxLevel = m.maxlevel;
                            foreach (Client o in Online(p))
                                o.Send(Target(p));
                            break;
                        }
                    case 3:
                        Leave(c, p);
                        break;
                    case 5:
                        {
                            MSGC2S_INVITE2TEAM m = MySerializer.Deserialize<MSGC2S_INVITE2TEAM>(body);
                            string name = (m.szName ?? string.Empty).TrimEnd('\0');
                            Client target = Systems.Others(c).FirstOrDefault(o => o.Role.Name == name);
                            if (target == null || PartyOf(target) != null)
                            {
                                Log.Info(c.Name, "team invite to '" + name + "': " + (target == null ? "not online" : "already in a team"));
                                return;
                            }
                            MSGS2C_QUESTIFAGREED2JOINTEAM ask = new MSGS2C_QUESTIFAGREED2JOINTEAM();
                            ask.dwTeamID = p != null ? p.Id : c.Role.CharId;
                            ask.dwReqUserID = c.Role.CharId;
                            ask.rectype = p != null ? p.RecType : m.rectype;
                            ask.dwLevel = (uint)c.Role.Level;
                            ask.byOccupation = c.Role.Occupation;
                            ask.byOccStage = c.Role.OccStage;
                            ask.szName = c.Role.Name;
                            target.Send(ask);
                            Log.Info(c.Name, "team invite from '" + c.Role.Name + "' to '" + name + "'");
                            break;
                        }
                    case 6:
                        {
                            MSGC2S_ANSWERINVITE2TEAM m = MySerializer.Deserialize<MSGC2S_ANSWERINVITE2TEAM>(body);
                            Client inviter = Systems.Others(c).FirstOrDefault(o => o.Role.CharId == m.dwReqUserID);
                            Party join = inviter == null ? null : PartyOf(inviter);
                            if (p != null || inviter == null || (join != null && join.Id != m.dwTeamID))
                            {
                                Log.Info(c.Name, "team answer for team " + m.dwTeamID + ": refused (in a team, inviter gone or team changed)");
                                return;
                            }
                            if (join == null)
                                join = Create(inviter, 0, 0, 0);
                            join.Members.Add(c);
                            Log.Info(c.Name, "'" + c.Role.Name + "' joins team " + join.Id + " (" + join.Members.Count + " members)");
                            SendList(join);
                            break;
                        }
                }
            }
        }

        private static Party Create(Client leader, int recType, uint min, uint max)
        {
            Party p = new Party { Id = leader.Role.CharId, Leader = leader.Role.CharId, RecType = recType, MinLevel = min, MaxLevel = max };
            p.Members.Add(leader);
            parties.Add(p);
            return p;
        }

        private static void Leave(Client c, Party p)
        {
            if (p == null)
                return;
            p.Members.Remove(c);
            c.Send(new MSGS2C_DELETETEAM());
            Log.Info(c.Name, "'" + c.Role.Name + "' leaves team " + p.Id + " (" + p.Members.Count + " left)");
            if (p.Members.Count == 0)
            {
                parties.Remove(p);
                return;
            }
            MSGS2C_DELETETEAMMEMBER gone = new MSGS2C_DELETETEAMMEMBER();
            gone.id = c.Role.CharId;
            MSGS2C_CHANGETEAMLEADER lead = null;
            if (p.Leader == c.Role.CharId)
            {
                p.Leader = p.Members[0].Role.CharId;
                lead = new MSGS2C_CHANGETEAMLEADER();
                lead.nNewLeaderID = p.Leader;
            }
            foreach (Client o in Online(p))
            {
                o.Send(gone);
                if (lead != null)
                    o.Send(lead);
            }
        }

        private static MSGS2C_UPDATETARGETINFO Target(Party p)
        {
            MSGS2C_UPDATETARGETINFO t = new MSGS2C_UPDATETARGETINFO();
            t.rectype = p.RecType;
            t.minlevel = p.MinLevel;
            t.maxlevel = p.MaxLevel;
            return t;
        }

        /// <summary>Every member gets the whole list (type 7, which replaces the client's) and the target.</summary>
        private static void SendList(Party p)
        {
            MSGS2C_ADDTEAMMEMBERLIST list = new MSGS2C_ADDTEAMMEMBERLIST();
            list.dwLeaderID = p.Leader;
            List<Client> online = Online(p);
            list.data = p.Members.Select(m => new TeamAddTeamInfo
            {
                szName = m.Role.Name,
                dwUserID = m.Role.CharId,
                dwLevel = (uint)m.Role.Level,
                byOccupation = m.Role.Occupation,
                byOccStage = m.Role.OccStage,
                byOnline = (byte)(online.Contains(m) ? 1 : 0),
            }).ToArray();
            list.num = (byte)list.data.Length;
            foreach (Client o in online)
            {
                o.Send(list);
                o.Send(Target(p));
            }
        }
    }
}
