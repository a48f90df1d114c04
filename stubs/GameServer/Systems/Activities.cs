// Stand-in for the game's server: the activity calendar's daily vitality and missed-reward retrieval, the spirit (神格) level, the quiz and the timed world events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>What the activity calendar keeps of a role (RoleRecord.Activity): the vitality steps claimed on
    /// VitalityDay (yyyyMMdd) and the times each vitality entry was done that day; the times each daily
    /// activity was missed on the role's day before, left to be retrieved.</summary>
    public class ActivityRecord
    {
        public int VitalityDay { get; set; }
        public List<int> VitalitySteps { get; set; } = new List<int>();
        public Dictionary<int, int> Done { get; set; } = new Dictionary<int, int>();
        public Dictionary<int, int> Missed { get; set; } = new Dictionary<int, int>();
        /// <summary>The quiz of QuizDay (yyyyMMdd): questions answered, right answers, gold earned.</summary>
        public int QuizDay { get; set; }
        public int QuizAsked { get; set; }
        public int QuizRight { get; set; }
        public int QuizGold { get; set; }
    }

    /// <summary>
    /// Activities. The day's vitality comes from the client's vitality table and what the store keeps:
    /// ScriptEnum 101 counts today's month sign-in, 102 the online rewards claimed today; an entry
    /// earns its Point when done FinalValue times (IsPer 1: a share for each time). It is sent in the
    /// player data (ECB_VITALITY: entries {ScriptEnum, done, state 1 done}, the steps reached {Index,
    /// 0 claimable, 1 claimed}, the points), again as 20/77 type 36 and 37 when an entry or step is
    /// reached (<see cref="Changed"/>), and a step's reward (21/77 type 37 {step, 1}) is claimed once a
    /// day (20/77 type 38). Missed-reward retrieval: on the first day after a day played, each daily
    /// activity of the calendar (activities AType 1) whose vitality entry was done fewer than
    /// FinalValue times that day can be retrieved that many times (20/105 type 1 on entering); a
    /// retrieval (21/105 type 1 {activity, 1 gems or 2 gold, count}) pays the server's setup price a
    /// time (Setup/welfare.xml Retrieve) and gives its rewards a time (20/105 type 2). The quiz
    /// (activity 13 of the client's activities table, while one of its Times runs for lasttime
    /// seconds, server UTC): 21/22 type 1 asks the next question of the setup (Setup/welfare.xml Quiz;
    /// 20/22 type 1), 21/22 type 2 answers it (20/22 type 2: right when the answer is the question's
    /// Right one, or paid with VipCost coupons; a right answer earns Gold); after the last question
    /// of the day the script variable AskAndAnswer is 1 (also sent on entering). The timed world
    /// events (the activities of the timed page, AType 2, with a GOWAY window): while one runs the
    /// server opens its window (20/55 type 6, within 5 s of its start or of entering a map, once the
    /// map has loaded), the
    /// magic portal's with its portals first (20/1 type 180 SYNCSHAPEPOS, Setup/welfare.xml
    /// MagicPortal); the gold island's counts are the role's script variables, which the store
    /// keeps none of. The day's vitality points are also the spirit's points (<see cref="Spirit"/>).
    /// </summary>
    public class Activities : GameSystem
    {
        public const int SignIn = 101, OnlineRewards = 102;
        private const int ClaimStep = 1;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_VITALITYREWARD>();
                yield return Of<MSGC2S_RETRIEVE_GETREWARD>();
                yield return Of<MSGC2S_QUESTASKANSWER>();
                yield return Of<MSGC2S_ASKANSWERCHOOSE>();
            }
        }

        public override void Entered(Client c)
        {
            lock (shown)
                shown.Remove(c);
            Today(c.Role, c.Tables);
            Rewards.ScriptVar(c, "AskAndAnswer", Quiz(c.Role).QuizAsked >= Questions().Count ? 1 : 0);
            RecordWriter w = new RecordWriter();
            List<XElement> rows = Rewards.Setup("Retrieve").Where(r => c.Role.Activity.Missed.GetValueOrDefault(Rewards.Int(r, "Activity")) > 0).ToList();
            w.Int(rows.Count);
            foreach (XElement r in rows)
            {
                int id = Rewards.Int(r, "Activity");
                foreach (int v in new[] { id, id, c.Role.Activity.Missed[id], 0, Rewards.Int(r, "GoldCost"), Rewards.Int(r, "GemCost"), 0 })
                    w.Int(v);
                foreach (string kind in new[] { "Gold", "Gem" })
                {
                    w.Int(r.Elements(kind).Count());
                    foreach (XElement g in r.Elements(kind))
                    {
                        w.Int(Rewards.Int(g, "Goods"));
                        w.ULong((ulong)Rewards.Int(g, "Num"));
                    }
                }
            }
            MSGS2C_RETRIEVE_ALLINFO all = (MSGS2C_RETRIEVE_ALLINFO)Activator.CreateInstance(typeof(MSGS2C_RETRIEVE_ALLINFO), true);
            all.data = w.ToArray();
            all.num = all.data.Length;
            c.Send(all);
            c.Save();
            Log.Info(c.Name, "retrieval: " + string.Join(", ", rows.Select(r => "activity " + Rewards.Int(r, "Activity") + " x" + c.Role.Activity.Missed[Rewards.Int(r, "Activity")])));
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            List<(int Enum, int Done, int Final)> entries = Entries(role, tables);
            w.Int(entries.Count);
            foreach (var e in entries)
            {
                w.Int(e.Enum);
                w.Int(e.Done);
                w.Int(e.Done >= e.Final ? 1 : 0);
            }
            List<(int Index, int State)> steps = Steps(role, tables);
            w.Int(steps.Count);
            foreach (var s in steps)
            {
                w.Int(s.Index);
                w.Int(s.State);
            }
            w.Int(Points(role, tables));
            yield return (ECBINARYDATAWITHCLIENT.ECB_VITALITY, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_RETRIEVE_GETREWARD>())
            {
                Retrieve(c, MySerializer.Deserialize<MSGC2S_RETRIEVE_GETREWARD>(body));
                return;
            }
            if ((param, type) == Of<MSGC2S_QUESTASKANSWER>())
            {
                Ask(c);
                return;
            }
            if ((param, type) == Of<MSGC2S_ASKANSWERCHOOSE>())
            {
                Answer(c, MySerializer.Deserialize<MSGC2S_ASKANSWERCHOOSE>(body));
                return;
            }
            if ((param, type) == Of<MSGC2S_MISC_VITALITYREWARD>())
            {
                MSGC2S_MISC_VITALITYREWARD m = MySerializer.Deserialize<MSGC2S_MISC_VITALITYREWARD>(body);
                XElement step = Step(c.Role, c.Tables, m.nScriptIdx);
                if (m.nType != ClaimStep || step == null || !Steps(c.Role, c.Tables).Contains((m.nScriptIdx, 0)))
                {
                    Log.Info(c.Name, "vitality step " + m.nScriptIdx + " (type " + m.nType + ") refused at " + Points(c.Role, c.Tables) + " points");
                    return;
                }
                Today(c.Role, c.Tables).VitalitySteps.Add(m.nScriptIdx);
                XElement reward = step.Element("Reward");
                Rewards.Give(c, new XElement("Reward", new XAttribute("Goods", Tables.Int(reward, "Index")), new XAttribute("Num", Tables.Int(reward, "Count"))));
                c.Save();
                c.Send(new MSGS2C_MISC_VITALITY_REWARD { nVitalityID = m.nScriptIdx, nType = ClaimStep });
                Log.Info(c.Name, "vitality step " + m.nScriptIdx + " claimed");
            }
        }

        /// <summary>Tells the client that a vitality entry was done again, and which steps its points now reach.</summary>
        public static void Changed(Client c, int scriptEnum)
        {
            var e = Entries(c.Role, c.Tables).FirstOrDefault(x => x.Enum == scriptEnum);
            if (e.Enum == 0)
                return;
            Today(c.Role, c.Tables).Done[e.Enum] = e.Done;
            c.Save();
            c.Send(new MSGS2C_MISC_VITALITY_REFRESH { nVitalityID = e.Enum, nCurVal = e.Done });
            c.Send(new MSGS2C_MISC_VITALITY_REACH { nVitalityID = e.Enum, nCurPoint = Points(c.Role, c.Tables), doNum = e.Done, isRealReach = (byte)(e.Done >= e.Final ? 1 : 0) });
            foreach (var s in Steps(c.Role, c.Tables).Where(s => s.State == 0))
                c.Send(new MSGS2C_MISC_VITALITY_STAGE_REACH { nStageID = s.Index });
            Log.Info(c.Name, "vitality " + e.Enum + " done " + e.Done + "/" + e.Final + ", " + Points(c.Role, c.Tables) + " points");
        }

        private static int Day(DateTime t)
        {
            return t.Year * 10000 + t.Month * 100 + t.Day;
        }

        /// <summary>The role's record of today, begun anew each day; what the day before left undone becomes retrievable.</summary>
        private static ActivityRecord Today(RoleRecord role, Tables tables)
        {
            ActivityRecord a = role.Activity;
            if (a.VitalityDay != Day(Clock.Now))
            {
                a.Missed.Clear();
                if (a.VitalityDay != 0)
                    foreach (XElement act in Daily(tables))
                    {
                        int final = Tables.Int(Tables.Child(tables.Get("vitality")?.Element("Vitality"), "List", "ScriptEnum", Tables.Int(act, "VitalityIndex")), "FinalValue");
                        if (final > a.Done.GetValueOrDefault(Tables.Int(act, "VitalityIndex")))
                            a.Missed[Tables.Int(act, "id")] = final - a.Done.GetValueOrDefault(Tables.Int(act, "VitalityIndex"));
                    }
                a.VitalityDay = Day(Clock.Now);
                a.VitalitySteps.Clear();
                a.Done.Clear();
            }
            return a;
        }

        /// <summary>The calendar's daily activities (AType 1) that earn vitality.</summary>
        private static IEnumerable<XElement> Daily(Tables tables)
        {
            XElement type = tables.Row("activities", "AType", "Index", 1);
            List<string> ids = type == null ? new List<string>() : ((string)type.Attribute("ActiveSList")).Split('，').ToList();
            return tables.Rows("activities", "Activity").Where(a => ids.Contains((string)a.Attribute("id")) && Tables.Int(a, "VitalityIndex") != 0);
        }

        private static void Retrieve(Client c, MSGC2S_RETRIEVE_GETREWARD m)
        {
            ActivityRecord a = Today(c.Role, c.Tables);
            XElement row = Rewards.Setup("Retrieve").FirstOrDefault(r => Rewards.Int(r, "Activity") == m.seqid);
            bool gem = m.type == (byte)RetrieveType.RETRIEVE_T_GEM;
            if (row == null || m.count <= 0 || a.Missed.GetValueOrDefault(m.seqid) < m.count
                || !Wallet.Pay(c, gem ? EMoneyList.EML_GEM : EMoneyList.EML_GOLD, (uint)(Rewards.Int(row, gem ? "GemCost" : "GoldCost") * m.count)))
            {
                Log.Info(c.Name, "retrieval of activity " + m.seqid + " x" + m.count + " refused");
                return;
            }
            a.Missed[m.seqid] -= m.count;
            for (int i = 0; i < m.count; i++)
                foreach (XElement g in row.Elements(gem ? "Gem" : "Gold"))
                    Rewards.Give(c, g);
            c.Save();
            c.Send(new MSGS2C_RETRIEVE_UPDATEINFO { seqid = m.seqid, remainnormalcount = a.Missed[m.seqid], remainvipcount = 0 });
            Log.Info(c.Name, "retrieval of activity " + m.seqid + " x" + m.count + " for " + (gem ? "gems" : "gold") + ", " + a.Missed[m.seqid] + " left");
        }

        private static List<(int Enum, int Done, int Final)> Entries(RoleRecord role, Tables tables)
        {
            XElement list = tables.Get("vitality")?.Element("Vitality");
            WelfareRecord w = role.Welfare;
            int today = Day(Clock.Now);
            return (list == null ? Enumerable.Empty<XElement>() : list.Elements("List")).Select(v =>
            {
                int e = Tables.Int(v, "ScriptEnum");
                int done = e == SignIn ? (w.SignDay == today ? 1 : 0) : e == OnlineRewards && w.OnlineDay == today ? w.OnlineRewards.Count : 0;
                return (e, Math.Min(done, Tables.Int(v, "FinalValue")), Tables.Int(v, "FinalValue"));
            }).ToList();
        }

        /// <summary>The day's vitality points.</summary>
        public static int Points(RoleRecord role, Tables tables)
        {
            XElement list = tables.Get("vitality")?.Element("Vitality");
            return Entries(role, tables).Sum(e =>
            {
                XElement v = Tables.Child(list, "List", "ScriptEnum", e.Enum);
                int point = Tables.Int(v, "Point");
                return Tables.Int(v, "IsPer") == 1 ? point * e.Done / Math.Max(1, e.Final) : e.Done >= e.Final ? point : 0;
            });
        }

        /// <summary>The reward steps of the role's level band.</summary>
        private static IEnumerable<XElement> StepRows(RoleRecord role, Tables tables)
        {
            XElement band = tables.Rows("vitality", "Level").FirstOrDefault(l => role.Level >= Tables.Int(l, "min") && role.Level < Tables.Int(l, "max"));
            return band == null ? Enumerable.Empty<XElement>() : band.Elements("List");
        }

        private static XElement Step(RoleRecord role, Tables tables, int index)
        {
            return StepRows(role, tables).FirstOrDefault(s => Tables.Int(s, "Index") == index);
        }

        /// <summary>The steps the day's points reach: 1 claimed today, 0 claimable.</summary>
        private static List<(int Index, int State)> Steps(RoleRecord role, Tables tables)
        {
            int points = Points(role, tables);
            List<int> claimed = Today(role, tables).VitalitySteps;
            return StepRows(role, tables).Where(s => points >= Tables.Int(s, "Goal"))
                .Select(s => (Tables.Int(s, "Index"), claimed.Contains(Tables.Int(s, "Index")) ? 1 : 0)).ToList();
        }
    
        // ---- quiz

        private const int QuizActivity = 13;

        private static List<XElement> Questions()
        {
            return Rewards.Setup("Quiz").Elements("Question").ToList();
        }

        /// <summary>The role's quiz of today, begun anew each day.</summary>
        private static ActivityRecord Quiz(RoleRecord role)
        {
            ActivityRecord a = role.Activity;
            if (a.QuizDay != Day(Clock.Now))
            {
                a.QuizDay = Day(Clock.Now);
                a.QuizAsked = 0;
                a.QuizRight = 0;
                a.QuizGold = 0;
            }
            return a;
        }

        /// <summary>When the running time of the activity began (a Time, week -1 every day, for lasttime seconds; server UTC, as the client's activity clock); null when it does not run.</summary>
        private static DateTime? RunningSince(XElement act)
        {
            DateTime now = Clock.UtcNow;
            return act?.Descendants("Time").Select(t => (Week: Tables.Int(t, "week"), Start: now.Date.AddHours(Tables.Int(t, "hour")).AddMinutes(Tables.Int(t, "min"))))
                .Where(t => (t.Week == -1 || t.Week == (int)now.DayOfWeek) && now >= t.Start && now < t.Start.AddSeconds(Tables.Int(act, "lasttime")))
                .Select(t => (DateTime?)t.Start).FirstOrDefault();
        }

        private static bool QuizRuns(Tables tables)
        {
            return RunningSince(tables.Row("activities", "Activity", "id", QuizActivity)) != null;
        }

        private static void Ask(Client c)
        {
            ActivityRecord a = Quiz(c.Role);
            List<XElement> questions = Questions();
            if (!QuizRuns(c.Tables) || a.QuizAsked >= questions.Count)
            {
                Log.Info(c.Name, "quiz question refused: " + (QuizRuns(c.Tables) ? "all answered" : "the quiz is not running"));
                return;
            }
            XElement q = questions[a.QuizAsked];
            RecordWriter w = new RecordWriter();
            w.String((string)q.Attribute("Text"));
            w.UInt((uint)a.QuizGold);
            w.UInt(0);                      // exp: the quiz earns gold only
            w.Int(q.Elements("Answer").Count());
            foreach (XElement ans in q.Elements("Answer"))
            {
                w.UInt((uint)Rewards.Int(ans, "Id"));
                w.String((string)ans.Attribute("Text"));
            }
            MSGS2C_ASKANSWERINFO info = new MSGS2C_ASKANSWERINFO();
            info.cid = (uint)Rewards.Int(q, "Id");
            info.asknum = a.QuizAsked + 1;
            info.rightnum = a.QuizRight;
            info.vipcost = Rewards.Int(Rewards.Setup("Quiz").First(), "VipCost");
            info.data = w.ToArray();
            info.num = info.data.Length;
            c.Send(info);
            c.Save();
            Log.Info(c.Name, "quiz question " + info.asknum + " of " + questions.Count + " (id " + info.cid + ")");
        }

        private static void Answer(Client c, MSGC2S_ASKANSWERCHOOSE m)
        {
            ActivityRecord a = Quiz(c.Role);
            List<XElement> questions = Questions();
            XElement quiz = Rewards.Setup("Quiz").First();
            XElement q = a.QuizAsked < questions.Count ? questions[a.QuizAsked] : null;
            if (q == null || Rewards.Int(q, "Id") != m.cid || !QuizRuns(c.Tables)
                || (m.bVIPCheck == 1 && !Wallet.Pay(c, EMoneyList.EML_COUPONS, (uint)Rewards.Int(quiz, "VipCost"))))
            {
                Log.Info(c.Name, "quiz answer to " + m.cid + " refused");
                return;
            }
            bool right = m.bVIPCheck == 1 || m.chooseindex == Rewards.Int(q, "Right");
            a.QuizAsked++;
            if (right)
            {
                a.QuizRight++;
                a.QuizGold += Rewards.Int(quiz, "Gold");
                Wallet.Gain(c, EMoneyList.EML_GOLD, (uint)Rewards.Int(quiz, "Gold"));
            }
            c.Save();
            c.Send(new MSGS2C_ASKANSWERRESULT { cid = m.cid, chooseindex = m.bVIPCheck == 1 ? Rewards.Int(q, "Right") : m.chooseindex, result = (byte)(right ? 1 : 0), rightnum = a.QuizRight, totalgold = (uint)a.QuizGold });
            if (a.QuizAsked >= questions.Count)
                Rewards.ScriptVar(c, "AskAndAnswer", 1);
            Log.Info(c.Name, "quiz answer " + m.chooseindex + " to " + m.cid + ": " + (right ? "right" : "wrong") + ", " + a.QuizRight + "/" + a.QuizAsked + ", " + a.QuizGold + " gold");
        }
    
        // ---- timed world events

        /// <summary>The running events whose window each client was shown on its map (activity id and start).</summary>
        private static readonly Dictionary<Client, HashSet<string>> shown = new Dictionary<Client, HashSet<string>>();

        /// <summary>Opens the windows of the events running for each role online, on its ticks (the client drops windows opened while its map loads).</summary>
        private static readonly Timer clock = new Timer(_ =>
        {
            List<Client> online;
            lock (Systems.Online)
                online = Systems.Online.ToList();
            foreach (Client c in online)
                OpenEvents(c);
        }, null, 5000, 5000);

        private static void OpenEvents(Client c)
        {
            XElement timed = c.Tables.Row("activities", "AType", "Index", 2);
            List<string> ids = timed == null ? new List<string>() : ((string)timed.Attribute("ActiveSList")).Split('，').ToList();
            int magic = Tables.Int(c.Tables.Get("MiscConfig")?.Element("MagicConfig") ?? new XElement("MagicConfig"), "ActiveID");
            foreach (XElement act in c.Tables.Rows("activities", "Activity").Where(a => ids.Contains((string)a.Attribute("id")) && a.Element("GOWAY") != null))
            {
                DateTime? start = RunningSince(act);
                lock (shown)
                {
                    if (!shown.ContainsKey(c))
                        shown[c] = new HashSet<string>();
                    if (start == null || !shown[c].Add(act.Attribute("id").Value + "@" + start))
                        continue;
                }
                int id = Tables.Int(act, "id");
                if (id == magic)
                    foreach (var kind in Rewards.Setup("MagicPortal").GroupBy(p => Rewards.Int(p, "Type")))
                    {
                        MSGS2C_SYNCSHAPEPOS pos = new MSGS2C_SYNCSHAPEPOS { nType = kind.Key };
                        pos.syncPos = kind.Select(p => new ShapePos { fPos_x = Rewards.Int(p, "X"), fPos_z = Rewards.Int(p, "Z") }).ToArray();
                        pos.num = pos.syncPos.Length;
                        c.Send(pos);
                    }
                XElement way = act.Element("GOWAY");
                if (Tables.Int(way, "UIID") == (int)UI_ID_NAME.UIGoldIsland)
                    Regions.SendEnd(c, start.Value.AddSeconds(Tables.Int(act, "lasttime")));
                c.Send(new MSGS2C_SCRIPT_OPEN_INTERFACE { UI_ID = Tables.Int(way, "UIID"), nSubType = Tables.Int(way, "SpecialType"), nSubType2 = Tables.Int(way, "SpecialType2") });
                Log.Info(c.Name, "timed event " + id + " runs since " + start + " UTC: window " + Tables.Int(way, "UIID") + " opened");
            }
        }
    }
}
