// Stand-in for the game's server: the job awakening (UIAwakeSystem), taking a stage's quest and finishing a stage with gems.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Finishing the next awakening stage at once (MSGC2S_MISC_OCCSTAGE_UP, UIAwakeSystem's "flash"): when
    /// occstageup has that OccStage and the role's level reaches its LevelLimit, the root's UpCostVal of its
    /// UpCostType money is taken and the role's OccStage goes up (kept in its base property), answered with the
    /// role and the new stage. Taking the stage's quest (MSGC2S_MISC_OCCSTAGE_STEP, the window's Btn_GetQuest) takes
    /// the first job quest (QUESTTYPE_JOB) of the quest table the role may take and counts the stage's step
    /// (OccStageStep, the script variable the window and the tracker read, sent on entering). The fourth stage
    /// (MSGC2S_MISC_OCCSTAGE_CONSTELLATION, from FourStage's LevelLimit after stage 3) lights the next of its
    /// Constellation stars for their star stones, else their experience (as UIAwakeSystem.SendDL allows either):
    /// the script variable OccStageConstellation and 20/77 type 140 (the window's refresh); all of them lit at
    /// TargetLv is stage 4. The fifth (MSGC2S_MISC_FIVEOCCSTAGE_ACTIVE, from FiveStage's LevelLimit after stage 4)
    /// lights the next SmallStage star for its goods: 20/77 type 120 {stars lit, the next}; its BigStage boss
    /// quests are not in the client's tables, so the next star is always ready.
    /// </summary>
    public class AwakeSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_OCCSTAGE_UP>();
                yield return Of<MSGC2S_MISC_OCCSTAGE_STEP>();
                yield return Of<MSGC2S_MISC_OCCSTAGE_CONSTELLATION>();
                yield return Of<MSGC2S_MISC_FIVEOCCSTAGE_ACTIVE>();
            }
        }

        public override void Entered(Client c)
        {
            Rewards.ScriptVar(c, "OccStageStep", c.Role.OccStageStep);
            Rewards.ScriptVar(c, "OccStageConstellation", c.Role.OccConstellation);
            c.Send(new MSGS2C_MISC_FIVEOCCSTAGE_INFO { nOpened = c.Role.OccFiveStars, nReadyOpen = c.Role.OccFiveStars + 1 });
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
            if (type == Of<MSGC2S_MISC_OCCSTAGE_STEP>().Type)
            {
                XElement quest = Quests.RunningOf(c, EQuestType.QUESTTYPE_JOB) == null ? Quests.Offer(c, EQuestType.QUESTTYPE_JOB) : null;
                if (quest == null)
                {
                    Log.Info(c.Name, "awakening step: a job quest runs or none can be taken");
                    return;
                }
                Quests.Take(c, quest);
                r.OccStageStep++;
                c.Save();
                Rewards.ScriptVar(c, "OccStageStep", r.OccStageStep);
                return;
            }
            if (type == Of<MSGC2S_MISC_OCCSTAGE_CONSTELLATION>().Type)
            {
                Constellation(c);
                return;
            }
            if (type == Of<MSGC2S_MISC_FIVEOCCSTAGE_ACTIVE>().Type)
            {
                FiveStar(c);
                return;
            }
            XElement table = c.Tables.Get("occstageup");
            XElement next = c.Tables.Rows("occstageup", "OccStage").FirstOrDefault(e => Tables.Int(e, "Stage") == r.OccStage + 1);
            if (next == null || r.Level < Tables.Int(next, "LevelLimit"))
            {
                Log.Info(c.Name, "awakening stage " + (r.OccStage + 1) + ": " + (next == null ? "none" : "level " + r.Level + " < " + Tables.Int(next, "LevelLimit")));
                return;
            }
            if (!Wallet.Pay(c, (EMoneyList)Tables.Int(table, "UpCostType"), (uint)Tables.Int(table, "UpCostVal")))
                return;
            StageUp(c);
        }

        /// <summary>The role's OccStage + 1, kept, answered 20/77 type 90 {stage, role}.</summary>
        private static void StageUp(Client c)
        {
            c.Role.OccStage++;
            c.Save();
            Log.Info(c.Name, "awakening stage " + c.Role.OccStage);
            c.Send(new MSGS2C_MISC_OCCSTAGEUP { nOccStage = c.Role.OccStage, nPlayerID = c.Role.CharId });
        }

        private static void Constellation(Client c)
        {
            RoleRecord r = c.Role;
            XElement four = c.Tables.Get("occstageup")?.Element("FourStage");
            XElement star = Tables.Child(four, "Constellation", "ID", r.OccConstellation + 1);
            string stone = star == null ? null : (string)Bag.RowByIndex(c, Tables.Int(star, "UpCostGoodsIndex"))?.Attribute("OrigName");
            ulong exp = star == null ? 0 : (ulong)Tables.Int(star, "UpCostExp");
            ulong start = (ulong)Tables.Int(c.Tables.Row("playerexp", "Exp", "Level", r.Level) ?? new XElement("none"), "Experience");
            bool stones = star != null && Bag.Count(c, stone) >= Tables.Int(star, "UpCostGoodsCount");
            // The experience of the level (Player.GetCurExp: past the level's start) pays when the stones don't.
            if (star == null || r.OccStage != 3 || r.Level < Tables.Int(four, "LevelLimit") || !stones && r.Exp < start + exp)
            {
                Log.Info(c.Name, "constellation star " + (r.OccConstellation + 1) + ": not open or too few star stones and experience");
                return;
            }
            if (stones)
                Bag.TakeByName(c, stone, Tables.Int(star, "UpCostGoodsCount"));
            else
            {
                r.Exp -= exp;
                c.Send(new MSGS2C_ADDPLAYEREXP { unExp = r.Exp });
            }
            r.OccConstellation++;
            c.Save();
            Rewards.ScriptVar(c, "OccStageConstellation", r.OccConstellation);
            Log.Info(c.Name, "constellation star " + r.OccConstellation + " lit for " + (stones ? Tables.Int(star, "UpCostGoodsCount") + " " + stone : exp + " experience"));
            if (four.Elements("Constellation").Any(e => Tables.Int(e, "ID") > r.OccConstellation) || r.Level < Tables.Int(four, "TargetLv"))
            {
                c.Send(new MSGS2C_MISC((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_AUTO_UPDATE_FORMATION));
                return;
            }
            // The stage-up (to 4) closes the window, so it is not told to redraw.
            StageUp(c);
        }

        private static void FiveStar(Client c)
        {
            RoleRecord r = c.Role;
            XElement five = c.Tables.Get("occstageup")?.Element("FiveStage");
            XElement star = Tables.Child(five, "SmallStage", "ID", r.OccFiveStars + 1);
            string goods = star == null ? null : (string)Bag.RowByIndex(c, Tables.Int(star, "goodsID"))?.Attribute("OrigName");
            if (star == null || r.OccStage < 4 || r.Level < Tables.Int(five, "LevelLimit") || !Bag.TakeByName(c, goods, Tables.Int(star, "goodsNum")))
            {
                Log.Info(c.Name, "fifth awakening star " + (r.OccFiveStars + 1) + ": not open or too few goods");
                return;
            }
            r.OccFiveStars++;
            c.Save();
            c.Send(new MSGS2C_MISC_FIVEOCCSTAGE_INFO { bIsLogin = 1, nOpened = r.OccFiveStars, nReadyOpen = r.OccFiveStars + 1 });
            Log.Info(c.Name, "fifth awakening star " + r.OccFiveStars + " lit for " + Tables.Int(star, "goodsNum") + " " + goods);
        }
    }
}
