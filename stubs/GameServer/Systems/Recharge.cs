// Stand-in for the game's server: recharge orders, the month card and the level fund (recharge and VIP).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Recharge. Choosing a product of the client's RechargeConfig (MSGC2S_RECHARGE_BUY, 21/104 type 1
    /// {product name}) gets an order (MSGS2C_RECHARGE_ORDER, 20/104 type 1), which the client hands to
    /// its SDK (SDKManager.PayOrder). No billing host is here: the order stays unpaid and no gems are
    /// ever granted for it. On entering the world the client asks for the limited real-money offers
    /// (MSGC2S_MC_QUEST_REALMONEYBUY, 21/103 type 19); the server runs none, so it answers nothing.
    /// The month card (RechargeConfig MonthCard) and the level fund (MiscConfig LevelRecharge) are
    /// bought for gems and pay back coupons, a day or a level (the windows show coupons); their state (MSGS2C_MISC_MCARD_STATUS
    /// 20/77 type 95, MSGS2C_MISC_LVFUND_STATUS type 98) is sent on entering and kept on the role.
    /// Closing the window tells the red point seen (MSGC2S_MISC_CLIENT_REDPOINT {RechargeConfig ShowRedTipID});
    /// the shipped table names none (ShowRedTip empty), so there is no variable to clear and nothing is answered.
    /// A VIP card (vip table CardType, MSGC2S_VIP_PURCHASE 21/46 type 1 {card type}) is bought for its gem Price:
    /// the role's VIP time runs the card's Days more (from now when it has run out), and its VIP value is raised to
    /// the level of the card's number (whose perks the card lists), sent as MSGS2C_UPDATEVIPVALUE and
    /// MSGS2C_VIP_UPDATEDUETIME (20/46 types 1 and 2; the value first, so the time does not show a trial VIP meanwhile).
    /// The VIP invest (MiscConfig VIPInvest, the Invest tier of the role's level; its status MSGS2C_MISC_VIPINVEST_STATUS
    /// on entering, as the month card's): bought (MISC_BUYVIPINVEST, 21/77 type 87) for the tier's GemCost gems while
    /// none runs (its VIP level is the client's check), it runs MaxDay days from the day bought (day 1), at the level
    /// then; each day's RewardDay goods are claimed that day (MISC_REWARDVIPINVEST, type 88). Answers MSGS2C_MISC_VIPINVEST_RESULT
    /// and MSGS2C_MISC_VIPINVEST_DAYREWARD (20/77 types 118, 119); the status again before the first (the client keeps
    /// the level bought at from it).
    /// </summary>
    public class Recharge : GameSystem
    {
        private const int NoCard = -1;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MC_QUEST_REALMONEYBUY>();
                yield return Of<MSGC2S_RECHARGE_BUY>();
                yield return Of<MSGC2S_MISC_INVESTMCARD>();
                yield return Of<MSGC2S_MISC_REWARDMCARD>();
                yield return Of<MSGC2S_MISC_INVESTLVFUND>();
                yield return Of<MSGC2S_MISC_REWARDLVFUND>();
                yield return Of<MSGC2S_MISC_CLIENT_REDPOINT>();
                yield return Of<MSGC2S_VIP_PURCHASE>();
                yield return Of<MSGC2S_MISC_BUYVIPINVEST>();
                yield return Of<MSGC2S_MISC_REWARDVIPINVEST>();
            }
        }

        public override void Entered(Client c)
        {
            MSGS2C_MISC_MCARD_STATUS card = new MSGS2C_MISC_MCARD_STATUS();
            card.curday = CardDay(c);
            card.data = card.curday == NoCard ? new int[0] : c.Role.MonthCardClaimed.ToArray();
            card.num = card.data.Length;
            c.Send(card);
            MSGS2C_MISC_LVFUND_STATUS fund = new MSGS2C_MISC_LVFUND_STATUS();
            fund.nLvFundGem = c.Role.LevelFundGem;
            // Its list of levels taken is private to the client's class (DisposeMe reads it).
            typeof(MSGS2C_MISC_LVFUND_STATUS).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(fund, c.Role.LevelFundTaken.Select(t => new ServerGrandFund(t.Key, t.Value)).ToArray());
            fund.num = c.Role.LevelFundTaken.Count;
            c.Send(fund);
            SendInvest(c);
        }

        /// <summary>The VIP invest's status: its day (-1 none), the level it was bought at, the days claimed.</summary>
        private static void SendInvest(Client c)
        {
            MSGS2C_MISC_VIPINVEST_STATUS invest = new MSGS2C_MISC_VIPINVEST_STATUS();
            invest.curday = InvestDay(c);
            invest.buylevel = c.Role.VipInvestLevel;
            invest.data = invest.curday == NoCard ? new int[0] : c.Role.VipInvestClaimed.ToArray();
            invest.num = invest.data.Length;
            c.Send(invest);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_MC_QUEST_REALMONEYBUY>())
                Log.Info(c.Name, "limited offers of recharge channel " + MySerializer.Deserialize<MSGC2S_MC_QUEST_REALMONEYBUY>(body).retype + ": none run, no answer");
            else if (m == Of<MSGC2S_MISC_CLIENT_REDPOINT>())
                Log.Info(c.Name, "red point " + MySerializer.Deserialize<MSGC2S_MISC_CLIENT_REDPOINT>(body).nID + " seen (the window closed): the recharge table names no red point to clear (ShowRedTip empty), no answer");
            else if (m == Of<MSGC2S_RECHARGE_BUY>())
                Order(c, MySerializer.Deserialize<MSGC2S_RECHARGE_BUY>(body).productID);
            else if (m == Of<MSGC2S_MISC_INVESTMCARD>())
            {
                if (CardDay(c) != NoCard || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(MonthCard(c), "GemCost")))
                {
                    Log.Info(c.Name, "month card: running or too few gems");
                    return;
                }
                r.MonthCardStart = Today();
                r.MonthCardClaimed.Clear();
                c.Send(new MSGS2C_MISC_INVESTMCARD());
                Log.Info(c.Name, "month card bought, day 1");
            }
            else if (m == Of<MSGC2S_MISC_REWARDMCARD>())
            {
                int day = CardDay(c);
                if (day == NoCard || r.MonthCardClaimed.Contains(day))
                {
                    Log.Info(c.Name, "month card day " + day + ": nothing to claim");
                    return;
                }
                r.MonthCardClaimed.Add(day);
                uint coupons = (uint)Tables.Int(Tables.Child(MonthCard(c), "MonthCI", "day", day), "Coupon");
                Wallet.Gain(c, EMoneyList.EML_COUPONS, coupons);
                c.Send(new MSGS2C_MISC_REWARDMCARD());
                Log.Info(c.Name, "month card day " + day + ": " + coupons + " coupons");
            }
            else if (m == Of<MSGC2S_MISC_BUYVIPINVEST>())
            {
                XElement tier = Invest(c, r.Level);
                if (tier == null || InvestDay(c) != NoCard || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(tier, "GemCost")))
                {
                    Log.Info(c.Name, "VIP invest: no tier, running or too few gems");
                    return;
                }
                r.VipInvestStart = Today();
                r.VipInvestLevel = r.Level;
                r.VipInvestClaimed.Clear();
                SendInvest(c);
                c.Send(new MSGS2C_MISC_VIPINVEST_RESULT());
                Log.Info(c.Name, "VIP invest bought at level " + r.Level + ", day 1");
            }
            else if (m == Of<MSGC2S_MISC_REWARDVIPINVEST>())
            {
                int day = InvestDay(c);
                XElement rewards = Tables.Child(Invest(c, r.VipInvestLevel), "RewardDay", "day", day);
                if (day == NoCard || r.VipInvestClaimed.Contains(day) || rewards == null)
                {
                    Log.Info(c.Name, "VIP invest day " + day + ": nothing to claim");
                    return;
                }
                r.VipInvestClaimed.Add(day);
                foreach (XElement g in rewards.Elements("InvestReward"))
                    Bag.GiveByIndex(c, Tables.Int(g, "GoodsIndex"), Tables.Int(g, "GoodsNum"));
                c.Send(new MSGS2C_MISC_VIPINVEST_DAYREWARD());
                Log.Info(c.Name, "VIP invest day " + day + ": its goods to the bag");
            }
            else if (m == Of<MSGC2S_VIP_PURCHASE>())
                VipCard(c, MySerializer.Deserialize<MSGC2S_VIP_PURCHASE>(body).nType);
            else if (m == Of<MSGC2S_MISC_INVESTLVFUND>())
            {
                int cost = MySerializer.Deserialize<MSGC2S_MISC_INVESTLVFUND>(body).nGemCost;
                if (Fund(c, cost) == null || cost <= r.LevelFundGem || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)(cost - r.LevelFundGem)))
                {
                    Log.Info(c.Name, "level fund of " + cost + " gems refused (has " + r.LevelFundGem + ")");
                    return;
                }
                r.LevelFundGem = cost;
                MSGS2C_MISC_INVESTLVFUND bought = new MSGS2C_MISC_INVESTLVFUND();
                bought.nGemCost = cost;
                c.Send(bought);
                Log.Info(c.Name, "level fund of " + cost + " gems");
            }
            else
            {
                int level = MySerializer.Deserialize<MSGC2S_MISC_REWARDLVFUND>(body).nLevel;
                XElement row = Tables.Child(Fund(c, r.LevelFundGem), "RInfo", "level", level);
                int back = row == null ? 0 : Tables.Int(row, "RewardGem");
                int taken = r.LevelFundTaken.GetValueOrDefault(level);
                if (level > r.Level || back <= taken)
                {
                    Log.Info(c.Name, "level fund level " + level + ": nothing to take");
                    return;
                }
                r.LevelFundTaken[level] = back;
                Wallet.Gain(c, EMoneyList.EML_COUPONS, (uint)(back - taken));
                MSGS2C_MISC_REWARDLVFUND got = new MSGS2C_MISC_REWARDLVFUND();
                got.nLevel = level;
                got.RewardGem = back;
                c.Send(got);
                Log.Info(c.Name, "level fund level " + level + ": " + (back - taken) + " coupons back");
            }
            c.Save();
        }

        /// <summary>An order for a product of the client's recharge table; it is kept on the role, unpaid.</summary>
        private static void Order(Client c, string product)
        {
            if (!c.Tables.Rows("RechargeConfig", "recharge").Any(p => (string)p.Attribute("productName") == product))
            {
                Log.Info(c.Name, "recharge: no product '" + product + "'");
                return;
            }
            string id = c.Role.CharId + "-" + (c.Role.RechargeOrders.Count + 1);
            c.Role.RechargeOrders.Add(id);
            MSGS2C_RECHARGE_ORDER order = new MSGS2C_RECHARGE_ORDER();
            order.productid = product;
            order.orderid = id;
            order.notifyUrl = string.Empty;
            order.szextension = string.Empty;
            c.Send(order);
            Log.Info(c.Name, "recharge order " + id + " for '" + product + "': handed to the client's SDK, unpaid (no gems)");
        }

        private static void VipCard(Client c, int type)
        {
            XElement card = c.Tables.Row("vip", "CardType", "Type", type);
            if (card == null || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(card, "Price")))
            {
                Log.Info(c.Name, "VIP card " + type + ": no such card or too few gems");
                return;
            }
            RoleRecord r = c.Role;
            uint now = (uint)Clock.Unix.ToUnixTimeSeconds();
            r.VipTime = Math.Max(r.VipTime, now) + (uint)Tables.Int(card, "Days") * 86400;
            r.Vip = Math.Max(r.Vip, Tables.Int(c.Tables.Row("vip", "List", "Level", type), "AccValue"));
            MSGS2C_UPDATEVIPVALUE value = new MSGS2C_UPDATEVIPVALUE();
            value.nPlayerID = r.CharId;
            value.nValue = r.Vip;
            c.Send(value);
            MSGS2C_VIP_UPDATEDUETIME due = (MSGS2C_VIP_UPDATEDUETIME)Activator.CreateInstance(typeof(MSGS2C_VIP_UPDATEDUETIME), true);
            due.nPlayerID = r.CharId;
            due.nDueTime = r.VipTime;
            c.Send(due);
            Log.Info(c.Name, "VIP card " + type + " bought: VIP " + r.Vip + " until " + r.VipTime);
        }

        /// <summary>The server's day: UTC days since 1970.</summary>
        public static int Today()
        {
            return (int)(Clock.Unix.ToUnixTimeSeconds() / 86400);
        }

        private static XElement MonthCard(Client c)
        {
            return c.Tables.Get("RechargeConfig")?.Element("MonthCard");
        }

        /// <summary>The month card's day (1 the day it was bought), -1 when none runs (its days are the table's MonthCI days).</summary>
        private static int CardDay(Client c)
        {
            int day = Today() - c.Role.MonthCardStart + 1;
            int last = MonthCard(c)?.Elements("MonthCI").Max(e => Tables.Int(e, "day")) ?? 0;
            return c.Role.MonthCardStart == 0 || day > last ? NoCard : day;
        }

        /// <summary>The VIP invest tier of a level, or null.</summary>
        private static XElement Invest(Client c, int level)
        {
            return c.Tables.Rows("MiscConfig", "Invest").FirstOrDefault(e => Tables.Int(e, "minLevel") <= level && level <= Tables.Int(e, "MaxLevel"));
        }

        /// <summary>The VIP invest's day (1 the day it was bought), -1 when none runs (past the tier's MaxDay).</summary>
        private static int InvestDay(Client c)
        {
            int day = Today() - c.Role.VipInvestStart + 1;
            return c.Role.VipInvestStart == 0 || day > Tables.Int(Invest(c, c.Role.VipInvestLevel) ?? new XElement("Invest"), "MaxDay") ? NoCard : day;
        }

        /// <summary>The level fund tier of that gem cost, or null.</summary>
        private static XElement Fund(Client c, int gemcost)
        {
            return c.Tables.Row("MiscConfig", "RechargeInfo", "gemcost", gemcost);
        }
    }
}
