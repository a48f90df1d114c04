// Stand-in for the game's server: the shops (MSGC2S_SHOPOPEN, MSGC2S_SHOPBUY; jobs.md 53), buying an item past its time again (MSGC2S_MISC_GOODS_REBUY) and what the commerce systems share: their setup (Setup/commerce.xml) and goods into the bag.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Shops. Opening one (21/1 type 28 {shop id}; 0 the bag's own shop, others UIShop's tabs and
    /// the lottery's shop) answers MSGS2C_SHOPOPEN (20/1 type 68) with the goods the server's setup
    /// gives that shop (Setup/commerce.xml; the client ships no table of them). Buying (21/1 type 202
    /// {shop, goods slot, goods index, amount}) takes the price times the amount in the goods' currency
    /// (<see cref="Wallet"/>), puts the goods in the bag and answers MSGS2C_SHOPBUY (20/1 type 216).
    /// </summary>
    public class Shop : GameSystem
    {
        /// <summary>PLAYER_EXTEND_ID.PEI_PACKET: the bag.</summary>
        private const uint Bag = 1;

        private static readonly Lazy<XElement> setup = new Lazy<XElement>(() =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Setup", "commerce.xml")).Root);

        /// <summary>The commerce setup's elements of that name, in order.</summary>
        public static IEnumerable<XElement> Setup(string name)
        {
            return setup.Value.Elements(name);
        }

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_SHOPOPEN>();
                yield return Of<MSGC2S_SHOPBUY>();
                yield return Of<MSGC2S_MISC_GOODS_REBUY>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, (int)type) == Of<MSGC2S_SHOPOPEN>())
            {
                int id = MySerializer.Deserialize<MSGC2S_SHOPOPEN>(body).nShopID;
                XElement shop = Find(id);
                MSGS2C_SHOPOPEN open = new MSGS2C_SHOPOPEN();
                open.nShopID = id;
                open.lMainPriceType1 = (byte)Tables.Int(shop, "PriceType1");
                open.lMainPriceType2 = (byte)Tables.Int(shop, "PriceType2");
                open.lDefaultContainer = (byte)Bag;
                open.stags = Enumerable.Range(0, 5).Select(i => new ShopTag()).ToArray();
                open.goods = shop.Elements("Goods").Select((g, i) => new ShopGoods
                {
                    nTableID = id,
                    lIdx = (byte)i,
                    dwGoodsIndex = (uint)Tables.Int(g, "Goods"),
                    buyNum = (uint)Tables.Int(g, "Count"),
                    lPriceType = (byte)Tables.Int(g, "PriceType"),
                    dwPrice = (uint)Tables.Int(g, "Price"),
                    nNum = -1,
                }).ToArray();
                open.num = open.goods.Length;
                c.Send(open);
                Log.Info(c.Name, "shop " + id + ": " + open.num + " goods");
                return;
            }
            if ((param, (int)type) == Of<MSGC2S_MISC_GOODS_REBUY>())
            {
                Rebuy(c, MySerializer.Deserialize<MSGC2S_MISC_GOODS_REBUY>(body).nGoodID);
                return;
            }
            MSGC2S_SHOPBUY m = MySerializer.Deserialize<MSGC2S_SHOPBUY>(body);
            XElement goods = Find(m.nShopID).Elements("Goods").ElementAtOrDefault(m.ucIdx);
            if (goods == null || Tables.Int(goods, "Goods") != m.dwIdx)
            {
                Log.Info(c.Name, "shop " + m.nShopID + " sells no goods " + m.dwIdx + " at " + m.ucIdx);
                return;
            }
            if (!Buy(c, goods, (int)m.unAmount, Tables.Int(goods, "Price")))
                return;
            c.Send(new MSGS2C_SHOPBUY());
        }

        /// <summary>
        /// Buying again (UIRebuyGood, from the tip of an item past its time, EGAP_ACTUAL_TIMEOUT): the
        /// item's goods row's XFCost gems (as the window asks) take it out of the bag for a new item of
        /// the row's RebuyGIndex goods (its own when 0), with no time limit.
        /// </summary>
        private static void Rebuy(Client c, uint id)
        {
            ItemRecord item = c.Role.Items.FirstOrDefault(i => i.Id == id);
            XElement row = item == null ? null : c.Tables.Rows("goods", "GoodAttr").FirstOrDefault(e => (string)e.Attribute("OrigName") == item.Name);
            ItemAddon end = item?.Addons.FirstOrDefault(a => a.Type == (int)EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            XElement again = row == null ? null : c.Tables.Row("goods", "GoodAttr", "Index", Tables.Int(row, "RebuyGIndex") == 0 ? Tables.Int(row, "Index") : Tables.Int(row, "RebuyGIndex"));
            if (end == null || end.Value > DateTimeOffset.UtcNow.ToUnixTimeSeconds() || again == null || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(row, "XFCost")))
            {
                Log.Info(c.Name, "buy again item " + id + ": not an item past its time or too few gems");
                return;
            }
            Take(c, new[] { item }, item.Amount);
            ToBag(c, (string)again.Attribute("OrigName"), 1);
            c.Save();
            Log.Info(c.Name, "bought again '" + item.Name + "' for " + Tables.Int(row, "XFCost") + " gems: a new '" + (string)again.Attribute("OrigName") + "'");
        }

        /// <summary>The setup of that shop (an empty one when the setup has none).</summary>
        private static XElement Find(int id)
        {
            return Setup("Shop").FirstOrDefault(s => Tables.Int(s, "Id") == id) ?? new XElement("Shop");
        }

        /// <summary>
        /// Takes price × amount of the goods row's PriceType and gives Count × amount of its Goods;
        /// false (nothing changed) when the role has less money or the bag has no free slot.
        /// </summary>
        public static bool Buy(Client c, XElement goods, int amount, int price)
        {
            EMoneyList currency = (EMoneyList)Tables.Int(goods, "PriceType");
            uint cost = (uint)(price * amount);
            XElement row = c.Tables.Row("goods", "GoodAttr", "Index", Tables.Int(goods, "Goods"));
            if (row == null || amount <= 0 || FreePos(c.Role) < 0 || !Wallet.Pay(c, currency, cost))
            {
                Log.Info(c.Name, "buy " + amount + " x goods " + Tables.Int(goods, "Goods") + " for " + cost + " of " + currency + ": refused (have " + Wallet.Have(c.Role, currency) + ")");
                return false;
            }
            ToBag(c, (string)row.Attribute("OrigName"), Tables.Int(goods, "Count") * amount);
            c.Save();
            Log.Info(c.Name, "bought " + amount + " x goods " + Tables.Int(goods, "Goods") + " for " + cost + " of " + currency + ", " + Wallet.Have(c.Role, currency) + " left");
            return true;
        }

        /// <summary>The role's first free bag slot, -1 when the bag is full.</summary>
        public static int FreePos(RoleRecord r)
        {
            return Enumerable.Range(0, r.BagSize).Where(p => !r.Items.Any(i => i.Pos == p)).DefaultIfEmpty(-1).First();
        }

        /// <summary>Takes n from those bag stacks (the client is told each stack's new amount, or its removal); false (nothing taken) when they hold fewer.</summary>
        public static bool Take(Client c, IEnumerable<ItemRecord> from, int n)
        {
            List<ItemRecord> stacks = from.ToList();
            if (stacks.Sum(i => i.Amount) < n)
                return false;
            foreach (ItemRecord item in stacks)
            {
                int t = Math.Min(n, item.Amount);
                if (t == 0)
                    break;
                item.Amount -= t;
                n -= t;
                if (item.Amount > 0)
                {
                    MSGS2C_AMOUNTCHANGED amount = new MSGS2C_AMOUNTCHANGED();
                    amount.nContainerType = Bag;
                    amount.nID = item.Id;
                    amount.nAmount = (uint)item.Amount;
                    c.Send(amount);
                    continue;
                }
                c.Role.Items.Remove(item);
                MSGS2C_REMOVEGOOD remove = new MSGS2C_REMOVEGOOD();
                remove.nContainerType = Bag;
                remove.nID = item.Id;
                c.Send(remove);
            }
            return true;
        }

        /// <summary>Puts a new item of that goods at the first free bag slot and sends it to the client's bag.</summary>
        public static ItemRecord ToBag(Client c, string name, int amount)
        {
            RoleRecord r = c.Role;
            ItemRecord item = new ItemRecord { Id = r.Items.Select(i => i.Id).DefaultIfEmpty(0u).Max() + 1, Pos = FreePos(r), Name = name, Amount = amount };
            r.Items.Add(item);
            MSGS2C_ADDGOOD add = new MSGS2C_ADDGOOD();
            add.nContainerType = Bag;
            add.girdIndex = item.Pos;
            RecordWriter w = new RecordWriter();
            PlayerData.Goods(w, item);
            add.data = w.ToArray();
            add.num = add.data.Length;
            c.Send(add);
            return item;
        }
    }
}
