// Stand-in for the game's server: the cross-server guild league (LEAGUE_WAR, 21/128): the guilds in the league and their standing, the notes guilds leave each other.
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    public class GuildLeague : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_LEAGUE_WAR_SCREEN>();
                yield return Of<MSGC2S_LEAGUE_WAR_MESSAGE>();
                yield return Of<MSGC2S_LEAGUE_WAR_DELETE_MESSAGE>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (c.Store.Guilds)
            {
                if (type == (byte)LEAGUE_WAR.LEAGUE_WAR_SCREEN)
                    SendScreen(c);
                else if (type == (byte)LEAGUE_WAR.LEAGUE_WAR_MESSAGE)
                    Note(c, MySerializer.Deserialize<MSGC2S_LEAGUE_WAR_MESSAGE>(body));
                else
                    Unnote(c, MySerializer.Deserialize<MSGC2S_LEAGUE_WAR_DELETE_MESSAGE>(body).nMessageID);
            }
        }

        /// <summary>
        /// The league's guilds (TradeManager.UpdateTradeLWInfoList): every guild of this server, ranked by
        /// level, members and age; a role without a guild gets the empty list the client ignores.
        /// </summary>
        private static void SendScreen(Client c)
        {
            MSGS2C_LEAGUE_WAR_SCREEN screen = new MSGS2C_LEAGUE_WAR_SCREEN();
            List<GuildRecord> ranked = Guild.Of(c) == null ? new List<GuildRecord>() : Guild.Ranked(c.Store);
            screen.data = ranked.Select((g, i) => Entry(c, g, i + 1)).ToArray();
            screen.num = screen.data.Length;
            c.Send(screen);
            GuildRecord g = Guild.Of(c);
            if (g != null)
            {
                MSGS2C_LEAGUE_WAR_SYN_MESSAGE notes = new MSGS2C_LEAGUE_WAR_SYN_MESSAGE();
                notes.data = g.LeagueNotes.Select(n => { TradeLeagueWarMessageInfo i = new TradeLeagueWarMessageInfo(); i.nMessageID = n.Id; i.nFromID = n.From; i.cMessage = n.Text; i.nTime = n.Time; return i; }).ToArray();
                notes.num = notes.data.Length;
                c.Send(notes);
            }
            Log.Info(c.Name, "league screen: " + screen.num + " guild(s)" + (g == null ? string.Empty : ", " + g.LeagueNotes.Count + " note(s)"));
        }

        /// <summary>The members online who read the league board (job vice leader and up, UIMyTrade.HaveMessageRed).</summary>
        private static IEnumerable<Client> Officers(GuildRecord g)
        {
            return Guild.OnlineMembers(g).Where(o => g.Member(o.Role.CharId).Job >= (byte)FAMILYJOB.FAMILYJOB_ADJUTANT);
        }

        /// <summary>A note (UIKFMessBoard) from the role's guild onto another guild's board: kept, and sent to its officers online.</summary>
        private static void Note(Client c, MSGC2S_LEAGUE_WAR_MESSAGE m)
        {
            GuildRecord from = Guild.Of(c);
            GuildRecord to = c.Store.Guilds.FirstOrDefault(g => g.Id == m.nDestID);
            string text = (m.cMessage ?? string.Empty).TrimEnd('\0');
            if (from == null || to == null || to == from || text.Length == 0)
                return;
            GuildNote n = new GuildNote { Id = to.LeagueNotes.Select(o => o.Id).DefaultIfEmpty(0u).Max() + 1, From = from.Id, Text = text, Time = Guild.Now() };
            to.LeagueNotes.Add(n);
            c.Save();
            SendNoteChange(to, n, 1);
            Log.Info(c.Name, "league note " + n.Id + " from guild " + from.Id + " to guild " + to.Id + ": '" + text + "'");
        }

        /// <summary>An officer takes a note off the guild's own board.</summary>
        private static void Unnote(Client c, uint noteId)
        {
            GuildRecord g = Guild.Of(c);
            GuildNote n = g == null ? null : g.LeagueNotes.FirstOrDefault(o => o.Id == noteId);
            if (n == null || g.Member(c.Role.CharId).Job < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT)
                return;
            g.LeagueNotes.Remove(n);
            c.Save();
            SendNoteChange(g, n, 2);
        }

        /// <summary>MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE: type 1 a note added, 2 a note taken off.</summary>
        private static void SendNoteChange(GuildRecord g, GuildNote n, int change)
        {
            MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE op = new MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE();
            op.nType = change;
            op.nMessageID = n.Id;
            op.nID = n.From;
            op.cMessage = n.Text;
            op.nTime = n.Time;
            foreach (Client o in Officers(g))
                o.Send(op);
        }

        private static TradeLeagueWarInfo Entry(Client c, GuildRecord g, int rank)
        {
            GuildMember leader = g.Member(g.LeaderId);
            TradeLeagueWarInfo e = new TradeLeagueWarInfo();
            e.nID = g.Id;
            e.nFamilyID = g.Id;
            e.nServerID = (uint)c.Role.ZoneId;
            e.nRank = (uint)rank;
            e.nFamilyLevel = (uint)g.Level;
            e.nGrade = 1;
            e.nFamilyAllCount = (uint)Guild.MaxMembers(c, g.Level);
            e.nFamilyNowCount = (uint)g.Members.Count;
            e.cFamilyName = g.Name;
            e.cChairName = leader == null ? string.Empty : leader.Name;
            e.cServerName = c.ServerName(c.Store.FindRole(r => r.CharId == g.LeaderId)?.ZoneId ?? 0);
            return e;
        }
    }
}
