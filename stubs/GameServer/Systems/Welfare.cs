// Stand-in for the game's server: the welfare hub's month sign-in and level rewards asked for on entering a map (jobs.md 58).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// Welfare hub. The month sign-in (MSGC2S_MONTHSIGH_GETINFO, 21/49 type 3) is answered with
    /// MSGS2C_MONTHSIGN_GETINFO (20/49 type 3, NetManager.OnMonthSignMsg → UIDayWelfare.msg); the level
    /// rewards (MSGC2S_MC_LEVEL_QUERY, 21/103 type 1) with MSGS2C_MC_LEVEL_QUERY (20/103 type 1,
    /// NetManager.OnReciveLevelWelfare → UILevelWelfare.LevelWelfareMsg). Both are asked for on each
    /// map until the client holds an answer. Their rewards are the server's own setup, of which the
    /// client ships no table, and the stand-in has none: the sign-in month has no days (so nothing to
    /// sign and no red tip) and there are no level rewards.
    /// </summary>
    public class Welfare : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MONTHSIGH_GETINFO>();
                yield return Of<MSGC2S_MC_LEVEL_QUERY>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, (int)type) == Of<MSGC2S_MC_LEVEL_QUERY>())
            {
                MSGS2C_MC_LEVEL_QUERY levels = new MSGS2C_MC_LEVEL_QUERY();
                levels.data = new LevelWelfareReward[0];
                levels.num = levels.data.Length;
                c.Send(levels);
                Log.Info(c.Name, "level rewards: " + levels.num);
                return;
            }
            MSGS2C_MONTHSIGN_GETINFO sign = new MSGS2C_MONTHSIGN_GETINFO();
            sign.data = new ExtraReward[0];
            sign.num = sign.data.Length;
            c.Send(sign);
            Log.Info(c.Name, "month sign-in: " + sign.ucMaxSignCount + " days, " + sign.ucSignCount + " signed, " + sign.num + " extra rewards");
        }
    }
}
