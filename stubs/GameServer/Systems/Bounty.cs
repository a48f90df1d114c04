// Stand-in for the game's server: the bounty board: the running bounty's detail, its star refreshes, finishing it for gems and claiming it.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The bounty board (UIXuanShang), from the quest table: a bounty is a quest of type 3 (taken at
    /// its NPC like the others, Quests) whose Bounty row gives the board's data. Taking it sets its
    /// stars to 1 and its free refreshes (RoleRecord.BountyStars, BountyFreeRefresh). The window asks
    /// for the running bounty (MSGC2S_QUERYREWARDQUESTDETAIL, 21/70 type 1) → 20/70 type 2
    /// MSGS2C_QUERYREWARDQUESTDETAIL {group, quest, stars, target name, text, the stars' and the full
    /// stars' experience, gold, prices, free refreshes}. A star refresh (21/70 type 2 {0: one star,
    /// free while free refreshes are left, else for RefreshCost; 1: full stars for FullStarCost})
    /// below five stars raises the stars (one a refresh: the real server's roll is not in the client,
    /// the plainest rule) → 20/70 type 3 MSGS2C_REFRESHSTARREWARDQUEST. Finishing now (21/70 type 3)
    /// for FinishCost meets its goals (Quests.Complete: 20/23 type 9 and 7, and 20/70 type 4 → the
    /// claim button). Claiming (21/70 type 4) a bounty whose goals are met hands it in (20/23 type
    /// 10) and pays its stars' experience and its gold; the bounties claimed are the script value
    /// RewardQ_Day (the board's n/20). The board's auto-star tick (21/70 type 6 {0/1}) is kept on the role
    /// (BountyAutoStar) and sent on entering and when changed: 20/70 type 6 MSGS2C_AUTO_UPDATE_STAR → the tick.
    /// </summary>
    public class Bounty : GameSystem
    {
        private const int FullStars = 5;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_QUERYREWARDQUESTDETAIL>();
                yield return Of<MSGC2S_REFRESHSTARREWARDQUEST>();
                yield return Of<MSGC2S_QSHELLOUTREWARDQUEST>();
                yield return Of<MSGC2S_ACHIEVEREWARDQUEST>();
                yield return Of<MSGC2S_AUTO_UPDATE_STAR>();
            }
        }

        public override void Entered(Client c)
        {
            Carriage.ScriptVar(c, UIXuanShang.DAY_Key_Finish, Today(c.Role).BountyDone);
            c.Send(new MSGS2C_AUTO_UPDATE_STAR { nState = c.Role.BountyAutoStar });
        }

        /// <summary>A bounty taken: one star and the board's free refreshes.</summary>
        public static void Taken(Client c, XElement quest)
        {
            c.Role.BountyStars = 1;
            c.Role.BountyFreeRefresh = Tables.Int(quest.Element("Bounty"), "FreeRefresh");
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord role = Today(c.Role);
            QuestRecord run = Quests.RunningOf(c, EQuestType.QUESTTYPE_BOUNTY);
            XElement board = run == null ? null : Quests.Row(c, run).Element("Bounty");
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_QUERYREWARDQUESTDETAIL>())
            {
                MSGS2C_QUERYREWARDQUESTDETAIL r = new MSGS2C_QUERYREWARDQUESTDETAIL();
                if (board != null)
                {
                    r.nGroupID = run.Group;
                    r.nQuestID = run.Id;
                    r.nStarLv = role.BountyStars;
                    r.nMonsterID = Tables.Int(board, "Monster");
                    r.nIconID = Tables.Int(board, "Icon");
                    r.nDescID = Tables.Int(board, "Desc");
                    r.nRewardExp = Exp(board, role.BountyStars);
                    r.nFullRewardExp = Exp(board, FullStars);
                    r.nRewardGold = (ulong)Tables.Int(board, "Gold");
                    r.nQfinshType = Tables.Int(board, "FinishType");
                    r.nQfinshCost = Tables.Int(board, "FinishCost");
                    r.nQFullStarType = Tables.Int(board, "FullStarType");
                    r.nQFullStarCost = Tables.Int(board, "FullStarCost");
                    r.nFreeFresh = role.BountyFreeRefresh;
                    r.nPayFreshType = Tables.Int(board, "RefreshType");
                    r.nPayFreshCost = Tables.Int(board, "RefreshCost");
                }
                r.data = new byte[0];
                c.Send(r);
                Log.Info(c.Name, run == null ? "bounty board: no bounty running" : "bounty board: quest " + run.Group + "/" + run.Id + ", " + role.BountyStars + " star(s), " + role.BountyFreeRefresh + " free refresh(es)");
            }
            else if (m == Of<MSGC2S_REFRESHSTARREWARDQUEST>())
            {
                bool full = MySerializer.Deserialize<MSGC2S_REFRESHSTARREWARDQUEST>(body).nType == 1;
                bool free = !full && role.BountyFreeRefresh > 0;
                if (board == null || role.BountyStars >= FullStars
                    || !free && !Wallet.Pay(c, (EMoneyList)Tables.Int(board, full ? "FullStarType" : "RefreshType"), (uint)Tables.Int(board, full ? "FullStarCost" : "RefreshCost")))
                {
                    Log.Info(c.Name, "bounty star refresh refused (" + role.BountyStars + " star(s))");
                    return;
                }
                if (free)
                    role.BountyFreeRefresh--;
                role.BountyStars = full ? FullStars : role.BountyStars + 1;
                c.Save();
                MSGS2C_REFRESHSTARREWARDQUEST r = new MSGS2C_REFRESHSTARREWARDQUEST();
                r.nStarLv = role.BountyStars;
                r.nRewardExp = Exp(board, role.BountyStars);
                r.nFreeFresh = role.BountyFreeRefresh;
                r.nPayFreshType = Tables.Int(board, "RefreshType");
                r.nPayFreshCost = Tables.Int(board, "RefreshCost");
                c.Send(r);
                Log.Info(c.Name, "bounty stars: " + role.BountyStars + (free ? " (free, " + role.BountyFreeRefresh + " left)" : ""));
            }
            else if (m == Of<MSGC2S_AUTO_UPDATE_STAR>())
            {
                role.BountyAutoStar = MySerializer.Deserialize<MSGC2S_AUTO_UPDATE_STAR>(body).nState == 0 ? 0 : 1;
                c.Save();
                c.Send(new MSGS2C_AUTO_UPDATE_STAR { nState = role.BountyAutoStar });
                Log.Info(c.Name, "bounty auto-star " + (role.BountyAutoStar == 1 ? "on" : "off"));
            }
            else if (m == Of<MSGC2S_QSHELLOUTREWARDQUEST>())
            {
                if (board == null || Quests.Met(c, run) || !Wallet.Pay(c, (EMoneyList)Tables.Int(board, "FinishType"), (uint)Tables.Int(board, "FinishCost")))
                {
                    Log.Info(c.Name, "bounty finish-now refused");
                    return;
                }
                Quests.Complete(c, run);
                Log.Info(c.Name, "bounty finished for " + Tables.Int(board, "FinishCost"));
            }
            else
            {
                if (board == null || !Quests.Met(c, run))
                {
                    Log.Info(c.Name, "bounty claim refused: " + (board == null ? "no bounty running" : "its goals are not met"));
                    return;
                }
                ulong exp = Exp(board, role.BountyStars);
                Quests.Finish(c, run);
                string paid = Quests.AddExp(c, exp);
                Wallet.Gain(c, EMoneyList.EML_GOLD, (uint)Tables.Int(board, "Gold"));
                role.BountyDone++;
                role.BountyStars = 0;
                Carriage.ScriptVar(c, UIXuanShang.DAY_Key_Finish, role.BountyDone);
                c.Save();
                Log.Info(c.Name, "'" + role.Name + "' claims bounty " + run.Group + "/" + run.Id + ": " + paid + ", " + Tables.Int(board, "Gold") + " gold; " + role.BountyDone + " claimed");
            }
        }

        /// <summary>The role, its bounties claimed started afresh on a new day.</summary>
        private static RoleRecord Today(RoleRecord r)
        {
            int day = Clock.Day;
            if (r.BountyDay != day)
            {
                r.BountyDay = day;
                r.BountyDone = 0;
            }
            return r;
        }

        /// <summary>The Star row's experience for that many stars.</summary>
        private static ulong Exp(XElement board, int stars)
        {
            return (ulong)board.Elements("Star").Where(s => Tables.Int(s, "Level") == stars).Select(s => Tables.Int(s, "Exp")).FirstOrDefault();
        }
    }
}
