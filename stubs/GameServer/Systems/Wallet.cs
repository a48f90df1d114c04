// Stand-in for the game's server: a role's currencies as the growth systems spend and earn them (the client's money-change message, 20/55 type 9).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>Gold, gem, coupons, guild contribution and the mastery currency are the role's own fields; the other currencies sit in RoleRecord.Currencies by type.</summary>
    public static class Wallet
    {
        public static uint Have(RoleRecord r, EMoneyList type)
        {
            switch (type)
            {
                case EMoneyList.EML_GOLD: return r.Gold;
                case EMoneyList.EML_GEM: return r.Gem;
                case EMoneyList.EML_COUPONS: return r.Coupons;
                case EMoneyList.EML_FAMILYCONT: return r.FamilyCont;
                case EMoneyList.EML_SPCE_GOLD: return r.SpecGold;
                default: return r.Currencies.GetValueOrDefault((int)type);
            }
        }

        /// <summary>Takes the amount and tells the client the new sum; false (nothing taken) when the role has less. Coupons short: the whole cost in gems at the coupon goods' NoGoodConfig Price each, as UIManager.TryGoodTip prompts (not at no price).</summary>
        public static bool Pay(Client c, EMoneyList type, uint amount)
        {
            uint have = Have(c.Role, type);
            uint price = type == EMoneyList.EML_COUPONS && have < amount ? (uint)Rewards.Int(c.Tables.Row("NoGoodConfig", "NoGood", "GoodIndex", Rewards.Int(c.Tables.Row("loadset", "Currency", "type", (int)type), "GoodsIndex")), "Price") : 0;
            if (price > 0)
            {
                Log.Info(c.Name, type + ": " + amount + " asked, " + have + " held: " + amount * price + " gems instead");
                return Pay(c, EMoneyList.EML_GEM, amount * price);
            }
            if (have < amount)
            {
                Log.Info(c.Name, type + ": " + amount + " asked, " + have + " held");
                return false;
            }
            Set(c, type, have - amount);
            if (type == EMoneyList.EML_GEM)
                PaidEvents.Spent(c, amount);
            return true;
        }

        /// <summary>Adds the amount and tells the client the new sum (an amount of 0 only tells it).</summary>
        public static void Gain(Client c, EMoneyList type, uint amount)
        {
            Set(c, type, Have(c.Role, type) + amount);
        }

        /// <summary>Adds the amount to a role that is not online (nobody to tell).</summary>
        public static void Gain(RoleRecord r, EMoneyList type, uint amount)
        {
            Put(r, type, Have(r, type) + amount);
        }

        private static void Set(Client c, EMoneyList type, uint value)
        {
            Put(c.Role, type, value);
            MSGS2C_SCRIPT_CHANGE_MONEYPRO m = new MSGS2C_SCRIPT_CHANGE_MONEYPRO();
            m.nProType = (int)type;
            m.nProValue = value;
            c.Send(m);
        }

        private static void Put(RoleRecord r, EMoneyList type, uint value)
        {
            switch (type)
            {
                case EMoneyList.EML_GOLD: r.Gold = value; break;
                case EMoneyList.EML_GEM: r.Gem = value; break;
                case EMoneyList.EML_COUPONS: r.Coupons = value; break;
                case EMoneyList.EML_FAMILYCONT: r.FamilyCont = value; break;
                case EMoneyList.EML_SPCE_GOLD: r.SpecGold = value; break;
                default: r.Currencies[(int)type] = value; break;
            }
        }
    }
}
