// Stand-in for the game's server: the cross-server guild league (LEAGUE_WAR, 21/128): the guilds in the league and their standing.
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
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (c.Store.Guilds)
                SendScreen(c);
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
            Log.Info(c.Name, "league screen: " + screen.num + " guild(s)");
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
            return e;
        }
    }
}
