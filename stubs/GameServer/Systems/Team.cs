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
    /// leader left, the new leader (10). The leader kicks (9 to the kicked, 8 to the others) and
    /// hands the lead on (10). The recommended list (3) is every other team; a join request from it
    /// goes to the leader (5), who answers it (the list again), unless the leader's auto-accept (13,
    /// kept on the role) takes the role at once. Matching (12) is the team's flag; the call for
    /// members is a world chat line with the team's link; hurry is a tip to the other members. With the
    /// list go the members' maps (11), by which the client tells who is nearby.
    /// </summary>
    public class Team : GameSystem
    {
        private class Party
        {
            public uint Id;
            public uint Leader;
            public int RecType;
            public bool Matching;
            /// <summary>The roles whose join request waits for the leader's answer.</summary>
            public readonly List<uint> Asks = new List<uint>();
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
                yield return Of<MSGC2S_KICKFROMTEAM>();
                yield return Of<MSGC2S_REQUESTJOINTEAM>();
                yield return Of<MSGC2S_ANSWERREQUESTJOINTEAM>();
                yield return Of<MSGC2S_CHANGELEADER>();
                yield return Of<MSGC2S_TEAMRECQUEST>();
                yield return Of<MSGC2S_TEAMRECCHATNOTIFY>();
                yield return Of<MSGC2S_TEAMRECMATCH>();
                yield return Of<MSGC2S_AUTOAGREEJOINTEAM>();
                yield return Of<MSGC2S_TEAMHURRYUP>();
                yield return Of<MSGC2S_MATCHROOM_TEAMENTER>();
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

        /// <summary>The stand-in's text for the hurry tip (the client names none): "%s urges the team on."</summary>
        private const int Hurried = 530690;

        public override void Entered(Client c)
        {
            if (c.Role.TeamAutoAgree)
                c.Send(new MSGS2C_UPDATEAUTOAGREEJOIN { cIsAgree = 1 });
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_MATCHROOM_TEAMENTER>())
            {
                EnterRoom(c, MySerializer.Deserialize<MSGC2S_MATCHROOM_TEAMENTER>(body).index);
                return;
            }
            lock (parties)
            {
                Party p = PartyOf(c);
                bool leads = p != null && p.Leader == c.Role.CharId;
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
                            Join(c, join);
                            break;
                        }
                    case 4:
                        {
                            Client kicked = leads ? p.Members.FirstOrDefault(o => o.Role.CharId == MySerializer.Deserialize<MSGC2S_KICKFROMTEAM>(body).dwUserID && o != c) : null;
                            if (kicked == null)
                            {
                                Log.Info(c.Name, "kick: not the leader or no such member");
                                return;
                            }
                            Leave(kicked, p);
                            break;
                        }
                    case 7:
                        {
                            MSGC2S_REQUESTJOINTEAM m = MySerializer.Deserialize<MSGC2S_REQUESTJOINTEAM>(body);
                            Party to = parties.FirstOrDefault(o => o.Leader == m.dwBeReqUserID);
                            Client leader = to == null ? null : Online(to).FirstOrDefault(o => o.Role.CharId == to.Leader);
                            if (p != null || leader == null)
                            {
                                Log.Info(c.Name, "join request to " + m.dwBeReqUserID + ": " + (p != null ? "already in a team" : "no such team online"));
                                return;
                            }
                            if (leader.Role.TeamAutoAgree)
                            {
                                Join(c, to);
                                return;
                            }
                            if (!to.Asks.Contains(c.Role.CharId))
                                to.Asks.Add(c.Role.CharId);
                            leader.Send(new MSGS2C_QUESTIFAGREED2LETMEIN
                            {
                                dwReqUserID = c.Role.CharId,
                                dwLevel = (uint)c.Role.Level,
                                dwKnightID = c.Role.KnightId,
                                byOccupation = c.Role.Occupation,
                                byOccStage = c.Role.OccStage,
                                szName = c.Role.Name,
                            });
                            Log.Info(c.Name, "'" + c.Role.Name + "' asks to join team " + to.Id);
                            break;
                        }
                    case 8:
                        {
                            MSGC2S_ANSWERREQUESTJOINTEAM m = MySerializer.Deserialize<MSGC2S_ANSWERREQUESTJOINTEAM>(body);
                            Client asker = leads && p.Asks.Remove(m.dwReqUserID) ? Systems.Others(c).FirstOrDefault(o => o.Role.CharId == m.dwReqUserID) : null;
                            if (asker == null || m.bAgreed != 1 || PartyOf(asker) != null)
                            {
                                Log.Info(c.Name, "join request of " + m.dwReqUserID + ": " + (m.bAgreed == 1 ? "not waiting, gone or in a team" : "refused"));
                                return;
                            }
                            Join(asker, p);
                            break;
                        }
                    case 9:
                        {
                            uint id = MySerializer.Deserialize<MSGC2S_CHANGELEADER>(body).dwUserID;
                            if (!leads || id == c.Role.CharId || !p.Members.Any(o => o.Role.CharId == id))
                            {
                                Log.Info(c.Name, "leader change to " + id + ": not the leader or no such member");
                                return;
                            }
                            p.Leader = id;
                            foreach (Client o in Online(p))
                                o.Send(new MSGS2C_CHANGETEAMLEADER { nNewLeaderID = id });
                            Log.Info(c.Name, "team " + p.Id + " led by " + id);
                            break;
                        }
                    case 10:
                        {
                            MSGS2C_TEAMRECLIST list = new MSGS2C_TEAMRECLIST();
                            list.data = parties.Where(o => o != p).Select(o => Recruit(o, c)).Where(r => r != null).ToArray();
                            list.num = list.data.Length;
                            c.Send(list);
                            Log.Info(c.Name, "recommended teams: " + list.num);
                            break;
                        }
                    case 11:
                        {
                            if (p == null)
                                return;
                            Client leader = p.Members.First(o => o.Role.CharId == p.Leader);
                            RecordWriter link = new RecordWriter();
                            link.Int(p.RecType);
                            link.Int((int)p.MinLevel);
                            link.Int((int)p.MaxLevel);
                            link.UInt((uint)leader.Role.MapId);
                            link.UInt(leader.Role.CharId);
                            link.String(leader.Role.Name);
                            Chat.World(c, ChatDataType.CLIENT_LINK_TEAMREC_APPLY, link.ToArray());
                            break;
                        }
                    case 12:
                        {
                            if (!leads)
                                return;
                            p.Matching = MySerializer.Deserialize<MSGC2S_TEAMRECMATCH>(body).rectype == 1;
                            foreach (Client o in Online(p))
                                o.Send(new MSGS2C_TEAMRECPUBLIC { cIsIn = (byte)(p.Matching ? 1 : 0) });
                            Log.Info(c.Name, "team " + p.Id + " matching: " + p.Matching);
                            break;
                        }
                    case 13:
                        c.Role.TeamAutoAgree = !c.Role.TeamAutoAgree;
                        c.Save();
                        c.Send(new MSGS2C_UPDATEAUTOAGREEJOIN { cIsAgree = (byte)(c.Role.TeamAutoAgree ? 1 : 0) });
                        Log.Info(c.Name, "auto-accept join requests: " + c.Role.TeamAutoAgree);
                        break;
                    case 14:
                        if (p == null)
                            return;
                        foreach (Client o in Online(p).Where(o => o != c))
                            Notice.Tip(o, Hurried, TIPS_TYPE._System, c.Role.Name);
                        break;
                }
            }
        }

        /// <summary>The role joins the team: the request list and the new member list to every member.</summary>
        private static void Join(Client c, Party p)
        {
            p.Asks.Remove(c.Role.CharId);
            p.Members.Add(c);
            Log.Info(c.Name, "'" + c.Role.Name + "' joins team " + p.Id + " (" + p.Members.Count + " members)");
            SendList(p);
        }

        /// <summary>A team as the recommended list shows it to c (null when its leader is offline).</summary>
        private static TeamRecruit Recruit(Party p, Client c)
        {
            Client leader = Online(p).FirstOrDefault(o => o.Role.CharId == p.Leader);
            if (leader == null)
                return null;
            return new TeamRecruit
            {
                rec = new stTeamRecruit { leaderid = p.Leader, rectype = p.RecType, minlevel = p.MinLevel, maxlevel = p.MaxLevel, automatch = p.Matching ? 1 : 0 },
                dwKnightID = leader.Role.KnightId,
                occ = leader.Role.Occupation,
                occstage = leader.Role.OccStage,
                number = (byte)p.Members.Count,
                issamemap = (byte)(leader.Role.MapId == c.Role.MapId ? 1 : 0),
                szLeader = leader.Role.Name,
            };
        }

        /// <summary>The leader takes the team's online members into the room, each that may enter it.</summary>
        private static void EnterRoom(Client c, int room)
        {
            List<Client> members;
            lock (parties)
            {
                Party p = PartyOf(c);
                if (p == null || p.Leader != c.Role.CharId)
                {
                    Log.Info(c.Name, "team enter room " + room + ": not a leader");
                    return;
                }
                members = Online(p);
            }
            foreach (Client o in members.Where(o => CopyRoom.CanEnter(o, room)))
                CopyRoom.Enter(o, room);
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
                foreach (Client m in online)
                    o.Send(new MSGS2C_UPDATETEAMMEMBERINFO { dwMemberID = m.Role.CharId, dwLevel = (uint)m.Role.Level, byOccupation = m.Role.Occupation, byOccStage = m.Role.OccStage, MapResID = (uint)m.Role.MapId, X = (uint)m.Role.X, Z = (uint)m.Role.Z });
            }
        }
    }
}
