// Stand-in for the game's server: the territory and city war (NEWFVF, 21/111; the territory owners, 20/62 MISC): who holds each map and the city, the war's groups and its bid list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The territory and city war. The world level (MISC_WORLDLEVEL, 21/77 type 69, from the war's
    /// rewards and the character sheet) is the real server's number: the stand-in's is the average
    /// level of the ten highest stored roles, its exp bonus (nFactor, percent) the role's levels below it.
    /// </summary>
    public class GuildWar : GameSystem
    {
        private const int WorldLevelRoles = 10;

        // MSGS2C_NEWFVF_LEAGUEINFO.type 0: the guilds entered, not yet fighting (UIMyTradeWar.SetNomalData).
        private const byte NotStarted = 0;
        // UIMyTradeWar shows four groups of four guilds.
        private const int GroupSize = 4;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_NEWFVF_QUESTFVFINFO>();
                yield return Of<MSGC2S_MISC_WORLDLEVEL>();
                yield return Of<MSGC2S_NEWFVF_REWARD>();
            }
        }

        /// <summary>The city's owner: the guild that took it most often (none: null).</summary>
        private static GuildRecord Owner(Store store)
        {
            return store.Guilds.Where(g => g.OccupyCount > 0).OrderByDescending(g => g.OccupyCount).FirstOrDefault();
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_MISC_WORLDLEVEL>())
            {
                MSGS2C_MISC_WORLDLEVEL w = new MSGS2C_MISC_WORLDLEVEL();
                w.nWorldLevel = (uint)Math.Round(c.Store.AllRoles().Select(r => r.Level).OrderByDescending(l => l).Take(WorldLevelRoles).DefaultIfEmpty(1).Average());
                w.nFactor = Math.Max(0, (int)w.nWorldLevel - c.Role.Level);
                c.Send(w);
                Log.Info(c.Name, "world level " + w.nWorldLevel + ", exp bonus " + w.nFactor + "%");
                return;
            }
            // The city owner's daily reward (type 0, UITradeBattle): once a UTC day a member of the owning guild gets the
            // TradeConfig TardeBattle WinnerReward goods; the script value FVFDailyRwd 1 and 20/111 type 13 (the red tip redrawn).
            if ((param, type) == Of<MSGC2S_NEWFVF_REWARD>())
            {
                lock (c.Store.Guilds)
                {
                    GuildRecord mine = Guild.Of(c);
                    if (MySerializer.Deserialize<MSGC2S_NEWFVF_REWARD>(body).nRewardType != 0 || mine == null || mine != Owner(c.Store) || c.Role.FvfRewardDay == Clock.Day)
                    {
                        Log.Info(c.Name, "city owner's reward: refused (not the owner's member, taken today or an allotment)");
                        return;
                    }
                    c.Role.FvfRewardDay = Clock.Day;
                    foreach (XElement r in Guild.Config(c).Elements("TardeBattle").Elements("WinnerReward"))
                        Bag.GiveByIndex(c, Tables.Int(r, "goodIndex"), Tables.Int(r, "goodNum"));
                    c.Save();
                    Rewards.ScriptVar(c, "FVFDailyRwd", 1);
                    c.Send(new MSGS2C_NEWFVF((byte)NEWFVF_MSG_TYPE.NEWFVF_REWARD_SELECT));
                    Log.Info(c.Name, "city owner's daily reward taken");
                }
                return;
            }
            lock (c.Store.Guilds)
            {
                GuildRecord mine = Guild.Of(c);
                List<GuildRecord> bids = c.Store.Guilds.OrderByDescending(g => g.Tokens).ThenBy(g => g.Id).ToList();
                SendGroups(c, bids);
                SendCity(c);
                SendBids(c, mine, bids);
            }
        }

        /// <summary>On entering a map: the owner of each territory of the `territory` table (none: unoccupied).</summary>
        public override void Entered(Client c)
        {
            MSGS2C_MISC_TERRITOY_OWNER_LIST list = new MSGS2C_MISC_TERRITOY_OWNER_LIST();
            lock (c.Store.Guilds)
                list.data = c.Tables.Rows("territory", "PkArea").Select(e => Territory(c.Store, Tables.Int(e, "mapid"))).ToArray();
            list.num = list.data.Length;
            c.Send(list);
            Rewards.ScriptVar(c, "FVFDailyRwd", c.Role.FvfRewardDay == Clock.Day ? 1 : 0);
        }

        private static MyTradeOccupiedInfo Territory(Store store, int mapId)
        {
            GuildRecord owner = store.Guilds.FirstOrDefault(g => g.Territories.Contains(mapId));
            MyTradeOccupiedInfo i = new MyTradeOccupiedInfo();
            i.mapid = mapId;
            i.occupyfamilyid = owner == null ? 0 : owner.Id;
            i.familyname = owner == null ? string.Empty : owner.Name;
            return i;
        }

        /// <summary>The war's groups (NEWFVF_LEAGUEINFO): the guilds by their bid, four to a group.</summary>
        private static void SendGroups(Client c, List<GuildRecord> bids)
        {
            MSGS2C_NEWFVF_LEAGUEINFO info = new MSGS2C_NEWFVF_LEAGUEINFO();
            info.type = NotStarted;
            info.data = bids.Take(GroupSize * GroupSize).Select((g, i) => Entry(g, i)).ToArray();
            info.num = info.data.Length;
            c.Send(info);
        }

        private static TradeWarServerInfo Entry(GuildRecord g, int place)
        {
            TradeWarServerInfo e = new TradeWarServerInfo();
            e.nFlag = place / GroupSize + 1;
            e.nRank = place % GroupSize + 1;
            e.szFamilyName = g.Name;
            return e;
        }

        /// <summary>The city (NEWFVF_BASE_INFO): the guild that took it most often holds it; its leader is the lord.</summary>
        private static void SendCity(Client c)
        {
            GuildRecord owner = Owner(c.Store);
            GuildMember lord = owner == null ? null : owner.Member(owner.LeaderId);
            MSGS2C_NEWFVF_ALLINFO city = new MSGS2C_NEWFVF_ALLINFO();
            city.nOwnerFamilyID = owner == null ? 0 : owner.Id;
            city.szOwnerFamilyName = owner == null ? string.Empty : owner.Name;
            city.nOccupyCount = owner == null ? 0 : owner.OccupyCount;
            city.nRoleID = lord == null ? 0 : lord.RoleId;
            city.szRoleName = lord == null ? string.Empty : lord.Name;
            c.Send(city);
        }

        /// <summary>The bid list (NEWFVF_BID_INFO): each guild's tokens, and the role's own guild's.</summary>
        private static void SendBids(Client c, GuildRecord mine, List<GuildRecord> bids)
        {
            MSGS2C_NEWFVF_BIDRANKLIST list = new MSGS2C_NEWFVF_BIDRANKLIST();
            list.nSelfTokenNum = mine == null ? 0 : mine.Tokens;
            list.bidList = bids.Select(g => { TradeWarBidListInfo b = new TradeWarBidListInfo(); b.nFamilyID = g.Id; b.szFamilyName = g.Name; b.nTokenNum = g.Tokens; return b; }).ToArray();
            list.num = list.bidList.Length;
            c.Send(list);
            Log.Info(c.Name, "city war: " + bids.Count + " guild(s), own tokens " + list.nSelfTokenNum);
        }
    }
}
