// Stand-in for the game's server: the new-server gift and the new-player gifts (new-server and newbie events).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>What the newbie events keep of a role (RoleRecord.BeginEvents).</summary>
    public class BeginEventsRecord
    {
        /// <summary>The new-server gift days claimed.</summary>
        public List<int> GiftDays { get; set; } = new List<int>();
        /// <summary>The new-player gifts claimed, and when the next one's wait began (Unix seconds; 0 not yet).</summary>
        public int PlayerGifts { get; set; }
        public long PlayerGiftFrom { get; set; }
        /// <summary>The party race rewards claimed: race id × 100 + reward row id.</summary>
        public List<int> PartyClaimed { get; set; } = new List<int>();
    }

    /// <summary>
    /// New-server and newbie events. The new-server gift: the days of the client's BeginGift table;
    /// the stand-in's server opened for a role on the day the role was created, so its day of the
    /// event is the days since then + 1 (the script variable NewAreaStatis) and the days up to it
    /// can be claimed (20/77 type 74 on entering; 21/77 type 58 {day} → the day's goods of the
    /// role's occupation and 20/77 type 75). The new-player gifts of the server's setup
    /// (Setup/welfare.xml NewPlayerGift) come one after the other, each its Time seconds after the
    /// one before (20/77 type 65 with the seconds left; 21/77 type 25 {id} claims it when they are
    /// up). The party races (the client's BeginActive PartyInfo rows, by the role's event day, sent
    /// as MISC_STARTSERVERDAY 20/77 type 94 on entering): 21/118 type 1 {race, 0} → 20/118 type 1 the
    /// role's rank among all roles of the store (by the race's value: RaceValue) and each reward row's
    /// state once the race has ended (a row covers the ranks above the row before up to its id: 1
    /// claimable, 2 claimed); {race, 1} → 20/118 type 3 the top ten; 21/118 type 2 {race, row} gives a
    /// claimable row's rewards (20/118 type 2, and the red points 20/118 type 4, also on entering).
    /// </summary>
    public class BeginEvents : GameSystem
    {
        private const int Claimed = 1, Claimable = 0, NotYet = -1;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_AREAGIFT_GET>();
                yield return Of<MSGC2S_MISC_GETFIRSTONLINEREWARD>();
                yield return Of<MSGC2S_BEGINACT_QUERYINFO>();
                yield return Of<MSGC2S_BEGINACT_REWARD>();
            }
        }

        public override void Entered(Client c)
        {
            Rewards.ScriptVar(c, "NewAreaStatis", EventDay(c));
            MSGS2C_MISC_NEWAREAGIFT_INFO info = new MSGS2C_MISC_NEWAREAGIFT_INFO();
            info.newAreaInfo = c.Tables.Rows("BeginGift", "Day").Select(d => new NewAreaGiftInfo { dayid = Tables.Int(d, "DayID"), state = GiftState(c, Tables.Int(d, "DayID")) }).ToArray();
            info.num = info.newAreaInfo.Length;
            c.Send(info);
            if (c.Role.BeginEvents.PlayerGiftFrom == 0)
            {
                c.Role.BeginEvents.PlayerGiftFrom = Clock.Unix.ToUnixTimeSeconds();
                c.Save();
            }
            PlayerGiftInfo(c);
            c.Send(new MSGS2C_MISC_STARTSERVERDAY { nStartServerDay = EventDay(c) });
            PartyRedPoints(c);
            Log.Info(c.Name, "new-server gift: day " + EventDay(c) + " of " + info.num + ", " + c.Role.BeginEvents.GiftDays.Count + " claimed; new-player gifts claimed " + c.Role.BeginEvents.PlayerGifts);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_BEGINACT_QUERYINFO>())
            {
                MSGC2S_BEGINACT_QUERYINFO q = MySerializer.Deserialize<MSGC2S_BEGINACT_QUERYINFO>(body);
                if (q.ucRank == 1)
                    PartyRanks(c, q.nInfoID);
                else
                    PartyInfo(c, q.nInfoID);
                return;
            }
            if ((param, type) == Of<MSGC2S_BEGINACT_REWARD>())
            {
                PartyReward(c, MySerializer.Deserialize<MSGC2S_BEGINACT_REWARD>(body));
                return;
            }
            if ((param, type) == Of<MSGC2S_MISC_AREAGIFT_GET>())
            {
                int day = MySerializer.Deserialize<MSGC2S_MISC_AREAGIFT_GET>(body).day;
                XElement row = c.Tables.Row("BeginGift", "Day", "DayID", day);
                if (row == null || GiftState(c, day) != Claimable)
                {
                    Log.Info(c.Name, "new-server gift day " + day + " refused");
                    return;
                }
                c.Role.BeginEvents.GiftDays.Add(day);
                foreach (XElement g in row.Descendants("Goods").Where(g => Tables.Int(g, "Occ") == 0 || Tables.Int(g, "Occ") == c.Role.Occupation))
                    Rewards.Give(c, new XElement("Reward", new XAttribute("Goods", Tables.Int(g, "GoodsID")), new XAttribute("Num", Tables.Int(g, "GoodsNum"))));
                c.Save();
                c.Send(new MSGS2C_MISC_NEWAREAGIFT_RETURN { dayid = day, state = Claimed });
                Log.Info(c.Name, "new-server gift day " + day + " claimed");
                return;
            }
            int id = MySerializer.Deserialize<MSGC2S_MISC_GETFIRSTONLINEREWARD>(body).id;
            XElement gift = NextPlayerGift(c);
            if (gift == null || Rewards.Int(gift, "Id") != id || SecondsLeft(c, gift) > 0)
            {
                Log.Info(c.Name, "new-player gift " + id + " refused");
                return;
            }
            c.Role.BeginEvents.PlayerGifts++;
            c.Role.BeginEvents.PlayerGiftFrom = Clock.Unix.ToUnixTimeSeconds();
            Rewards.Give(c, gift);
            c.Save();
            Log.Info(c.Name, "new-player gift " + id + " claimed");
            PlayerGiftInfo(c);
        }

        private static XElement Race(Client c, int id)
        {
            return c.Tables.Row("BeginActive", "PartyInfo", "id", id);
        }

        /// <summary>The race's value of a role, as UIPartyActive.ShowRightLab names each race: 1 its level, 2 its guild's
        /// level, 3 its mount's level, 4 the gems it recharged (none: the payment stand-in pays nothing), 5 the levels
        /// (goods Goodlevel) of the gems in its worn gear's inlay holes, else its power (6).</summary>
        private static int RaceValue(Client c, RoleRecord r, int id)
        {
            switch (id)
            {
                case 1: return r.Level;
                case 2: return Guild.Find(c.Store, r.CharId)?.Level ?? 0;
                case 3: return (int)r.RideLevel;
                case 4: return 0;
                case 5:
                    return r.Equips.Sum(e => c.Tables.Rows("inlay", "InlayHole").Select(h => Bag.Prop(e, (EGOODS_ADDON_PRO)Tables.Int(h, "ServerVID")))
                        .Where(g => g != 0).Sum(g => Tables.Int(Bag.RowByIndex(c, g) ?? new XElement("none"), "Goodlevel")));
                default: return r.Power;
            }
        }

        /// <summary>All roles of the store by the race's value, highest first.</summary>
        private static List<RoleRecord> Ranking(Client c, int id)
        {
            return c.Store.AllRoles().OrderByDescending(r => RaceValue(c, r, id)).ThenBy(r => r.CharId).ToList();
        }

        private static int RankOf(Client c, int id)
        {
            return Ranking(c, id).FindIndex(r => r.CharId == c.Role.CharId) + 1;
        }

        /// <summary>A reward row's state: 2 claimed; once the race has ended, 1 for the row of the role's rank; else 0.</summary>
        private static byte RowState(Client c, XElement race, int row)
        {
            int id = Tables.Int(race, "id");
            if (c.Role.BeginEvents.PartyClaimed.Contains(id * 100 + row))
                return 2;
            int rank = RankOf(c, id);
            int covers = race.Elements("List").Select(l => Tables.Int(l, "id")).Where(l => l >= rank).DefaultIfEmpty(0).Min();
            return (byte)(EventDay(c) > Tables.Int(race, "EndDay") && covers == row ? 1 : 0);
        }

        private static void PartyInfo(Client c, int id)
        {
            XElement race = Race(c, id);
            if (race == null)
            {
                Log.Info(c.Name, "party race " + id + " not in the table");
                return;
            }
            MSGS2C_BEGINACT_INFO m = new MSGS2C_BEGINACT_INFO();
            m.nInfoID = id;
            m.nRank = RankOf(c, id);
            m.nValue = RaceValue(c, c.Role, id);
            m.data = race.Elements("List").Select(l => new BeginPartyTarget { nListID = Tables.Int(l, "id"), nFlag = RowState(c, race, Tables.Int(l, "id")) }).ToArray();
            m.num = m.data.Length;
            c.Send(m);
            Log.Info(c.Name, "party race " + id + ": rank " + m.nRank + ", rows " + string.Join(",", m.data.Select(d => d.nListID + "=" + d.nFlag)));
        }

        private static void PartyRanks(Client c, int id)
        {
            MSGS2C_BEGINACT_RANKINFO m = new MSGS2C_BEGINACT_RANKINFO();
            m.nInfoID = id;
            m.nRank = RankOf(c, id);
            m.data = Ranking(c, id).Take(10).Select((r, i) => new BeginActRankinfo { rank = i + 1, roleid = r.CharId, szRoleName = r.Name, value = (uint)RaceValue(c, r, id) }).ToArray();
            m.num = m.data.Length;
            c.Send(m);
        }

        private static void PartyReward(Client c, MSGC2S_BEGINACT_REWARD m)
        {
            XElement race = Race(c, m.nInfoID);
            XElement row = race == null ? null : Tables.Child(race, "List", "id", m.nListID);
            if (row == null || RowState(c, race, m.nListID) != 1)
            {
                Log.Info(c.Name, "party race " + m.nInfoID + " reward " + m.nListID + " refused");
                return;
            }
            c.Role.BeginEvents.PartyClaimed.Add(m.nInfoID * 100 + m.nListID);
            foreach (XElement g in row.Elements("Reward").Where(g => Tables.Int(g, "Occ") == 0 || Tables.Int(g, "Occ") == c.Role.Occupation))
                Rewards.Give(c, new XElement("Reward", new XAttribute("Goods", Tables.Int(g, "Index")), new XAttribute("Num", Tables.Int(g, "Count"))));
            c.Save();
            c.Send(new MSGS2C_BEGINACT_REWARD { nInfoID = m.nInfoID, nListID = m.nListID });
            PartyRedPoints(c);
            Log.Info(c.Name, "party race " + m.nInfoID + " reward " + m.nListID + " claimed");
        }

        /// <summary>Each race's red point: 1 a reward to claim, 2 claimed, 0 none.</summary>
        private static void PartyRedPoints(Client c)
        {
            MSGS2C_BEGINACT_REDPOINT m = new MSGS2C_BEGINACT_REDPOINT();
            m.data = c.Tables.Rows("BeginActive", "PartyInfo").Select(race =>
            {
                List<byte> states = race.Elements("List").Select(l => RowState(c, race, Tables.Int(l, "id"))).ToList();
                return new BeginActRedTipState { nInfoID = Tables.Int(race, "id"), nState = (byte)(states.Contains(1) ? 1 : states.Contains(2) ? 2 : 0) };
            }).ToArray();
            m.num = m.data.Length;
            c.Send(m);
        }

        private static int EventDay(Client c)
        {
            DateTime created = DateTimeOffset.FromUnixTimeSeconds(c.Role.CreateTime).LocalDateTime.Date;
            return (Clock.Now.Date - created).Days + 1;
        }

        private static int GiftState(Client c, int day)
        {
            return c.Role.BeginEvents.GiftDays.Contains(day) ? Claimed : day <= EventDay(c) ? Claimable : NotYet;
        }

        private static XElement NextPlayerGift(Client c)
        {
            return Rewards.Setup("NewPlayerGift").ElementAtOrDefault(c.Role.BeginEvents.PlayerGifts);
        }

        private static int SecondsLeft(Client c, XElement gift)
        {
            return (int)Math.Max(0, c.Role.BeginEvents.PlayerGiftFrom + Rewards.Int(gift, "Time") - Clock.Unix.ToUnixTimeSeconds());
        }

        /// <summary>Sends the next new-player gift and the seconds until it can be claimed; nothing when all are claimed.</summary>
        private static void PlayerGiftInfo(Client c)
        {
            XElement gift = NextPlayerGift(c);
            if (gift == null)
                return;
            List<XElement> rewards = gift.Elements("Reward").Take(5).ToList();
            MSGS2C_MISC_FIRSTREWARDINFO info = new MSGS2C_MISC_FIRSTREWARDINFO();
            info.id = Rewards.Int(gift, "Id");
            info.end = gift.ElementsAfterSelf("NewPlayerGift").Any() ? 0 : 1;
            info.time = SecondsLeft(c, gift);
            for (int i = 0; i < rewards.Count; i++)
            {
                info.goodsindex[i] = Rewards.Int(rewards[i], "Goods");
                info.goodscount[i] = Rewards.Int(rewards[i], "Num");
            }
            c.Send(info);
        }
    }
}
