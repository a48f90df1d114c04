// Stand-in for the game's server: its reward setup that no client table holds (Setup/welfare.xml) and giving a reward to a role.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The welfare and activity reward lists of the server's setup, and what a reward row
    /// (Goods and Num, or Money and Num) gives: goods go onto the bag's stacks of them, the rest to free bag slots (RoleRecord.Items,
    /// MSGS2C_ADDGOOD), money to the role's <see cref="Wallet"/>.
    /// </summary>
    public static class Rewards
    {
        private static readonly Lazy<XElement> setup = new Lazy<XElement>(() =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Setup", "welfare.xml")).Root);

        /// <summary>The setup's elements of that name, in order.</summary>
        public static IEnumerable<XElement> Setup(string name)
        {
            return setup.Value.Elements(name);
        }

        public static int Int(XElement e, string attr)
        {
            return e == null ? 0 : Tables.Int(e, attr);
        }

        /// <summary>Gives each reward row under the element (or the element itself when it is one).</summary>
        public static void Give(Client c, XElement rewards)
        {
            IEnumerable<XElement> rows = rewards.Attribute("Num") != null ? new[] { rewards } : rewards.Elements();
            foreach (XElement r in rows.Where(r => r.Attribute("Num") != null))
            {
                if (r.Attribute("Money") != null)
                    Wallet.Gain(c, (EMoneyList)Int(r, "Money"), (uint)Int(r, "Num"));
                else
                    GiveGoods(c, Int(r, "Goods"), Int(r, "Num"));
            }
        }

        private static void GiveGoods(Client c, int index, int amount)
        {
            XElement row = c.Tables.Row("goods", "GoodAttr", "Index", index);
            if (row == null)
            {
                Log.Info(c.Name, "reward goods " + index + " is not in the goods table");
                return;
            }
            RoleRecord role = c.Role;
            ItemRecord item = new ItemRecord
            {
                Name = (string)row.Attribute("OrigName"),
                Amount = amount,
            };
            ToBag(c, item);
            Log.Info(c.Name, amount + " x " + item.Name + " to the bag");
        }

        /// <summary>Puts the item in the role's bag and sends it to the client's bag: goods without their own properties through
        /// <see cref="Bag.Give"/> (onto the bag's stacks of them first, the rest in free slots), an item with its own properties
        /// itself in the first free slot (a new item, id 0, gets an id no item of the role has).</summary>
        public static void ToBag(Client c, ItemRecord item)
        {
            if (item.Addons.Count > 0)
            {
                if (item.Id == 0)
                    item.Id = Bag.NewId(c.Role);
                Bag.Put(c, item);
            }
            else
                Bag.Give(c, item.Name, item.Amount);
        }

        /// <summary>Sets one of the role's script variables on the client (MSGS2C_UPDATESCRIPTVAR, Player.ChangeDataValue).</summary>
        public static void ScriptVar(Client c, string name, int value)
        {
            RecordWriter w = new RecordWriter();
            w.String(name);
            w.String(value.ToString());
            MSGS2C_UPDATESCRIPTVAR v = new MSGS2C_UPDATESCRIPTVAR();
            v.data = w.ToArray();
            v.num = v.data.Length;
            c.Send(v);
        }
    }
}
