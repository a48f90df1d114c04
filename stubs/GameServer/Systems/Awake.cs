// Stand-in for the game's server: the job awakening (job 22: UIAwakeSystem), taking a stage's quest and finishing a stage with gems.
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
    /// (OccStageStep, the script variable the window and the tracker read, sent on entering).
    /// </summary>
    public class AwakeSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_OCCSTAGE_UP>();
                yield return Of<MSGC2S_MISC_OCCSTAGE_STEP>();
            }
        }

        public override void Entered(Client c)
        {
            Rewards.ScriptVar(c, "OccStageStep", c.Role.OccStageStep);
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
            XElement table = c.Tables.Get("occstageup");
            XElement next = c.Tables.Rows("occstageup", "OccStage").FirstOrDefault(e => Tables.Int(e, "Stage") == r.OccStage + 1);
            if (next == null || r.Level < Tables.Int(next, "LevelLimit"))
            {
                Log.Info(c.Name, "awakening stage " + (r.OccStage + 1) + ": " + (next == null ? "none" : "level " + r.Level + " < " + Tables.Int(next, "LevelLimit")));
                return;
            }
            if (!Wallet.Pay(c, (EMoneyList)Tables.Int(table, "UpCostType"), (uint)Tables.Int(table, "UpCostVal")))
                return;
            r.OccStage++;
            c.Save();
            Log.Info(c.Name, "awakening stage " + r.OccStage);
            c.Send(new MSGS2C_MISC_OCCSTAGEUP { nOccStage = r.OccStage, nPlayerID = r.CharId });
        }
    }
}
