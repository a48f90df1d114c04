// Stand-in for the game's server: paying a character-growth cost from the role's money (RoleRecord Gold, Gem, Coupons).
namespace ServerStandIn
{
    public static class GrowthMoney
    {
        /// <summary>
        /// Takes the amount of that currency (EML_GOLD, EML_GEM or EML_COUPONS) when the role holds it and sends
        /// the new balance (55/9, NetManager.OnChangeCurrency); false, taking nothing, when it holds less.
        /// </summary>
        public static bool Pay(Client c, EMoneyList type, uint amount)
        {
            RoleRecord r = c.Role;
            uint have = type == EMoneyList.EML_GEM ? r.Gem : type == EMoneyList.EML_COUPONS ? r.Coupons : r.Gold;
            if (have < amount)
            {
                Log.Info(c.Name, type + ": " + amount + " asked, " + have + " held");
                return false;
            }
            have -= amount;
            if (type == EMoneyList.EML_GEM)
                r.Gem = have;
            else if (type == EMoneyList.EML_COUPONS)
                r.Coupons = have;
            else
                r.Gold = have;
            c.Send(new MSGS2C_SCRIPT_CHANGE_MONEYPRO { nProType = (int)type, nProValue = have });
            return true;
        }
    }
}
