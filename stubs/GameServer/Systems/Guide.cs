// Stand-in for the game's server: the tutorial's guide ranges asked for on entering a map (jobs.md 18, tutorial).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// Tutorial. The guide list (MSGC2S_GUIDELIST, 21/1 type 35, on each map) is answered with
    /// MSGS2C_GUIDELISTANSWER (20/1 type 189, NetManager.OnGuideRangeList → DataManager.SetGuideRangeData):
    /// the map spots where a guide starts, each tied to a quest of the role (group, quest, condition).
    /// The store keeps no quests of a role, so the list is empty.
    /// </summary>
    public class Guide : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_GUIDELIST>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGS2C_GUIDELISTANSWER r = new MSGS2C_GUIDELISTANSWER();
            r.data = new GuideRangeInfo[0];
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "guide list: " + r.num + " ranges");
        }
    }
}
