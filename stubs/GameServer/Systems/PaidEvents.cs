// Stand-in for the game's server: the recharge and spending milestone events asked for on entering the world (jobs.md 56).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// Paid events. On entering the world the client asks for the recharge milestones
    /// (MSGC2S_PRE_QUESTCUMURECHARGEINFO, 21/84 type 14) and the spending milestones
    /// (MSGC2S_PRE_QUESTCUMUCOSTINFO, 21/84 type 15), each for nType 1 (daily) and 0 (total). They are
    /// answered with MSGS2C_PRE_CUMURECHARGE (20/84 type 11, NetManager.OnReciveRechargeAI) and
    /// MSGS2C_PRE_CUMUCOST (20/84 type 18, NetManager.OnRecCostMsg) for the same nType
    /// (UIRecActives.UIDayCumu/UITotalCumu, UIDayCost/UITotalCost). The milestones are the server's
    /// event setup, of which the client ships no table, and the stand-in runs no event: no tiers, no
    /// event time. The role has recharged and spent nothing (payment pays nothing; the store keeps no
    /// spending), so both totals are 0.
    /// </summary>
    public class PaidEvents : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_PRE_QUESTCUMURECHARGEINFO>();
                yield return Of<MSGC2S_PRE_QUESTCUMUCOSTINFO>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, (int)type) == Of<MSGC2S_PRE_QUESTCUMUCOSTINFO>())
            {
                MSGS2C_PRE_CUMUCOST cost = new MSGS2C_PRE_CUMUCOST();
                cost.nType = MySerializer.Deserialize<MSGC2S_PRE_QUESTCUMUCOSTINFO>(body).nType;
                cost.Info = new AccumulateInfo[0];
                cost.num = cost.Info.Length;
                c.Send(cost);
                Log.Info(c.Name, "spending milestones (type " + cost.nType + "): " + cost.num + " tiers, spent " + cost.nTotalCostGem);
                return;
            }
            MSGS2C_PRE_CUMURECHARGE recharge = new MSGS2C_PRE_CUMURECHARGE();
            recharge.nType = MySerializer.Deserialize<MSGC2S_PRE_QUESTCUMURECHARGEINFO>(body).nType;
            recharge.Info = new AccumulateInfo[0];
            recharge.num = recharge.Info.Length;
            c.Send(recharge);
            Log.Info(c.Name, "recharge milestones (type " + recharge.nType + "): " + recharge.num + " tiers, recharged " + recharge.nTotalRecharge);
        }
    }
}
