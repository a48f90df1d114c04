// Stand-in for the game's server: the role's fashion (UIRoleFashion), the pieces it owns and wears.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The fashion pieces a role owns (index -> star) and wears (slot -> index), sent as ECB_NEWFASHION. Buying
    /// (MSGC2S_NEWFASHION_BUY) a piece newfashion lists as CanBuy takes its Price in its PriceType money; a piece
    /// not owned yet is owned at once at star 1 (answered as a rank-up), one owned already comes as its goods
    /// (GoodsIndex) into the bag: the goods a star-up (RANKUP: the RankUp row's NeedCount) or a decompose takes
    /// (DECOMPOSE: a piece at its top star gives its Exp to the fashion's extra level, ExtraProp NeedExp a level).
    /// Wearing an owned piece (MSGC2S_NEWFASHION_WEAR) puts it in its EPos slot; taking it off (UNDRESS) empties the slot.
    /// </summary>
    public class FashionSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_NEWFASHION_BUY>();
                yield return Of<MSGC2S_NEWFASHION_WEAR>();
                yield return Of<MSGC2S_NEWFASHION_UNDRESS>();
                yield return Of<MSGC2S_NEWFASHION_RANKUP>();
                yield return Of<MSGC2S_NEWFASHION_DECOMPOSE>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(role.FashionLevel);
            w.Int(role.FashionExp);
            w.Int(role.Fashions.Count);
            foreach (KeyValuePair<uint, int> f in role.Fashions)
            {
                w.UInt(f.Key);
                w.Int(f.Value);
            }
            w.Int(role.FashionWorn.Count);
            foreach (KeyValuePair<int, uint> f in role.FashionWorn)
            {
                w.Byte((byte)f.Key);
                w.UInt(f.Value);
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_NEWFASHION, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
            if ((param, type) == Of<MSGC2S_NEWFASHION_DECOMPOSE>())
            {
                Decompose(c, MySerializer.Deserialize<MSGC2S_NEWFASHION_DECOMPOSE>(body).fasions);
                return;
            }
            uint index = MySerializer.Deserialize<MSGC2S_NEWFASHION_BUY>(body).index;
            XElement row = c.Tables.Rows("newfashion", "Fashion").FirstOrDefault(e => Tables.Int(e, "Index") == index);
            if (row == null)
            {
                Log.Info(c.Name, "fashion " + index + ": not in newfashion");
                return;
            }
            int pos = Tables.Int(row, "EPos");
            string piece = (string)Bag.RowByIndex(c, Tables.Int(row, "GoodsIndex"))?.Attribute("OrigName");
            bool owned = r.Fashions.TryGetValue(index, out int star);
            if ((param, type) == Of<MSGC2S_NEWFASHION_BUY>())
            {
                if (Tables.Int(row, "CanBuy") != 1 || owned && (piece == null || Bag.FreePos(r.Items, r.BagSize) < 0)
                    || !Wallet.Pay(c, (EMoneyList)Tables.Int(row, "PriceType"), (uint)Tables.Int(row, "Price")))
                {
                    Log.Info(c.Name, "fashion " + index + ": not bought");
                    return;
                }
                Log.Info(c.Name, "fashion " + index + (owned ? " piece" : "") + " bought for " + Tables.Int(row, "Price") + " " + (EMoneyList)Tables.Int(row, "PriceType"));
                if (owned)
                    Bag.Give(c, piece, 1);
                else
                {
                    r.Fashions[index] = 1;
                    c.Send(new MSGS2C_NEWFASHION_RANKUP { index = index, star = 1 });
                }
            }
            else if ((param, type) == Of<MSGC2S_NEWFASHION_RANKUP>())
            {
                XElement next = Tables.Child(row, "RankUp", "Star", star + 1);
                if (next == null || !Bag.TakeByName(c, piece, Tables.Int(next, "NeedCount")))
                {
                    Log.Info(c.Name, "fashion " + index + " star " + star + ": at its top star or too few pieces (" + Bag.Count(c, piece) + ")");
                    return;
                }
                r.Fashions[index] = star + 1;
                Log.Info(c.Name, "fashion " + index + " to star " + (star + 1) + " for " + Tables.Int(next, "NeedCount") + " " + piece);
                c.Send(new MSGS2C_NEWFASHION_RANKUP { index = index, star = star + 1 });
            }
            else
            {
                bool wear = (param, type) == Of<MSGC2S_NEWFASHION_WEAR>();
                if (!r.Fashions.ContainsKey(index) || !wear && (!r.FashionWorn.TryGetValue(pos, out uint worn) || worn != index))
                {
                    Log.Info(c.Name, "fashion " + index + ": not owned or not worn");
                    return;
                }
                r.FashionWorn[pos] = wear ? index : 0;
                Log.Info(c.Name, "fashion slot " + pos + ": " + r.FashionWorn[pos]);
                c.Send(new MSGS2C_NEWFASHION_WEAR { epos = pos, index = r.FashionWorn[pos] });
            }
            c.Save();
        }

        /// <summary>
        /// Each bag item named that is a fashion's goods (GoodsIndex) whose piece is owned at its top star or is
        /// of another occupation (as Player.CanFashionDecompos lists them) is taken for its Exp; the extra level
        /// rises while the experience reaches the next ExtraProp row's NeedExp. 20/119 type 3 {level, experience}.
        /// </summary>
        private static void Decompose(Client c, uint[] ids)
        {
            RoleRecord r = c.Role;
            int gain = 0;
            foreach (ItemRecord item in r.Items.Where(i => ids.Contains(i.Id)).ToList())
            {
                int goods = Tables.Int(Bag.Row(c, item.Name) ?? new XElement("none"), "Index");
                XElement row = c.Tables.Rows("newfashion", "Fashion").FirstOrDefault(e => Tables.Int(e, "GoodsIndex") == goods);
                if (row == null)
                    continue;
                int occ = Tables.Int(row, "Occ");
                bool top = r.Fashions.GetValueOrDefault((uint)Tables.Int(row, "Index")) >= row.Elements("RankUp").Select(e => Tables.Int(e, "Star")).DefaultIfEmpty(0).Max();
                if (!top && (occ == 0 || occ == r.Occupation))
                    continue;
                gain += Tables.Int(row, "Exp") * item.Amount;
                Bag.Take(c, item, item.Amount);
            }
            if (gain == 0)
            {
                Log.Info(c.Name, "fashion decompose: nothing to decompose");
                return;
            }
            r.FashionExp += gain;
            XElement next;
            while ((next = c.Tables.Row("newfashion", "ExtraProp", "Level", r.FashionLevel + 1)) != null && r.FashionExp >= Tables.Int(next, "NeedExp"))
            {
                r.FashionExp -= Tables.Int(next, "NeedExp");
                r.FashionLevel++;
            }
            c.Save();
            c.Send(new MSGS2C_NEWFASHION_EXTRAEXP { level = r.FashionLevel, exp = r.FashionExp });
            Log.Info(c.Name, "fashion decompose gave " + gain + " experience: extra level " + r.FashionLevel + ", " + r.FashionExp);
        }
    }
}
