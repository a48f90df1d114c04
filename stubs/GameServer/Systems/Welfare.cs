// Stand-in for the game's server: the welfare hub: month sign-in, level rewards, online-time rewards, seven-day targets, gift codes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>What the welfare hub keeps of a role (RoleRecord.Welfare). Days are yyyyMMdd, months yyyyMM, server time.</summary>
    public class WelfareRecord
    {
        public int SignMonth { get; set; }
        public int SignCount { get; set; }
        public int SignDay { get; set; }
        /// <summary>The sign counts whose extra reward was claimed this month.</summary>
        public List<int> SignExtras { get; set; } = new List<int>();
        public List<int> LevelRewards { get; set; } = new List<int>();
        public int OnlineDay { get; set; }
        public int OnlineSeconds { get; set; }
        /// <summary>The online rewards (their Time) claimed on OnlineDay.</summary>
        public List<int> OnlineRewards { get; set; } = new List<int>();
        /// <summary>Claimed seven-day rewards: day * 100 + target id (0 for the day's own reward).</summary>
        public List<int> Day7Claims { get; set; } = new List<int>();
        public List<string> GiftCodes { get; set; } = new List<string>();
        /// <summary>The day (yyyyMMdd) of the prayer counts, the gold and exp prayers paid that day, when the next free gold prayer comes (Unix seconds).</summary>
        public int PrayDay { get; set; }
        public int PrayGold { get; set; }
        public int PrayExp { get; set; }
        public uint PrayFreeAt { get; set; }
    }

    /// <summary>
    /// Welfare hub. Its reward lists are the server's setup (Setup/welfare.xml, <see cref="Rewards"/>).
    /// Month sign-in (21/49): info 3 → MSGS2C_MONTHSIGN_GETINFO, sign 4 {1 today, 2 a missed day for
    /// OtherSetting's BuQianCost gems} → MSGS2C_MONTHSIGN_DONE and the day's reward, extra reward 5 →
    /// MSGS2C_MONTHSIGN_GETEXTRAREWARD; the client reads whether today is signed and how many days can
    /// be made up from the script variables NewMonthSignFlag_DAY and MonthSign_ExtraCount. Level
    /// rewards (21/103 type 1, 2). Online rewards (21/77 type 22; MSGS2C_MISC_ONLINEREWARDINFO and the
    /// script variable OnlineRewardTime_Day on entering). Seven-day targets (21/108 type 1, 2; the
    /// unlocked day and the days with something to claim on entering). Gift codes (1/95) answered
    /// with a message box. The daily prayer (21/77 MISC_WELPRAY, 0 gold, 1 exp; MiscConfig WelPray): a gold
    /// prayer is free once a day (the next at the server's midnight, UTC), else, as an exp prayer, the
    /// day's next row's CostGem gems within MaxGoldNum/MaxExpNum (the VIP extras are not counted); gold
    /// is the row's RewardValue, exp the next level's need × the band's rate as UIPrayWelfare shows it;
    /// MSGS2C_MISC_WELPRAY {type} and the script variables WPrayG, WPrayE, WPrayGF.
    /// </summary>
    public class Welfare : GameSystem
    {
        private const int GiftSent = 102901, GiftUnknown = 102902, GiftUsed = 102903;
        private const int Today = 1, MadeUp = 2;
        private const int TypeLevel = 1, TypeSignDays = 2;

        /// <summary>When each client's session started counting online time.</summary>
        private readonly Dictionary<Client, DateTime> since = new Dictionary<Client, DateTime>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MONTHSIGH_GETINFO>();
                yield return Of<MSGC2S_MONTHSIGN_DO>();
                yield return Of<MSGC2S_MONTHSIGN_GETEXTRAREWARD>();
                yield return Of<MSGC2S_MC_LEVEL_QUERY>();
                yield return Of<MSGC2S_MC_LEVEL_REWARD>();
                yield return Of<MSGC2S_MISC_GETONLINEREWARD>();
                yield return Of<MSGC2S_DAY7_LIST>();
                yield return Of<MSGC2S_DAY7_REWARD>();
                yield return Of<MSGC2S_CHECKCARD>();
                yield return Of<MSGC2S_MISC_WELPRAY>();
            }
        }

        private static int Day(DateTime t)
        {
            return t.Year * 10000 + t.Month * 100 + t.Day;
        }

        public override void Entered(Client c)
        {
            lock (since)
                if (!since.ContainsKey(c))
                    since[c] = Clock.Now;
            SignVars(c);
            PrayVars(c);
            Rewards.ScriptVar(c, "OnlineRewardTime_Day", OnlineToday(c));
            MSGS2C_MISC_ONLINEREWARDINFO online = new MSGS2C_MISC_ONLINEREWARDINFO();
            XElement setup = Rewards.Setup("Online").First();
            online.desc = (string)setup.Attribute("Desc");
            online.rewards = setup.Elements().Select(r => new OnlineWelfareReward
            {
                uTime = (uint)Rewards.Int(r, "Time"),
                nRwdID = (uint)Rewards.Int(r, "Goods"),
                nRwdCount = (uint)Rewards.Int(r, "Num"),
                nState = (byte)(c.Role.Welfare.OnlineRewards.Contains(Rewards.Int(r, "Time")) ? 1 : 0),
            }).ToArray();
            online.num = online.rewards.Length;
            c.Send(online);
            c.Send(new MSGS2C_DAY7_UNLOCKDAY { nDay7UnlockDay = Day7Unlocked(c) });
            MSGS2C_DAY7_REWARDDAYLIST days = new MSGS2C_DAY7_REWARDDAYLIST();
            for (int d = 1; d <= 7; d++)
            {
                MSGS2C_DAY7_LIST list = Day7List(c, d);
                days.nRewardDay[d - 1] = list.nDayStatus == 0 || list.todayTargetInfo.Any(t => t.nStatus == 0) ? 1 : 0;
            }
            c.Send(days);
            Log.Info(c.Name, "welfare: online " + OnlineToday(c) + " s today, " + online.num + " online rewards, seven-day day " + Day7Unlocked(c));
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_MONTHSIGH_GETINFO>())
                SignInfo(c);
            else if (m == Of<MSGC2S_MONTHSIGN_DO>())
                Sign(c, MySerializer.Deserialize<MSGC2S_MONTHSIGN_DO>(body).ucType);
            else if (m == Of<MSGC2S_MONTHSIGN_GETEXTRAREWARD>())
                SignExtra(c, MySerializer.Deserialize<MSGC2S_MONTHSIGN_GETEXTRAREWARD>(body).ucCount);
            else if (m == Of<MSGC2S_MC_LEVEL_QUERY>())
                LevelList(c);
            else if (m == Of<MSGC2S_MC_LEVEL_REWARD>())
                LevelClaim(c, MySerializer.Deserialize<MSGC2S_MC_LEVEL_REWARD>(body).nLevel);
            else if (m == Of<MSGC2S_MISC_GETONLINEREWARD>())
                OnlineClaim(c, (int)MySerializer.Deserialize<MSGC2S_MISC_GETONLINEREWARD>(body).time);
            else if (m == Of<MSGC2S_DAY7_LIST>())
            {
                MSGS2C_DAY7_LIST list = Day7List(c, MySerializer.Deserialize<MSGC2S_DAY7_LIST>(body).nDayID);
                c.Send(list);
                Log.Info(c.Name, "seven-day day " + list.nDayID + ": " + list.num + " targets, day reward state " + list.nDayStatus);
            }
            else if (m == Of<MSGC2S_DAY7_REWARD>())
            {
                MSGC2S_DAY7_REWARD r = MySerializer.Deserialize<MSGC2S_DAY7_REWARD>(body);
                Day7Claim(c, r.nDayID, r.nTargetID);
            }
            else if (m == Of<MSGC2S_MISC_WELPRAY>())
                Pray(c, MySerializer.Deserialize<MSGC2S_MISC_WELPRAY>(body).nType);
            else
                GiftCode(c, MySerializer.Deserialize<MSGC2S_CHECKCARD>(body).szCard);
        }

        // ---- daily prayer

        private static WelfareRecord PrayToday(Client c)
        {
            WelfareRecord w = c.Role.Welfare;
            if (w.PrayDay != Clock.Day)
            {
                w.PrayDay = Clock.Day;
                w.PrayGold = 0;
                w.PrayExp = 0;
            }
            return w;
        }

        private static void PrayVars(Client c)
        {
            WelfareRecord w = PrayToday(c);
            Rewards.ScriptVar(c, "WPrayG", w.PrayGold);
            Rewards.ScriptVar(c, "WPrayE", w.PrayExp);
            Rewards.ScriptVar(c, "WPrayGF", (int)w.PrayFreeAt);
        }

        private static void Pray(Client c, int type)
        {
            WelfareRecord w = PrayToday(c);
            XElement pray = c.Tables.Get("MiscConfig")?.Element("WelPray");
            bool gold = type == 0;
            bool free = gold && Clock.Unix.ToUnixTimeSeconds() >= w.PrayFreeAt;
            int done = gold ? w.PrayGold : w.PrayExp;
            XElement row = pray?.Elements(gold ? "Gold" : "Exp").FirstOrDefault(e => Tables.Int(e, "Num") == done + 1);
            XElement band = pray?.Elements("ExpCalc").FirstOrDefault(e => Tables.Int(e, "MinLv") <= c.Role.Level && c.Role.Level <= Tables.Int(e, "MaxLv"));
            if (row == null || (!gold && band == null) || (!free && done >= Tables.Int(pray, gold ? "MaxGoldNum" : "MaxExpNum")) || (!free && !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(row, "CostGem"))))
            {
                Log.Info(c.Name, "prayer " + type + " refused: " + done + " made today, no row, band, prayer or gems left");
                return;
            }
            string got;
            if (gold)
            {
                Wallet.Gain(c, EMoneyList.EML_GOLD, (uint)Tables.Int(row, "RewardValue"));
                got = Tables.Int(row, "RewardValue") + " gold";
                if (free)
                    w.PrayFreeAt = (uint)new DateTimeOffset(Clock.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds();
                else
                    w.PrayGold++;
            }
            else
            {
                XElement next = c.Tables.Row("playerexp", "Exp", "Level", c.Role.Level);
                ulong need = next == null ? 0 : (ulong)Tables.Int(next, "RExperience");
                ulong rate = (ulong)(Tables.Int(band, "Ratio") - (c.Role.Level - Tables.Int(band, "MinLv")) * Tables.Int(band, "ReduceRatio"));
                got = Quests.AddExp(c, need * rate / 1000000);
                w.PrayExp++;
            }
            c.Save();
            PrayVars(c);
            c.Send(new MSGS2C_MISC_WELPRAY { nType = type });
            Log.Info(c.Name, "prayer " + type + (free ? " (free)" : "") + ": " + got + "; " + w.PrayGold + " gold, " + w.PrayExp + " exp prayers today");
        }

        // ---- month sign-in

        /// <summary>The role's sign-in record, begun anew in a new month.</summary>
        private static WelfareRecord Month(Client c)
        {
            WelfareRecord w = c.Role.Welfare;
            int month = Day(Clock.Now) / 100;
            if (w.SignMonth != month)
            {
                w.SignMonth = month;
                w.SignCount = 0;
                w.SignExtras.Clear();
            }
            return w;
        }

        private static List<XElement> SignDays()
        {
            return Rewards.Setup("MonthSign").Elements("Day").Take(30).ToList();
        }

        /// <summary>Days of this month so far that were not signed and can be made up (today not counted).</summary>
        private static int Missed(Client c)
        {
            WelfareRecord w = Month(c);
            bool signedToday = w.SignDay == Day(Clock.Now);
            return Math.Max(0, Math.Min(Clock.Now.Day - (signedToday ? 0 : 1), SignDays().Count) - w.SignCount);
        }

        private static void SignVars(Client c)
        {
            Rewards.ScriptVar(c, "NewMonthSignFlag_DAY", Month(c).SignDay == Day(Clock.Now) ? 1 : 0);
            Rewards.ScriptVar(c, "MonthSign_ExtraCount", Missed(c));
        }

        private static void SignInfo(Client c)
        {
            WelfareRecord w = Month(c);
            XElement setup = Rewards.Setup("MonthSign").First();
            List<XElement> days = SignDays();
            MSGS2C_MONTHSIGN_GETINFO sign = new MSGS2C_MONTHSIGN_GETINFO();
            sign.szTitle = (string)setup.Attribute("Title");
            sign.szDesc = (string)setup.Attribute("Desc");
            sign.ucMaxSignCount = (byte)days.Count;
            sign.ucSignCount = (byte)w.SignCount;
            DateTime now = Clock.Now;
            sign.nBeginTime = (uint)new DateTimeOffset(new DateTime(now.Year, now.Month, 1)).ToUnixTimeSeconds();
            sign.nEndTime = (uint)new DateTimeOffset(new DateTime(now.Year, now.Month, 1).AddMonths(1)).ToUnixTimeSeconds();
            sign.nDayReward = Enumerable.Range(0, 30).Select(i => i < days.Count
                ? new SignDayReward { nGoodsIndex = (uint)Rewards.Int(days[i], "Goods"), nGoodsNum = (uint)Rewards.Int(days[i], "Num") }
                : new SignDayReward()).ToArray();
            sign.data = setup.Elements("Extra").Select(e => new ExtraReward
            {
                ucCount = (byte)Rewards.Int(e, "Count"),
                ucIsGet = (byte)(w.SignExtras.Contains(Rewards.Int(e, "Count")) ? 1 : 0),
                RewardGoodsList = Enumerable.Range(0, 4).Select(i => e.Elements().ElementAtOrDefault(i)).Select(r => new ExtraRewardGoods
                {
                    nGoodsIndex = (uint)Rewards.Int(r, "Goods"),
                    nGoodsNum = (uint)Rewards.Int(r, "Num"),
                }).ToArray(),
            }).ToArray();
            sign.num = sign.data.Length;
            c.Send(sign);
            c.Save();
            Log.Info(c.Name, "month sign-in: " + sign.ucMaxSignCount + " days, " + sign.ucSignCount + " signed, " + sign.num + " extra rewards");
        }

        /// <summary>Signs today (once a day) or a missed day for gems; the day signed gives its reward.</summary>
        private static void Sign(Client c, byte type)
        {
            WelfareRecord w = Month(c);
            List<XElement> days = SignDays();
            int cost = Tables.Int(c.Tables.Get("OtherSetting"), "BuQianCost");
            bool ok = w.SignCount < days.Count && (type == Today ? w.SignDay != Day(Clock.Now)
                : type == MadeUp && Missed(c) > 0 && Wallet.Pay(c, EMoneyList.EML_GEM, (uint)cost));
            if (!ok)
            {
                Log.Info(c.Name, "month sign-in type " + type + " refused: " + w.SignCount + " signed, last on " + w.SignDay);
                return;
            }
            if (type == Today)
                w.SignDay = Day(Clock.Now);
            Rewards.Give(c, days[w.SignCount]);
            w.SignCount++;
            c.Save();
            SignVars(c);
            c.Send(new MSGS2C_MONTHSIGN_DONE { ucType = type, ucSignCount = (byte)w.SignCount });
            Activities.Changed(c, Activities.SignIn);
            Log.Info(c.Name, "month sign-in type " + type + ": " + w.SignCount + " signed");
        }

        private static void SignExtra(Client c, byte count)
        {
            WelfareRecord w = Month(c);
            XElement extra = Rewards.Setup("MonthSign").Elements("Extra").FirstOrDefault(e => Rewards.Int(e, "Count") == count);
            if (extra == null || count > w.SignCount || w.SignExtras.Contains(count))
            {
                Log.Info(c.Name, "sign-in extra reward " + count + " refused");
                return;
            }
            w.SignExtras.Add(count);
            Rewards.Give(c, extra);
            c.Save();
            c.Send(new MSGS2C_MONTHSIGN_GETEXTRAREWARD { ucCount = count, ucIsGet = 1 });
            Log.Info(c.Name, "sign-in extra reward for " + count + " days claimed");
        }

        // ---- level rewards

        private static int LevelState(Client c, int level)
        {
            return c.Role.Welfare.LevelRewards.Contains(level) ? 2 : c.Role.Level >= level ? 1 : 0;
        }

        private static void LevelList(Client c)
        {
            MSGS2C_MC_LEVEL_QUERY levels = new MSGS2C_MC_LEVEL_QUERY();
            levels.data = Rewards.Setup("LevelReward").Select(l => new LevelWelfareReward
            {
                nLevel = Rewards.Int(l, "Level"),
                nAmountLimit = -1,
                nRwdID = Enumerable.Range(0, 6).Select(i => Rewards.Int(l.Elements().ElementAtOrDefault(i), "Goods")).ToArray(),
                nRwdCount = Enumerable.Range(0, 6).Select(i => Rewards.Int(l.Elements().ElementAtOrDefault(i), "Num")).ToArray(),
                nState = LevelState(c, Rewards.Int(l, "Level")),
            }).ToArray();
            levels.num = levels.data.Length;
            c.Send(levels);
            Log.Info(c.Name, "level rewards: " + string.Join(", ", levels.data.Select(l => "level " + l.nLevel + " state " + l.nState)));
        }

        private static void LevelClaim(Client c, int level)
        {
            XElement row = Rewards.Setup("LevelReward").FirstOrDefault(l => Rewards.Int(l, "Level") == level);
            if (row == null || LevelState(c, level) != 1)
            {
                Log.Info(c.Name, "level reward " + level + " refused at level " + c.Role.Level);
                return;
            }
            c.Role.Welfare.LevelRewards.Add(level);
            Rewards.Give(c, row);
            c.Save();
            c.Send(new MSGS2C_MC_LEVEL_REWARD { nLevel = level, nAmountLimit = -1, state = 2 });
            Log.Info(c.Name, "level reward " + level + " claimed");
        }

        // ---- online time

        /// <summary>Seconds online today: what was counted before (at each map entered and each claim) plus this session since then.</summary>
        private int OnlineToday(Client c)
        {
            WelfareRecord w = c.Role.Welfare;
            lock (since)
            {
                DateTime now = Clock.Now;
                DateTime start;
                if (!since.TryGetValue(c, out start))
                    start = now;
                if (w.OnlineDay != Day(now))
                {
                    w.OnlineDay = Day(now);
                    w.OnlineSeconds = 0;
                    w.OnlineRewards.Clear();
                    if (start < now.Date)
                        start = now.Date;
                }
                int seconds = (int)(now - start).TotalSeconds;
                w.OnlineSeconds += seconds;
                since[c] = start.AddSeconds(seconds);
                return w.OnlineSeconds;
            }
        }

        private void OnlineClaim(Client c, int time)
        {
            XElement row = Rewards.Setup("Online").Elements().FirstOrDefault(r => Rewards.Int(r, "Time") == time);
            int online = OnlineToday(c);
            MSGS2C_MISC_GETONLINERESULT result = new MSGS2C_MISC_GETONLINERESULT { time = (uint)time };
            if (row != null && online >= time && !c.Role.Welfare.OnlineRewards.Contains(time))
            {
                c.Role.Welfare.OnlineRewards.Add(time);
                Rewards.Give(c, row);
                result.isget = 1;
            }
            c.Save();
            c.Send(result);
            Activities.Changed(c, Activities.OnlineRewards);
            Log.Info(c.Name, "online reward at " + time + " s: " + (result.isget == 1 ? "claimed" : "refused") + ", online " + online + " s today");
        }

        // ---- seven-day targets

        /// <summary>The role's day of the seven-day event: 1 on the day it was created.</summary>
        private static int Day7Unlocked(Client c)
        {
            DateTime created = DateTimeOffset.FromUnixTimeSeconds(c.Role.CreateTime).LocalDateTime.Date;
            return (Clock.Now.Date - created).Days + 1;
        }

        private static MSGS2C_DAY7_LIST Day7List(Client c, int day)
        {
            XElement row = Rewards.Setup("Day7").FirstOrDefault(d => Rewards.Int(d, "Day") == day);
            List<XElement> items = row == null ? new List<XElement>() : row.Elements("Item").Take(4).ToList();
            bool open = day <= Day7Unlocked(c);
            List<int> claims = c.Role.Welfare.Day7Claims;
            MSGS2C_DAY7_LIST list = new MSGS2C_DAY7_LIST();
            list.nUnlockDay = Day7Unlocked(c);
            list.nDayID = day;
            for (int i = 0; i < items.Count; i++)
            {
                list.nDayItemID[i] = Rewards.Int(items[i], "Goods");
                list.nDayItemCount[i] = Rewards.Int(items[i], "Num");
            }
            list.todayTargetInfo = (row == null ? Enumerable.Empty<XElement>() : row.Elements("Target")).Select(t =>
            {
                TodayTarget target = new TodayTarget
                {
                    nTargetID = Rewards.Int(t, "Id"),
                    nTargetType = Rewards.Int(t, "Type"),
                    nTargetVal = Rewards.Int(t, "Val"),
                    nCurVal = Rewards.Int(t, "Type") == TypeLevel ? c.Role.Level : Rewards.Int(t, "Type") == TypeSignDays ? Month(c).SignCount : 0,
                    nItemID = Rewards.Int(t, "Goods"),
                    nItemCount = Rewards.Int(t, "Num"),
                };
                target.nStatus = claims.Contains(day * 100 + target.nTargetID) ? 1 : open && target.nCurVal >= target.nTargetVal ? 0 : -1;
                return target;
            }).ToArray();
            list.num = list.todayTargetInfo.Length;
            list.nDayStatus = claims.Contains(day * 100) ? 1 : open && row != null && list.todayTargetInfo.All(t => t.nStatus != -1) ? 0 : -1;
            return list;
        }

        private static void Day7Claim(Client c, int day, int target)
        {
            MSGS2C_DAY7_LIST list = Day7List(c, day);
            XElement row = Rewards.Setup("Day7").FirstOrDefault(d => Rewards.Int(d, "Day") == day);
            XElement reward = target == 0 ? row : row?.Elements("Target").FirstOrDefault(t => Rewards.Int(t, "Id") == target);
            int state = target == 0 ? list.nDayStatus : list.todayTargetInfo.Where(t => t.nTargetID == target).Select(t => t.nStatus).DefaultIfEmpty(-1).First();
            if (reward == null || state != 0)
            {
                Log.Info(c.Name, "seven-day day " + day + " target " + target + " refused (state " + state + ")");
                return;
            }
            c.Role.Welfare.Day7Claims.Add(day * 100 + target);
            if (target == 0)
                foreach (XElement item in row.Elements("Item"))
                    Rewards.Give(c, item);
            else
                Rewards.Give(c, reward);
            c.Save();
            c.Send(new MSGS2C_DAY7_REWARD { nDayID = day, nTargetID = target });
            Log.Info(c.Name, "seven-day day " + day + " target " + target + " claimed");
        }

        // ---- gift codes

        private static void GiftCode(Client c, string code)
        {
            XElement row = Rewards.Setup("GiftCode").FirstOrDefault(g => (string)g.Attribute("Code") == code);
            int answer = row == null ? GiftUnknown : c.Role.Welfare.GiftCodes.Contains(code) ? GiftUsed : GiftSent;
            if (answer == GiftSent)
            {
                c.Role.Welfare.GiftCodes.Add(code);
                Rewards.Give(c, row);
                c.Save();
            }
            c.Send(new MSGS2C_SCRIPT_MSGBOX { nBoxtype = (int)SHOWMSGBOX_TYPE.COMMON, nContextIndex = answer, nParam = new int[5], szParam = string.Empty, data = new byte[0] });
            Log.Info(c.Name, "gift code '" + code + "': answer " + answer);
        }
    }
}
