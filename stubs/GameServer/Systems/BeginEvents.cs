// Stand-in for the game's server: the new-server gift and the new-player gifts (jobs.md 59, new-server and newbie events).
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
    }

    /// <summary>
    /// New-server and newbie events. The new-server gift: the days of the client's BeginGift table;
    /// the stand-in's server opened for a role on the day the role was created, so its day of the
    /// event is the days since then + 1 (the script variable NewAreaStatis) and the days up to it
    /// can be claimed (20/77 type 74 on entering; 21/77 type 58 {day} → the day's goods of the
    /// role's occupation and 20/77 type 75). The new-player gifts of the server's setup
    /// (Setup/welfare.xml NewPlayerGift) come one after the other, each its Time seconds after the
    /// one before (20/77 type 65 with the seconds left; 21/77 type 25 {id} claims it when they are
    /// up).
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
            Log.Info(c.Name, "new-server gift: day " + EventDay(c) + " of " + info.num + ", " + c.Role.BeginEvents.GiftDays.Count + " claimed; new-player gifts claimed " + c.Role.BeginEvents.PlayerGifts);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, (int)type) == Of<MSGC2S_MISC_AREAGIFT_GET>())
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
