// Stand-in for the game's server: the paid events: the recharge and spending milestones (window UIRecActives), the paid level fund of the recharge-activity window, the flash sale, the prize wheel and the group buy (Setup/paidevents.xml).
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
    /// (UIRecActives.UIDayCumu/UITotalCumu, UIDayCost/UITotalCost), the lists of the window UIRecActives
    /// (class UIRechargeActive, top-right Btn_RecActives). The milestones are the server's setup (Setup/paidevents.xml Recharge
    /// and Cost, of which the client ships no table) and run the server's day (UTC): each tier with its goods and 1 once
    /// claimed (RoleRecord.Milestones, a daily tier claimed today), and the role's gems: payment pays nothing, so recharged
    /// is 0; spent is today's or all the gems the role spent (Wallet.Pay keeps them by day, RoleRecord.GemSpent, and
    /// sends both, 20/84 type 20). A claim (21/84 type 11 recharge, 16 spending {tier Id}) of a tier reached and not
    /// claimed gives its goods and is kept (answer 20/84 type 12 / 19 {Type, Id}); else it is logged.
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
    /// The prize wheel (UIQmKamPo, top-right Btn_LuckyDial; Setup/paidevents.xml LuckyDial) runs the server's day: on
    /// entering its setup and the role's luck go (20/103 type 27) with the last 50 draws of all roles (type 29). A draw
    /// (21/103 type 17) takes Cost of CostType; the role's d-th draw gives the top prize when d is a multiple of the draws
    /// that fill the luck (MaxLucky / PerLucky, rounded up), else the wheel's prizes in turn (the real server's dice; the
    /// stand-in rolls none); it is kept on the role by the server's draw number (RoleRecord.LuckyDial) and answered with
    /// type 28 {goods, count, 1 top prize, the luck now} and type 30 {name, goods, count} to every role online.
    /// The group buy (UICloudBuy, top-right Btn_CloudBuy; Setup/paidevents.xml CloudBuy) runs the server's day: on
    /// entering its setup with the shares left in the round (type 43), the round's buyers (type 45), the rounds' winners
    /// (type 50) and the role's shares (script variable PlayerCloudBuyCount). A share (21/103 type 22) takes Price of
    /// PriceType, gives the Goods rows and is kept on the role by the server's share number (RoleRecord.CloudBuy, with its
    /// time); answered with the script variable and type 49, and to every role online type 46 {the buyer} and type 48 {the
    /// shares left}. The round is drawn when its last share is sold (the stand-in keeps no timer and rolls no dice): the
    /// buyer of that share gets the big reward, type 51 {reward, time, buyer} and 47 (the buyers cleared) to every role.
    /// </summary>
    public class PaidEvents : GameSystem
    {
        private const int Bought = 0;
        private static readonly XElement setup = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Setup", "paidevents.xml")).Root;
        private static readonly XElement sale = setup.Element("Seckill");
        private static readonly XElement dial = setup.Element("LuckyDial");
        private static readonly XElement cloud = setup.Element("CloudBuy");

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_PRE_QUESTCUMURECHARGEINFO>();
                yield return Of<MSGC2S_PRE_QUESTCUMUCOSTINFO>();
                yield return Of<MSGC2S_MC_LEVELFUND_PURCHASE>();
                yield return Of<MSGC2S_MC_LEVELFUND_REWARD>();
                yield return Of<MSGC2S_MC_SECKILL_BUY>();
                yield return Of<MSGC2S_MC_LOTTERY_ONE>();
                yield return Of<MSGC2S_MC_CLOUDBUY_BUY>();
                yield return Of<MSGC2S_PRE_GETCUMURECHARGEREWARD>();
                yield return Of<MSGC2S_PRE_GETCUMUCOSTREWARD>();
            }
        }

        public override void Entered(Client c)
        {
            MSGS2C_MC_LEVELFUND_RWDLIST fund = new MSGS2C_MC_LEVELFUND_RWDLIST();
            fund.data = c.Role.PaidFund.ToArray();
            fund.num = fund.data.Length;
            c.Send(fund);
            MSGS2C_MC_SECKILL_LIST list = new MSGS2C_MC_SECKILL_LIST();
            long day = Recharge.Today() * 86400L;
            list.nStartTime = (uint)day;
            list.nEndTime = list.nRefreshTime = (uint)(day + 86400);
            list.data = sale.Elements("Goods").Select(g => SaleGoods(c, g)).ToArray();
            list.num = list.data.Length;
            c.Send(list);
            MSGS2C_MC_LOTTERY_ALLINFO wheel = new MSGS2C_MC_LOTTERY_ALLINFO();
            wheel.nStartTime = (int)day;
            wheel.nEndTime = (int)day + 86400;
            wheel.nCostType = Tables.Int(dial, "CostType");
            wheel.nCostValue = Tables.Int(dial, "Cost");
            wheel.nPerLucky = Tables.Int(dial, "PerLucky");
            wheel.nCurLucky = c.Role.LuckyDial.Count % Fill() * wheel.nPerLucky;
            wheel.nMaxLucky = (uint)Tables.Int(dial, "MaxLucky");
            wheel.nSpeIndex = (uint)Tables.Int(dial, "SpeIndex");
            wheel.nSpeCount = Tables.Int(dial, "SpeCount");
            wheel.data = dial.Elements("Prize").Select(p => new ServerShowGood { nGoodsIndex = Tables.Int(p, "Goods"), nGoodsNum = Tables.Int(p, "Count") }).ToArray();
            wheel.num = wheel.data.Length;
            c.Send(wheel);
            MSGS2C_MC_LOTTERY_RECORDLIST draws = new MSGS2C_MC_LOTTERY_RECORDLIST();
            draws.data = c.Store.AllRoles().SelectMany(r => r.LuckyDial.Select((no, i) => (no, r.Name, Prize(i + 1)))).OrderBy(d => d.no).TakeLast(50)
                .Select(d => new Qm_lotteryLOG { rolename = d.Name, goodsindex = (uint)d.Item3.Goods, goodscount = (uint)d.Item3.Count }).ToArray();
            draws.num = draws.data.Length;
            c.Send(draws);
            List<(int No, uint Time, string Name)> shares = Shares(c);
            int round = Tables.Int(cloud, "Shares");
            MSGS2C_MC_CLOUDBUY_ACTIVITYINFO info = new MSGS2C_MC_CLOUDBUY_ACTIVITYINFO();
            info.activeEndTime = info.nextrewardtime = (uint)(day + 86400);
            info.serverremaincount = round - shares.Count % round;
            info.speindex = (uint)Tables.Int(cloud, "SpeIndex");
            info.specount = (uint)Tables.Int(cloud, "SpeCount");
            info.spepricetype = Tables.Int(cloud, "SpePriceType");
            info.speprice = Tables.Int(cloud, "SpePrice");
            info.buypricetype = Tables.Int(cloud, "PriceType");
            info.buyprice = Tables.Int(cloud, "Price");
            info.goods = cloud.Elements("Goods").Select(g => new CouldGoods { goodsindex = Tables.Int(g, "Goods"), goodscount = Tables.Int(g, "Count") })
                .Concat(Enumerable.Range(0, 4).Select(i => new CouldGoods())).Take(4).ToArray();
            Rewards.ScriptVar(c, "PlayerCloudBuyCount", c.Role.CloudBuy.Count);
            c.Send(info);
            MSGS2C_MC_CLOUDBUY_BUYRECORDLIST buyers = new MSGS2C_MC_CLOUDBUY_BUYRECORDLIST();
            buyers.rolename = shares.Skip(shares.Count - shares.Count % round).Select(s => new BuyCloudLogInfo { RoleName = s.Name }).ToArray();
            buyers.num = buyers.rolename.Length;
            c.Send(buyers);
            MSGS2C_MC_CLOUDBUY_REWARDRECORDLIST winners = new MSGS2C_MC_CLOUDBUY_REWARDRECORDLIST();
            winners.logs = shares.Where(s => s.No % round == 0).Select(Won).ToArray();
            winners.num = winners.logs.Length;
            c.Send(winners);
        }

        /// <summary>The draws that fill the wheel's luck: MaxLucky over PerLucky, rounded up.</summary>
        private static int Fill()
        {
            int per = Math.Max(1, Tables.Int(dial, "PerLucky"));
            return Math.Max(1, (Tables.Int(dial, "MaxLucky") + per - 1) / per);
        }

        /// <summary>A role's d-th draw of the wheel: the top prize every Fill() draws, else the wheel's prizes in turn.</summary>
        private static (int Goods, int Count, int Top) Prize(int d)
        {
            if (d % Fill() == 0)
                return (Tables.Int(dial, "SpeIndex"), Tables.Int(dial, "SpeCount"), 1);
            XElement p = dial.Elements("Prize").ElementAt((d - 1) % dial.Elements("Prize").Count());
            return (Tables.Int(p, "Goods"), Tables.Int(p, "Count"), 0);
        }

        /// <summary>All group-buy shares sold, by the server's share number: when and to whom.</summary>
        private static List<(int No, uint Time, string Name)> Shares(Client c)
        {
            return c.Store.AllRoles().SelectMany(r => r.CloudBuy.Select(s => (s.Key, s.Value, r.Name))).OrderBy(s => s.Key).ToList();
        }

        /// <summary>A drawn group-buy round as the client lists it: the big reward, when and who got it (the last share's buyer).</summary>
        private static CloudBuyLogInfo Won((int No, uint Time, string Name) share)
        {
            return new CloudBuyLogInfo { speindex = (uint)Tables.Int(cloud, "SpeIndex"), specount = (uint)Tables.Int(cloud, "SpeCount"), rewardtime = share.Time, rolename = share.Name };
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

        /// <summary>The gems of a milestone kind counted for its Type (1 today, 0 all): recharging pays nothing, so the recharged gems are 0.</summary>
        private static int Progress(RoleRecord r, string kind, int type)
        {
            if (kind == "Recharge")
                return 0;
            return type == 1 ? r.GemSpent.GetValueOrDefault(Recharge.Today()) : r.GemSpent.Values.Sum();
        }

        /// <summary>A tier is claimed once: a daily one (Type 1) once a day.</summary>
        private static bool Claimed(RoleRecord r, int id, int type)
        {
            return r.Milestones.TryGetValue(id, out int day) && (type != 1 || day == Recharge.Today());
        }

        /// <summary>The milestone tiers of a kind and Type as the client lists them: flag 1 claimed, the goods in six slots (0 empty).</summary>
        private static AccumulateInfo[] Tiers(RoleRecord r, string kind, int type)
        {
            return setup.Elements(kind).Where(e => Tables.Int(e, "Type") == type).Elements("Tier").Select(t => new AccumulateInfo
            {
                nID = Tables.Int(t, "Id"),
                flag = Claimed(r, Tables.Int(t, "Id"), type) ? 1 : 0,
                nNeedRecharge = (uint)Tables.Int(t, "Need"),
                nGoodsIndex = t.Elements("Goods").Select(g => (uint)Tables.Int(g, "Goods")).Concat(new uint[6]).Take(6).ToArray(),
                nGoodsCount = t.Elements("Goods").Select(g => (uint)Tables.Int(g, "Count")).Concat(new uint[6]).Take(6).ToArray(),
            }).ToArray();
        }

        /// <summary>Gems the role spent (Wallet.Pay): kept by the day, and today's and the role's whole spending sent (20/84 type 20, nType 1 and 0); the payer saves.</summary>
        public static void Spent(Client c, uint gems)
        {
            c.Role.GemSpent[Recharge.Today()] = c.Role.GemSpent.GetValueOrDefault(Recharge.Today()) + (int)gems;
            foreach (int type in new[] { 1, 0 })
                c.Send(new MSGS2C_PRE_UPDATECUMUCOST { nType = type, CostNum = (uint)Progress(c.Role, "Cost", type) });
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
            if (m == Of<MSGC2S_MC_LOTTERY_ONE>())
            {
                int no = c.Store.AllRoles().Sum(r => r.LuckyDial.Count) + 1;
                (int Goods, int Count, int Top) prize = Prize(c.Role.LuckyDial.Count + 1);
                XElement goods = Bag.RowByIndex(c, prize.Goods);
                if (goods == null || Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0 || !Wallet.Pay(c, (EMoneyList)Tables.Int(dial, "CostType"), (uint)Tables.Int(dial, "Cost")))
                {
                    Log.Info(c.Name, "lucky dial draw: no prize, a full bag or too little money");
                    return;
                }
                c.Role.LuckyDial.Add(no);
                Bag.Give(c, (string)goods.Attribute("OrigName"), prize.Count);
                c.Save();
                MSGS2C_MC_LOTTERY_RESULT result = new MSGS2C_MC_LOTTERY_RESULT();
                result.nGoodsIndex = prize.Goods;
                result.nGoodsNum = prize.Count;
                result.nSpeReward = prize.Top;
                result.nLucky = c.Role.LuckyDial.Count % Fill() * Tables.Int(dial, "PerLucky");
                c.Send(result);
                MSGS2C_MC_LOTTERY_ADD add = new MSGS2C_MC_LOTTERY_ADD();
                add.rolename = c.Role.Name;
                add.goodsindex = (uint)prize.Goods;
                add.goodscount = (uint)prize.Count;
                foreach (Client o in Systems.Others(c).Append(c))
                    o.Send(add);
                Log.Info(c.Name, "lucky dial draw " + c.Role.LuckyDial.Count + ": " + prize.Count + " x goods " + prize.Goods + (prize.Top == 1 ? " (top prize)" : "") + ", luck " + result.nLucky + "/" + Tables.Int(dial, "MaxLucky"));
                return;
            }
            if (m == Of<MSGC2S_MC_CLOUDBUY_BUY>())
            {
                List<(int No, uint Time, string Name)> shares = Shares(c);
                int round = Tables.Int(cloud, "Shares");
                if (Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0 || !Wallet.Pay(c, (EMoneyList)Tables.Int(cloud, "PriceType"), (uint)Tables.Int(cloud, "Price")))
                {
                    Log.Info(c.Name, "group buy: a full bag or too little money");
                    return;
                }
                (int No, uint Time, string Name) share = (shares.Count + 1, (uint)Clock.Unix.ToUnixTimeSeconds(), c.Role.Name);
                c.Role.CloudBuy[share.No] = share.Time;
                foreach (XElement g in cloud.Elements("Goods"))
                    Bag.GiveByIndex(c, Tables.Int(g, "Goods"), Tables.Int(g, "Count"));
                if (share.No % round == 0)
                    Bag.GiveByIndex(c, Tables.Int(cloud, "SpeIndex"), Tables.Int(cloud, "SpeCount"));
                c.Save();
                Rewards.ScriptVar(c, "PlayerCloudBuyCount", c.Role.CloudBuy.Count);
                c.Send(new MSGS2C_MC_CLOUDBUY_BUYRETURN());
                MSGS2C_MC_CLOUDBUY_ADDBUYRECORD buyer = new MSGS2C_MC_CLOUDBUY_ADDBUYRECORD();
                buyer.rolename = c.Role.Name;
                MSGS2C_MC_CLOUDBUY_ADDREWARDRECORD won = new MSGS2C_MC_CLOUDBUY_ADDREWARDRECORD();
                won.LogInfo = Won(share);
                MSGS2C_MC_CLOUDBUY_REMAINCOUNT left = new MSGS2C_MC_CLOUDBUY_REMAINCOUNT();
                left.serverremaincount = round - share.No % round;
                foreach (Client o in Systems.Others(c).Append(c))
                {
                    o.Send(buyer);
                    if (share.No % round == 0)
                    {
                        o.Send(won);
                        o.Send(new MSGS2C_MC_CLOUDBUY_CLEARBUYRECORD());
                    }
                    o.Send(left);
                }
                Log.Info(c.Name, "group buy share " + share.No + " for " + Tables.Int(cloud, "Price") + ", the role has " + c.Role.CloudBuy.Count + ", " + left.serverremaincount + " left in the round" + (share.No % round == 0 ? "; the round's big reward won" : ""));
                return;
            }
            if (m == Of<MSGC2S_PRE_QUESTCUMUCOSTINFO>())
            {
                MSGS2C_PRE_CUMUCOST cost = new MSGS2C_PRE_CUMUCOST();
                cost.nType = MySerializer.Deserialize<MSGC2S_PRE_QUESTCUMUCOSTINFO>(body).nType;
                cost.nStartTime = (uint)Recharge.Today() * 86400;
                cost.nEndTime = cost.nStartTime + 86400;
                cost.nTotalCostGem = (uint)Progress(c.Role, "Cost", cost.nType);
                cost.Info = Tiers(c.Role, "Cost", cost.nType);
                cost.num = cost.Info.Length;
                c.Send(cost);
                Log.Info(c.Name, "spending milestones (type " + cost.nType + "): " + cost.num + " tiers, spent " + cost.nTotalCostGem);
                return;
            }
            if (m == Of<MSGC2S_PRE_QUESTCUMURECHARGEINFO>())
            {
                MSGS2C_PRE_CUMURECHARGE recharge = new MSGS2C_PRE_CUMURECHARGE();
                recharge.nType = MySerializer.Deserialize<MSGC2S_PRE_QUESTCUMURECHARGEINFO>(body).nType;
                recharge.nStartTime = (uint)Recharge.Today() * 86400;
                recharge.nEndTime = recharge.nStartTime + 86400;
                recharge.nTotalRecharge = (uint)Progress(c.Role, "Recharge", recharge.nType);
                recharge.Info = Tiers(c.Role, "Recharge", recharge.nType);
                recharge.num = recharge.Info.Length;
                c.Send(recharge);
                Log.Info(c.Name, "recharge milestones (type " + recharge.nType + "): " + recharge.num + " tiers, recharged " + recharge.nTotalRecharge);
                return;
            }
            string kind = m == Of<MSGC2S_PRE_GETCUMUCOSTREWARD>() ? "Cost" : "Recharge";
            int id = kind == "Cost" ? MySerializer.Deserialize<MSGC2S_PRE_GETCUMUCOSTREWARD>(body).nID : MySerializer.Deserialize<MSGC2S_PRE_GETCUMURECHARGEREWARD>(body).nID;
            XElement tier = setup.Elements(kind).Elements("Tier").FirstOrDefault(t => Tables.Int(t, "Id") == id);
            int nType = Tables.Int(tier?.Parent ?? setup, "Type");
            if (tier == null || Claimed(c.Role, id, nType) || Progress(c.Role, kind, nType) < Tables.Int(tier, "Need") || Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0)
            {
                Log.Info(c.Name, kind + " milestone " + id + ": none, claimed, not reached or a full bag");
                return;
            }
            foreach (XElement g in tier.Elements("Goods"))
                Bag.GiveByIndex(c, Tables.Int(g, "Goods"), Tables.Int(g, "Count"));
            c.Role.Milestones[id] = Recharge.Today();
            c.Save();
            if (kind == "Cost")
                c.Send(new MSGS2C_PRE_GETCUMUCOSTREWARD { nType = nType, nID = id });
            else
                c.Send(new MSGS2C_PRE_GETCUMURECHARGEREWARD { nType = nType, nID = id });
            Log.Info(c.Name, kind + " milestone " + id + " (type " + nType + ", " + Tables.Int(tier, "Need") + " gems) claimed: " + string.Join(", ", tier.Elements("Goods").Select(g => Tables.Int(g, "Count") + " x goods " + Tables.Int(g, "Goods"))));
        }
    }
}
