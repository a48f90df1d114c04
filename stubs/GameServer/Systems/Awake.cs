// Stand-in for the game's server: the job awakening (job 22: UIAwakeSystem), finishing a stage with gems.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Finishing the next awakening stage at once (MSGC2S_MISC_OCCSTAGE_UP, UIAwakeSystem's "flash"): when
    /// occstageup has that OccStage and the role's level reaches its LevelLimit, the root's UpCostVal of its
    /// UpCostType money is taken and the role's OccStage goes up (kept in its base property), answered with the
    /// role and the new stage.
    /// </summary>
    public class AwakeSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_MISC_OCCSTAGE_UP>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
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
