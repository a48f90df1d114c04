// Stand-in for the game's server: the cross-server battlefield (MSERVERARENA, 21/123): the match and its result, honour, its season rewards and the season's world ranking.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The cross-server battlefield's window (UIKFBattleField, the class UIKfzcSystem). Its battle page
    /// (UIKfbf_ZC) asks for a match (MATCH) while the role has matches left today (the multiserverarena
    /// MiscInfo's InitCount and the ones bought, BUYCOUNT: up to MaxBuyCount at BuyCost gems, the gems the
    /// stand-in's choice; KfDay, KfToday, KfBought, sent as the script values the MiscInfo names): the
    /// role waits (BEGINMATCH, the page's cancel: CANCELMATCH, ENDMATCH) until a second role asks; then
    /// each gets the other as its foe (MATCHRESULT, ENDMATCH) and
    /// goes onto the battlefield's map (mapconfig 705, usage 118), where the top bar gets the foe
    /// (SUFFERINFO) and the round's time (FIGHTCTRL). No fight is played out on the server: after
    /// FightSeconds the higher fight power wins (the other PvP systems' rule; equal is a draw), +20 score
    /// and +20 honour for a win, -10 score for a loss (not below 0; the ranked arena's numbers, the
    /// client's tables give none), kept on the role (KfScore, KfMatches, KfWins, KfStreak of season
    /// KfSeason) and shown in the result (TOTALRESULT), whose countdown takes the role back (LEAVE).
    /// The honour (RoleRecord.KfHonour) buys the honour rewards of this season (KfHonours): the season is
    /// the client's own rule, the multiserverarena table's SeasonList whose SeasonTime is this month
    /// (year * 100 + month), and its HonorTarget rows are the rewards. The daily goals (UIKfZcQuest) are the
    /// table's DayTarget rows: Type 1 the matches of today (KfToday), 2 the wins (KfDayWins); a reached one
    /// claimed gives what its row shows, RewardHonor of goods RewardGoodsID, once a day (KfDayTargets).
    /// </summary>
    public class KfBattle : GameSystem
    {
        /// <summary>The tip for a reward that finds no room in the bag: the stand-in's text.</summary>
        private const int NoRoom = 950120;
        private const int KfMap = 705;
        /// <summary>The round's time and the result's countdown to leaving, in seconds: the stand-in's (no table gives them).</summary>
        private const int FightSeconds = 10, LeaveSeconds = 10;
        private const int WinScore = 20, LossScore = 10, WinHonour = 20;
        private static readonly List<PvpMatch> matches = new List<PvpMatch>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MSERVERARENA_GETHONORREWARD>();
                yield return Of<MSGC2S_MSERVERARENA_WORLDTOP100_LIST>();
                yield return Of<MSGC2S_MSERVERARENA_MATCH>();
                yield return Of<MSGC2S_MSERVERARENA_CANCELMATCH>();
                yield return Of<MSGC2S_MSERVERARENA_LEAVE>();
                yield return Of<MSGC2S_MSERVERARENA_BUYCOUNT>();
                yield return Of<MSGC2S_MSERVERARENA_DAYTARGET_REWARD>();
            }
        }

        /// <summary>On entering a map: the role's honour rewards taken this season (HONORREWARD_LIST), its honour and score (HONORSCORE) and matches (WININFO).</summary>
        public override void Entered(Client c)
        {
            MSGS2C_MSERVERARENA_HONORREWARD_LIST l = new MSGS2C_MSERVERARENA_HONORREWARD_LIST();
            l.data = Taken(c).ToArray();
            l.num = l.data.Length;
            c.Send(l);
            SendState(c);
            SendCounts(c);
            SendGoals(c);
        }

        private static XElement Misc(Client c)
        {
            return c.Tables.Rows("multiserverarena", "MiscInfo").First();
        }

        /// <summary>The matches left today (a new day: none made, none bought).</summary>
        private static int Left(Client c)
        {
            RoleRecord r = c.Role;
            int today = Clock.Day;
            if (r.KfDay != today)
            {
                r.KfDay = today;
                r.KfToday = r.KfBought = r.KfDayWins = 0;
                r.KfDayTargets.Clear();
            }
            return Tables.Int(Misc(c), "InitCount") + r.KfBought - r.KfToday;
        }

        private static void SendCounts(Client c)
        {
            Rewards.ScriptVar(c, (string)Misc(c).Attribute("shenyuCiSuVar"), Left(c));
            Rewards.ScriptVar(c, (string)Misc(c).Attribute("goumaiCiSuVar"), c.Role.KfBought);
        }

        /// <summary>BUYCOUNT: below MaxBuyCount, BuyCost gems for one more match today; 20/123 type 4 after the new counts.</summary>
        private static void Buy(Client c)
        {
            Left(c);
            if (c.Role.KfBought >= Tables.Int(Misc(c), "MaxBuyCount") || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(Misc(c), "BuyCost")))
            {
                Log.Info(c.Name, "cross-server battlefield: a match to buy refused, " + c.Role.KfBought + " bought today");
                return;
            }
            c.Role.KfBought++;
            c.Save();
            SendCounts(c);
            c.Send(new MSGS2C_MSERVERARENA_BUYCOUNT());
            Log.Info(c.Name, "cross-server battlefield: " + c.Role.Name + " buys a match, " + Left(c) + " left today");
        }

        private static IEnumerable<XElement> Goals(Client c)
        {
            return c.Tables.Rows("multiserverarena", "DayQuestReward").Elements("DayTarget");
        }

        /// <summary>A daily goal's value today: Type 1 the matches, 2 the wins.</summary>
        private static int Reached(Client c, XElement goal)
        {
            Left(c);
            return Tables.Int(goal, "Type") == 2 ? c.Role.KfDayWins : c.Role.KfToday;
        }

        /// <summary>DAYTARGET_LIST (20/123 type 10): each daily goal with the role's value today and whether it is claimed.</summary>
        private static void SendGoals(Client c)
        {
            MSGS2C_MSERVERARENA_DAYTARGET_LIST l = new MSGS2C_MSERVERARENA_DAYTARGET_LIST();
            l.data = Goals(c).Select(g => new KFZCDayTarget { targetid = Tables.Int(g, "ID"), curvalue = Reached(c, g), isget = c.Role.KfDayTargets.Contains(Tables.Int(g, "ID")) ? 1 : 0 }).ToArray();
            l.num = l.data.Length;
            c.Send(l);
        }

        /// <summary>DAYTARGET_REWARD: a goal reached today and not claimed: RewardHonor of goods RewardGoodsID into the bag, the goal kept as claimed; 20/123 type 11. Else logged, no answer.</summary>
        private static void TakeGoal(Client c, int id)
        {
            XElement goal = Goals(c).FirstOrDefault(g => Tables.Int(g, "ID") == id);
            if (goal == null || Reached(c, goal) < Tables.Int(goal, "NeedValue") || c.Role.KfDayTargets.Contains(id))
            {
                Log.Info(c.Name, "daily goal " + id + " refused: not reached or claimed");
                return;
            }
            string name = (string)Bag.RowByIndex(c, Tables.Int(goal, "RewardGoodsID")).Attribute("OrigName");
            if (!Bag.Give(c, name, Tables.Int(goal, "RewardHonor")))
            {
                Notice.Tip(c, NoRoom, TIPS_TYPE._System);
                return;
            }
            c.Role.KfDayTargets.Add(id);
            c.Save();
            MSGS2C_MSERVERARENA_DAYTARGET_REWARD m = new MSGS2C_MSERVERARENA_DAYTARGET_REWARD();
            m.targetid = id;
            c.Send(m);
            Log.Info(c.Name, "daily goal " + id + " of the cross-server battlefield: " + Tables.Int(goal, "RewardHonor") + " x " + name + " to the bag of '" + c.Role.Name + "'");
        }

        private static void SendState(Client c)
        {
            MSGS2C_MSERVERARENA_HONORSCORE h = new MSGS2C_MSERVERARENA_HONORSCORE();
            h.honor = c.Role.KfHonour;
            h.score = c.Role.KfScore;
            c.Send(h);
            MSGS2C_MSERVERARENA_WININFO w = new MSGS2C_MSERVERARENA_WININFO();
            w.paramcount = c.Role.KfMatches;
            w.wincount = c.Role.KfWins;
            w.conwincount = c.Role.KfStreak;
            c.Send(w);
        }

        /// <summary>The battlefield's map loaded in a match: the foe to the top bar (SUFFERINFO), the round and its time (FIGHTCTRL).</summary>
        public override void Loaded(Client c)
        {
            PvpMatch m = PvpMatch.Of(matches, c);
            if (m == null || c.Role.MapId != KfMap)
                return;
            RoleRecord foe = Foe(m, c).Role;
            MSGS2C_MSERVERARENA_SUFFERINFO s = new MSGS2C_MSERVERARENA_SUFFERINFO();
            s.rolename = foe.Name;
            s.level = (uint)foe.Level;
            s.occ = foe.Occupation;
            s.headpic = foe.Head;
            c.Send(s);
            MSGS2C_MSERVERARENA_FIGHTCTRL f = new MSGS2C_MSERVERARENA_FIGHTCTRL();
            f.round = 1;
            f.remaintime = FightSeconds;
            c.Send(f);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if (type == Of<MSGC2S_MSERVERARENA_WORLDTOP100_LIST>().Type)
                SendRanking(c, MySerializer.Deserialize<MSGC2S_MSERVERARENA_WORLDTOP100_LIST>(body).seasonid);
            else if (type == Of<MSGC2S_MSERVERARENA_MATCH>().Type)
                AskMatch(c);
            else if (type == Of<MSGC2S_MSERVERARENA_CANCELMATCH>().Type)
                Cancel(c);
            else if (type == Of<MSGC2S_MSERVERARENA_LEAVE>().Type)
                PvpMap.Leave(c);
            else if (type == Of<MSGC2S_MSERVERARENA_BUYCOUNT>().Type)
                Buy(c);
            else if (type == Of<MSGC2S_MSERVERARENA_DAYTARGET_REWARD>().Type)
                TakeGoal(c, MySerializer.Deserialize<MSGC2S_MSERVERARENA_DAYTARGET_REWARD>(body).targetid);
            else
                TakeReward(c, MySerializer.Deserialize<MSGC2S_MSERVERARENA_GETHONORREWARD>(body).honortargetid);
        }

        private static Client Foe(PvpMatch m, Client c)
        {
            return m.Players.First(o => o != c);
        }

        /// <summary>MATCH: the role waits for a foe (BEGINMATCH); with a second role waiting, each gets the other (MATCHRESULT), the wait ends (ENDMATCH) and both go onto the battlefield's map for FightSeconds.</summary>
        private static void AskMatch(Client c)
        {
            if (PvpMatch.Of(matches, c) != null)
                return;
            if (Left(c) <= 0)
            {
                Log.Info(c.Name, "cross-server battlefield: " + c.Role.Name + " has no match left today");
                return;
            }
            Taken(c);
            PvpMatch m = PvpMatch.Join(matches, KfMap, new List<Client> { c });
            c.Send(new MSGS2C_MSERVERARENA_BEGINMATCH());
            Log.Info(c.Name, "cross-server battlefield: " + c.Role.Name + " waits for a match");
            if (m.Count(1) == 0 || m.Count(2) == 0)
                return;
            m.Begun = true;
            foreach (Client p in m.Players)
            {
                RoleRecord foe = Foe(m, p).Role;
                MSGS2C_MSERVERARENA_MATCHRESULT r = new MSGS2C_MSERVERARENA_MATCHRESULT();
                r.rolename = foe.Name;
                r.occ = foe.Occupation;
                r.level = foe.Level;
                r.score = foe.KfScore;
                p.Send(r);
                p.Send(new MSGS2C_MSERVERARENA_ENDMATCH());
                p.Role.KfToday++;
                PvpMap.Enter(p, KfMap);
            }
            Log.Info(c.Name, "cross-server battlefield: " + string.Join(" against ", m.Players.Select(p => p.Role.Name)));
            m.EndAfter(matches, FightSeconds, Result);
        }

        /// <summary>CANCELMATCH: the waiting role off the queue (not once matched), ENDMATCH.</summary>
        private static void Cancel(Client c)
        {
            PvpMatch m = PvpMatch.Of(matches, c);
            if (m == null || m.Begun)
                return;
            lock (matches)
                matches.Remove(m);
            c.Send(new MSGS2C_MSERVERARENA_ENDMATCH());
            Log.Info(c.Name, "cross-server battlefield: " + c.Role.Name + " stops waiting");
        }

        /// <summary>The round's end: the higher power wins (equal: a draw); the score, honour and matches kept; TOTALRESULT, then the new state.</summary>
        private static void Result(PvpMatch m)
        {
            int winner = m.Winner;
            foreach (Client p in m.Players)
            {
                RoleRecord r = p.Role;
                MSGS2C_MSERVERARENA_TOTALRESULT t = new MSGS2C_MSERVERARENA_TOTALRESULT();
                t.result = winner == 0 ? 3 : m.Sides[p] == winner ? 1 : 2;
                t.score = t.result == 1 ? WinScore : t.result == 2 ? -Math.Min(LossScore, r.KfScore) : 0;
                t.honor = t.result == 1 ? WinHonour : 0;
                r.KfScore += t.score;
                r.KfHonour += t.honor;
                r.KfMatches++;
                r.KfWins += t.result == 1 ? 1 : 0;
                r.KfDayWins += t.result == 1 ? 1 : 0;
                r.KfStreak = t.result == 1 ? r.KfStreak + 1 : 0;
                t.conwincount = r.KfStreak;
                t.remaintime = LeaveSeconds;
                p.Save();
                p.Send(t);
                SendState(p);
                SendGoals(p);
                Log.Info(p.Name, "cross-server battlefield: " + r.Name + (t.result == 1 ? " wins" : t.result == 2 ? " loses" : " draws") + " (power " + r.Power + " against " + Foe(m, p).Role.Power + "): score " + r.KfScore + ", honour " + r.KfHonour);
            }
        }

        private static int SeasonId(Client c)
        {
            DateTime now = Clock.UtcNow;
            XElement season = c.Tables.Row("multiserverarena", "SeasonList", "SeasonTime", now.Year * 100 + now.Month);
            return season == null ? 0 : Tables.Int(season, "SeasonID");
        }

        /// <summary>The honour rewards taken this season (none once the season has changed).</summary>
        private static List<int> Taken(Client c)
        {
            int season = SeasonId(c);
            if (c.Role.KfSeason != season)
            {
                c.Role.KfSeason = season;
                c.Role.KfHonours.Clear();
                c.Role.KfScore = c.Role.KfMatches = c.Role.KfWins = c.Role.KfStreak = 0;
            }
            return c.Role.KfHonours;
        }

        /// <summary>
        /// GETHONORREWARD: a target of this season the role's honour has reached and it has not taken:
        /// its goods into the bag (each a goods table row by Index), the target kept as taken; 20/123
        /// type 14 with the target. Goods that find no room in the bag: tip 950120, nothing taken.
        /// </summary>
        private static void TakeReward(Client c, int id)
        {
            XElement season = c.Tables.Row("multiserverarena", "SeasonList", "SeasonID", SeasonId(c));
            XElement target = Tables.Child(season?.Element("HonorReward"), "HonorTarget", "ID", id);
            List<int> taken = Taken(c);
            if (target == null || c.Role.KfHonour < Tables.Int(target, "Honor") || taken.Contains(id))
            {
                Log.Info(c.Name, "honour reward " + id + " refused: not reached or taken");
                return;
            }
            List<XElement> goods = target.Elements("Goods").ToList();
            if (c.Role.Items.Count + goods.Count > c.Role.BagSize)
            {
                Notice.Tip(c, NoRoom, TIPS_TYPE._System);
                return;
            }
            foreach (XElement g in goods)
            {
                XElement row = c.Tables.Row("goods", "GoodAttr", "Index", Tables.Int(g, "Index"));
                Rewards.ToBag(c, new ItemRecord { Name = (string)row.Attribute("OrigName"), Amount = Tables.Int(g, "Count") });
            }
            taken.Add(id);
            c.Save();
            MSGS2C_MSERVERARENA_GETHONORREWARD m = new MSGS2C_MSERVERARENA_GETHONORREWARD();
            m.honortargetid = id;
            c.Send(m);
            Log.Info(c.Name, "honour reward " + id + " of season " + c.Role.KfSeason + ": " + goods.Count + " goods to the bag of '" + c.Role.Name + "'");
        }

        /// <summary>WORLDTOP100_LIST: the roles with a match in the season asked for, by score (then id), the first 100, and the role's own place.</summary>
        private static void SendRanking(Client c, int season)
        {
            Taken(c);
            List<RoleRecord> ranked = c.Store.AllRoles().Where(o => o.KfSeason == season && o.KfMatches > 0).OrderByDescending(o => o.KfScore).ThenBy(o => o.CharId).ToList();
            MSGS2C_MSERVERARENA_WORLDTOP100_LIST m = new MSGS2C_MSERVERARENA_WORLDTOP100_LIST();
            m.seasonid = season;
            m.data = ranked.Take(100).Select((o, i) => new KFZCWORLDTOP100 { rank = i + 1, servername = string.Empty, rolename = o.Name, occ = o.Occupation, score = o.KfScore, fightpower = o.Power }).ToArray();
            m.num = m.data.Length;
            m.selfrank = ranked.FindIndex(o => o.CharId == c.Role.CharId) + 1;
            if (m.selfrank > 0)
            {
                m.paramcount = c.Role.KfMatches;
                m.wincount = c.Role.KfWins;
                m.score = c.Role.KfScore;
            }
            c.Send(m);
            Log.Info(c.Name, "cross-server ranking of season " + season + ": " + m.num + " roles, " + c.Role.Name + " at " + m.selfrank);
        }
    }
}
