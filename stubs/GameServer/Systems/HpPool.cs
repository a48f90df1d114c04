// Stand-in for the game's server: the health reserve: buying its refill potions, filling it, the threshold at which it refills hit points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Health reserve (UIHPPool, from the HP bar of UITopLeft_New). Its state is two of the role's
    /// script variables, sent as MSGS2C_UPDATESCRIPTVAR (20/1 type 163): storehp_value, the hit points
    /// it holds, and restorehp_propvalue, the percentage of hit points below which it refills them.
    /// The refill potions and their prices are the client's MiscConfig HPGoods rows.
    /// </summary>
    public class HpPool : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_BUY_STOREHP_GOODS>();
                yield return Of<MSGC2S_SETRESTOREHPPROP>();
            }
        }

        public override void Entered(Client c)
        {
            Vars(c);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_SETRESTOREHPPROP>())
            {
                c.Role.HpReserveAt = MySerializer.Deserialize<MSGC2S_SETRESTOREHPPROP>(body).value;
                Log.Info(c.Name, "health reserve refills below " + c.Role.HpReserveAt + "%");
                Vars(c);
                Refill(c);
            }
            else
                Buy(c, MySerializer.Deserialize<MSGC2S_BUY_STOREHP_GOODS>(body));
            c.Save();
        }

        /// <summary>
        /// Buying refill potions: the HPGoods row of the goods bought gives the price a potion and
        /// its currency (EMoneyList); the potions go to the bag. Answered with 20/1 type 194
        /// MSGS2C_BUY_STOREHP_GOODS (NetManager.OnHPPoolBuy refreshes the window).
        /// </summary>
        private static void Buy(Client c, MSGC2S_BUY_STOREHP_GOODS m)
        {
            XElement goods = Bag.RowByIndex(c, m.goodsindex);
            string name = goods == null ? null : (string)goods.Attribute("OrigName");
            XElement row = c.Tables.Rows("MiscConfig", "HPGoods").FirstOrDefault(e => (string)e.Attribute("orgName") == name);
            EMoneyList currency = (EMoneyList)(row == null ? 0 : Tables.Int(row, "costType"));
            long cost = row == null ? 0 : (long)Tables.Int(row, "cost") * m.goodsnum;
            uint have = Wallet.Have(c.Role, currency);
            if (row == null || m.goodsnum <= 0 || Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0 && Bag.Count(c, name) == 0 || !Wallet.Pay(c, currency, (uint)cost))
            {
                Log.Info(c.Name, "buy " + m.goodsnum + " of goods " + m.goodsindex + " for the reserve: no such potion, no room or too little money (" + have + "/" + cost + ")");
                return;
            }
            Bag.Give(c, name, m.goodsnum);
            c.Send(new MSGS2C_BUY_STOREHP_GOODS());
            Log.Info(c.Name, "bought " + m.goodsnum + " '" + name + "' for " + cost + " of currency " + (int)currency);
        }

        /// <summary>Using a refill potion (Bag's use): its EGAP_RESTORE_HP_RECHARGE goes into the reserve.</summary>
        public static void Fill(Client c, int hp)
        {
            c.Role.HpReserve += hp;
            Log.Info(c.Name, "health reserve +" + hp + ": " + c.Role.HpReserve);
            Vars(c);
            Refill(c);
        }

        /// <summary>
        /// While the role's hit points are below the reserve's percentage, the reserve gives them what
        /// they lack, as far as it holds (at once: the server's per-second rate is its own setup).
        /// </summary>
        private static void Refill(Client c)
        {
            RoleRecord r = c.Role;
            if (r.HpReserve <= 0 || r.Hp * 100 >= r.MaxHp * (ulong)r.HpReserveAt)
                return;
            ulong add = Math.Min((ulong)r.HpReserve, r.MaxHp - r.Hp);
            r.Hp += add;
            r.HpReserve -= (int)add;
            Bag.Restore(c);
            Vars(c);
            Log.Info(c.Name, "health reserve gave " + add + " hp: " + r.Hp + "/" + r.MaxHp + ", " + r.HpReserve + " left");
        }

        private static void Vars(Client c)
        {
            Var(c, "storehp_value", c.Role.HpReserve);
            Var(c, "restorehp_propvalue", c.Role.HpReserveAt);
        }

        private static void Var(Client c, string name, int value)
        {
            RecordWriter w = new RecordWriter();
            w.String(name);
            w.String(value.ToString());
            MSGS2C_UPDATESCRIPTVAR var = new MSGS2C_UPDATESCRIPTVAR();
            var.data = w.ToArray();
            var.num = var.data.Length;
            c.Send(var);
        }
    }
}
