// Stand-in for the game's server: the paid events (jobs.md 56): the recharge and spending milestones asked for on entering the world, the paid level fund of the recharge-activity window and the flash sale (Setup/paidevents.xml).
using System;
using System.Collections.Generic;
using System.IO;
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
    /// The flash sale (UISeckilling, top-right Btn_Seckilling) is the server's setup (Setup/paidevents.xml
    /// Seckill) and runs the server's day (UTC): its list goes on entering (MSGS2C_MC_SECKILL_LIST, 20/103
    /// type 35), each row with what the role may still buy (PlayerCount less RoleRecord.Seckill) and what
    /// the server still has (ServerCount less all roles' purchases). A purchase (21/103 type 20 {id, count})
    /// within both is paid and given through Shop.Buy, kept on the role, and answered with type 37 {id,
    /// the role's remaining} and type 36 {id, the server's remaining} to every role online.
    /// </summary>
    public class PaidEvents : GameSystem
    {
        private const int Bought = 0;
        private static readonly XElement sale = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Setup", "paidevents.xml")).Root.Element("Seckill");

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_PRE_QUESTCUMURECHARGEINFO>();
                yield return Of<MSGC2S_PRE_QUESTCUMUCOSTINFO>();
                yield return Of<MSGC2S_MC_LEVELFUND_PURCHASE>();
                yield return Of<MSGC2S_MC_LEVELFUND_REWARD>();
                yield return Of<MSGC2S_MC_SECKILL_BUY>();
            }
        }

        public override void Entered(Client c)
        {
            MSGS2C_MC_LEVELFUND_RWDLIST fund = new MSGS2C_MC_LEVELFUND_RWDLIST();
            fund.data = c.Role.PaidFund.ToArray();
            fund.num = fund.data.Length;
            c.Send(fund);
            MSGS2C_MC_SECKILL_LIST list = new MSGS2C_MC_SECKILL_LIST();
            long day = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 * 86400;
            list.nStartTime = (uint)day;
            list.nEndTime = list.nRefreshTime = (uint)(day + 86400);
            list.data = sale.Elements("Goods").Select(g => SaleGoods(c, g)).ToArray();
            list.num = list.data.Length;
            c.Send(list);
        }

        /// <summary>A flash-sale row as the role sees it: what it may still buy and what the server still has.</summary>
        private static SeckillMallGoods SaleGoods(Client c, XElement g)
        {
            int id = Tables.Int(g, "Id");
            SeckillMallGoods goods = new SeckillMallGoods();
            goods.nSysID = id;
            goods.nGoodsIndex = (uint)Tables.Int(g, "Goods");
            goods.nGoodsCount = (uint)Tables.Int(g, "Count");
            goods.nPlayerRemainCount = Tables.Int(g, "PlayerCount") - c.Role.Seckill.GetValueOrDefault(id);
            goods.nServerRemainCount = Tables.Int(g, "ServerCount") - c.Store.AllRoles().Sum(r => r.Seckill.GetValueOrDefault(id));
            goods.nLevelLimit = Tables.Int(g, "Level");
            goods.nVipLimit = Tables.Int(g, "Vip");
            goods.nPriceType = Tables.Int(g, "PriceType");
            goods.nOrigPrice = Tables.Int(g, "Price");
            goods.nNowPrice = Tables.Int(g, "NowPrice");
            return goods;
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
            if (m == Of<MSGC2S_MC_SECKILL_BUY>())
            {
                MSGC2S_MC_SECKILL_BUY buy = MySerializer.Deserialize<MSGC2S_MC_SECKILL_BUY>(body);
                XElement g = Tables.Child(sale, "Goods", "Id", buy.nSysID);
                SeckillMallGoods left = g == null ? null : SaleGoods(c, g);
                if (left == null || buy.nBatchCount <= 0 || buy.nBatchCount > Math.Min(left.nPlayerRemainCount, left.nServerRemainCount) || !Shop.Buy(c, g, buy.nBatchCount, left.nNowPrice))
                {
                    Log.Info(c.Name, "flash sale " + buy.nSysID + " x" + buy.nBatchCount + ": none, past the role's or the server's count, or refused");
                    return;
                }
                c.Role.Seckill[buy.nSysID] = c.Role.Seckill.GetValueOrDefault(buy.nSysID) + buy.nBatchCount;
                c.Save();
                MSGS2C_MC_SECKILL_BUYRETURN mine = new MSGS2C_MC_SECKILL_BUYRETURN();
                mine.nSysID = buy.nSysID;
                mine.nPlayerRemainCount = left.nPlayerRemainCount - buy.nBatchCount;
                c.Send(mine);
                MSGS2C_MC_SECKILL_UPDATE server = new MSGS2C_MC_SECKILL_UPDATE();
                server.nSysID = buy.nSysID;
                server.nServerRemainCount = left.nServerRemainCount - buy.nBatchCount;
                foreach (Client o in Systems.Others(c).Append(c))
                    o.Send(server);
                Log.Info(c.Name, "flash sale " + buy.nSysID + ": bought " + buy.nBatchCount + ", " + mine.nPlayerRemainCount + " left for the role, " + server.nServerRemainCount + " in the server");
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
