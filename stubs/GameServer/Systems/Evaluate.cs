// Stand-in for the game's server: the rating and like prompts' answer (UIFiveStar, UIFBDianZan).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// The prompts that ask a player to rate the game (UIFiveStar, type 1) or to like its page (UIFBDianZan, type 2)
    /// send MSGC2S_MISC_EVALUATE (21/77 type 137) from their one button. The type is kept on the role and its script
    /// value set to 1, on the answer and on entering: the value DataManager.CheckAllSystemTip reads to open the
    /// prompt no more.
    /// </summary>
    public class Evaluate : GameSystem
    {
        /// <summary>The script value of each evaluation type, as DataManager.CheckAllSystemTip reads them.</summary>
        private static readonly Dictionary<int, string> Vars = new Dictionary<int, string> { { 1, "AppstoreEvaluateReward" }, { 2, "FBThumbsUpReward" } };

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_MISC_EVALUATE>(); }
        }

        public override void Entered(Client c)
        {
            foreach (int type in c.Role.Evaluations)
            {
                Rewards.ScriptVar(c, Vars[type], 1);
                Log.Info(c.Name, "evaluation type " + type + " sent before: " + Vars[type] + " 1");
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            int evaluation = MySerializer.Deserialize<MSGC2S_MISC_EVALUATE>(body).type;
            if (!Vars.ContainsKey(evaluation))
            {
                Log.Info(c.Name, "evaluation of unknown type " + evaluation + ": no answer");
                return;
            }
            if (!c.Role.Evaluations.Contains(evaluation))
                c.Role.Evaluations.Add(evaluation);
            c.Save();
            Rewards.ScriptVar(c, Vars[evaluation], 1);
            Log.Info(c.Name, "evaluation type " + evaluation + " kept: " + Vars[evaluation] + " 1");
        }
    }
}
