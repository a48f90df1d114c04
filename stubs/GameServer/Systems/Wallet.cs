// Stand-in for the game's server: a role's currencies as the growth systems spend and earn them (the client's money-change message, 20/55 type 9).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>Gold, gem and coupons are the role's own fields; the other currencies sit in RoleRecord.Currencies by type.</summary>
    public static class Wallet
    {
        public static uint Have(RoleRecord r, EMoneyList type)
        {
            switch (type)
            {
                case EMoneyList.EML_GOLD: return r.Gold;
                case EMoneyList.EML_GEM: return r.Gem;
                case EMoneyList.EML_COUPONS: return r.Coupons;
                default: return r.Currencies.GetValueOrDefault((int)type);
            }
        }

        /// <summary>Takes the amount and tells the client the new sum; false (nothing taken) when the role has less.</summary>
        public static bool Pay(Client c, EMoneyList type, uint amount)
        {
            uint have = Have(c.Role, type);
            if (have < amount)
                return false;
            Set(c, type, have - amount);
            return true;
        }

        public static void Gain(Client c, EMoneyList type, uint amount)
        {
            Set(c, type, Have(c.Role, type) + amount);
        }

        private static void Set(Client c, EMoneyList type, uint value)
        {
            switch (type)
            {
                case EMoneyList.EML_GOLD: c.Role.Gold = value; break;
                case EMoneyList.EML_GEM: c.Role.Gem = value; break;
                case EMoneyList.EML_COUPONS: c.Role.Coupons = value; break;
                default: c.Role.Currencies[(int)type] = value; break;
            }
            MSGS2C_SCRIPT_CHANGE_MONEYPRO m = new MSGS2C_SCRIPT_CHANGE_MONEYPRO();
            m.nProType = (int)type;
            m.nProValue = value;
            c.Send(m);
        }
    }
}
