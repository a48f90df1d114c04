// Stand-in for the game's server: the paid events (jobs.md 56): the recharge and spending milestones asked for on entering the world, and the paid level fund of the recharge-activity window.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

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
    /// The paid level fund (UIRechargeActivity's level fund page, the client's MiscConfig LevelFund):
    /// its state goes on entering (MSGS2C_MC_LEVELFUND_RWDLIST, 20/103 type 7: 0 once bought, then the
    /// levels claimed; RoleRecord.PaidFund); buying it (21/103 type 5) takes its costgem gems
    /// (answer type 5); a claim of a level the role has reached (21/103 type 6 {level}) gives the
    /// level's Reward goods and is kept (answer type 6 {level}).
    /// </summary>
    public class PaidEvents : GameSystem
    {
        private const int Bought = 0;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_PRE_QUESTCUMURECHARGEINFO>();
                yield return Of<MSGC2S_PRE_QUESTCUMUCOSTINFO>();
                yield return Of<MSGC2S_MC_LEVELFUND_PURCHASE>();
                yield return Of<MSGC2S_MC_LEVELFUND_REWARD>();
            }
        }

        public override void Entered(Client c)
        {
            MSGS2C_MC_LEVELFUND_RWDLIST fund = new MSGS2C_MC_LEVELFUND_RWDLIST();
            fund.data = c.Role.PaidFund.ToArray();
            fund.num = fund.data.Length;
            c.Send(fund);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            XElement table = c.Tables.Get("MiscConfig")?.Element("LevelFund");
            List<int> fund = c.Role.PaidFund;
            if (m == Of<MSGC2S_MC_LEVELFUND_PURCHASE>())
            {
                if (table == null || fund.Contains(Bought) || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(table, "costgem")))
                {
                    Log.Info(c.Name, "paid level fund: bought already, none or too few gems");
                    return;
                }
                fund.Add(Bought);
                c.Save();
                c.Send(new MSGS2C_MC_LEVELFUND_PURCHASE());
                Log.Info(c.Name, "paid level fund bought for " + Tables.Int(table, "costgem") + " gems");
                return;
            }
            if (m == Of<MSGC2S_MC_LEVELFUND_REWARD>())
            {
                int level = MySerializer.Deserialize<MSGC2S_MC_LEVELFUND_REWARD>(body).nLevel;
                XElement row = Tables.Child(table, "Level", "id", level);
                if (row == null || !fund.Contains(Bought) || fund.Contains(level) || c.Role.Level < level || Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0)
                {
                    Log.Info(c.Name, "paid level fund level " + level + ": not bought, not reached, claimed or a full bag");
                    return;
                }
                foreach (XElement reward in row.Elements("Reward"))
                {
                    XElement goods = Bag.RowByIndex(c, Tables.Int(reward, "index"));
                    if (goods != null)
                        Bag.Give(c, (string)goods.Attribute("OrigName"), Tables.Int(reward, "count"));
                }
                fund.Add(level);
                c.Save();
                MSGS2C_MC_LEVELFUND_REWARD got = new MSGS2C_MC_LEVELFUND_REWARD();
                got.nLevel = level;
                c.Send(got);
                Log.Info(c.Name, "paid level fund level " + level + " claimed: " + string.Join(", ", row.Elements("Reward").Select(r => Tables.Int(r, "count") + " x goods " + Tables.Int(r, "index"))));
                return;
            }
            if (m == Of<MSGC2S_PRE_QUESTCUMUCOSTINFO>())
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
