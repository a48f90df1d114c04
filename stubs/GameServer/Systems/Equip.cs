// Stand-in for the game's server: wearing equipment and its enhancement: equip, unequip, strengthen, inlay, polish, suit, refine, mastery, inherit.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Equipment. Worn pieces are kept on the role (Equips, Pos = the EQUIP_POS slot, the goods
    /// row's EquipType) and sent in the player data's EQUIPMENT record. Equip and unequip answer
    /// with the bag messages MSGS2C_EQUIP / MSGS2C_UNEQUIP (20/54 type 2 / 3, NetManager.OnEquip /
    /// OnUnEuqip).
    /// </summary>
    public class Equip : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_EQUIP>();
                yield return Of<MSGC2S_UNEQUIP>();
                yield return Of<MSGC2S_QUESTUPGRADEINFO>();
                yield return Of<MSGC2S_UPGRADEGOODS>();
                yield return Of<MSGC2S_INLAYSTONE>();
                yield return Of<MSGC2S_EXTIRSTONE>();
                yield return Of<MSGC2S_POLISH_DRILL>();
                yield return Of<MSGC2S_POLISH_POS>();
                yield return Of<MSGC2S_INHERIT_GOODS>();
                yield return Of<MSGC2S_SUIT_RECAST>();
                yield return Of<MSGC2S_MISC_REFINE_LEVEL_UP>();
                yield return Of<MSGC2S_SPEC_LEVUEUP>();
                yield return Of<MSGC2S_UPGRADESTONE>();
                yield return Of<MSGC2S_ZHULING_LEVUEUP>();
            }
        }

        /// <summary>ECB_SPEC as Player.DeserializeZhuanJingSystem reads it: the foster level.</summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(role.FosterLevel);
            yield return (ECBINARYDATAWITHCLIENT.ECB_SPEC, w.ToArray());
        }

        /// <summary>The mastery currency is not in the player data's money record: it is sent on entering.</summary>
        public override void Entered(Client c)
        {
            Wallet.Gain(c, EMoneyList.EML_SPCE_GOLD, 0);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_EQUIP>())
                Wear(c, MySerializer.Deserialize<MSGC2S_EQUIP>(body).nGoodID);
            else if (m == Of<MSGC2S_UNEQUIP>())
                TakeOff(c, MySerializer.Deserialize<MSGC2S_UNEQUIP>(body).nGoodID);
            else if (m == Of<MSGC2S_QUESTUPGRADEINFO>())
                UpgradeInfo(c, Piece(c, MySerializer.Deserialize<MSGC2S_QUESTUPGRADEINFO>(body).goodid));
            else if (m == Of<MSGC2S_UPGRADEGOODS>())
                Upgrade(c, Piece(c, MySerializer.Deserialize<MSGC2S_UPGRADEGOODS>(body).goodid));
            else if (m == Of<MSGC2S_INLAYSTONE>())
            {
                MSGC2S_INLAYSTONE s = MySerializer.Deserialize<MSGC2S_INLAYSTONE>(body);
                Inlay(c, Piece(c, s.nEquipID), s.nHolePos, c.Role.Items.FirstOrDefault(i => i.Id == s.nStoneID));
            }
            else if (m == Of<MSGC2S_EXTIRSTONE>())
            {
                MSGC2S_EXTIRSTONE s = MySerializer.Deserialize<MSGC2S_EXTIRSTONE>(body);
                Inlay(c, Piece(c, s.nEquipID), s.nHolePos, null);
            }
            else if (m == Of<MSGC2S_POLISH_DRILL>())
                Drill(c, Piece(c, MySerializer.Deserialize<MSGC2S_POLISH_DRILL>(body).goodid));
            else if (m == Of<MSGC2S_POLISH_POS>())
                Polish(c, MySerializer.Deserialize<MSGC2S_POLISH_POS>(body));
            else if (m == Of<MSGC2S_INHERIT_GOODS>())
                Inherit(c, MySerializer.Deserialize<MSGC2S_INHERIT_GOODS>(body));
            else if (m == Of<MSGC2S_SUIT_RECAST>())
                Suit(c, MySerializer.Deserialize<MSGC2S_SUIT_RECAST>(body));
            else if (m == Of<MSGC2S_MISC_REFINE_LEVEL_UP>())
                Refine(c, MySerializer.Deserialize<MSGC2S_MISC_REFINE_LEVEL_UP>(body));
            else if (m == Of<MSGC2S_SPEC_LEVUEUP>())
                Mastery(c, MySerializer.Deserialize<MSGC2S_SPEC_LEVUEUP>(body).m_type);
            else if (m == Of<MSGC2S_UPGRADESTONE>())
                UpgradeGem(c, MySerializer.Deserialize<MSGC2S_UPGRADESTONE>(body));
            else if (m == Of<MSGC2S_ZHULING_LEVUEUP>())
                Foster(c);
            c.Save();
        }

        /// <summary>A worn piece of the role, or one in its bag; null when it has neither.</summary>
        private static ItemRecord Piece(Client c, uint id)
        {
            return c.Role.Equips.Concat(c.Role.Items).FirstOrDefault(i => i.Id == id);
        }

        /// <summary>The client's copy of an item took new properties: 20/59 type 2 MSGS2C_UPDATEGOODSPRO,
        /// its whole goods record (NetManager.GoodUpdate).</summary>
        public static void Update(Client c, ItemRecord item)
        {
            MSGS2C_UPDATEGOODSPRO update = new MSGS2C_UPDATEGOODSPRO();
            update.nPlayerID = c.Role.CharId;
            update.nGoodsID = item.Id;
            update.data = Bag.GoodsBytes(item);
            update.num = update.data.Length;
            c.Send(update);
        }

        /// <summary>The goodsupgrade row for a piece's next level (its slot, level + 1); null at the
        /// row's MaxUpgradeLevel or past the table.</summary>
        private static XElement NextLevel(Client c, ItemRecord item)
        {
            XElement row = Bag.Row(c, item.Name);
            int level = Bag.Prop(item, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
            if (row == null || level >= Tables.Int(row, "MaxUpgradeLevel"))
                return null;
            return c.Tables.Rows("goodsupgrade", "GoodsUp").FirstOrDefault(e => Tables.Int(e, "Pos") == Tables.Int(row, "EquipType") && Tables.Int(e, "Level") == level + 1);
        }

        /// <summary>
        /// The strengthen panel's info (20/59 type 1 MSGS2C_UPGRADEINFO → UIUpgrade.ShowUpgradeGoods):
        /// the next level, its gold cost and its MaxProfic from goodsupgrade; a piece with no next
        /// level shows as at its maximum (proficiency = max).
        /// </summary>
        private static void UpgradeInfo(Client c, ItemRecord item)
        {
            if (item == null)
                return;
            XElement next = NextLevel(c, item);
            MSGS2C_UPGRADEINFO info = new MSGS2C_UPGRADEINFO();
            info.nEquipID = item.Id;
            info.nDestLevel = Bag.Prop(item, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) + 1;
            info.nPriceType = (int)EMoneyList.EML_GOLD;
            info.nPrice = next == null ? 0 : Tables.Int(next, "NeedCoinNum");
            info.nMaxProfic = next == null ? 1 : Tables.Int(next, "MaxProfic");
            info.nCurProfic = next == null ? info.nMaxProfic : 0;
            info.data = new UpAddon[0];
            c.Send(info);
            Log.Info(c.Name, "strengthen info '" + item.Name + "': +" + (info.nDestLevel - 1) + (next == null ? " (max)" : ", next costs " + info.nPrice + " gold"));
        }

        /// <summary>Strengthen: the next level's gold is taken and the piece's level (EGAP_UPGRADE_LEVEL) goes up by one.</summary>
        private static void Upgrade(Client c, ItemRecord item)
        {
            XElement next = item == null ? null : NextLevel(c, item);
            int cost = next == null ? 0 : Tables.Int(next, "NeedCoinNum");
            if (next == null || cost > c.Role.Gold)
            {
                Log.Info(c.Name, "strengthen " + (item == null ? "of no item" : "'" + item.Name + "'") + ": at its maximum or too little gold (" + c.Role.Gold + "/" + cost + ")");
                return;
            }
            Wallet.Pay(c, EMoneyList.EML_GOLD, (uint)cost);
            Bag.SetProp(item, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL, Tables.Int(next, "Level"));
            Update(c, item);
            MSGS2C_UPGRADERESULT result = new MSGS2C_UPGRADERESULT();
            result.nPlayerID = c.Role.CharId;
            result.nGoodsID = item.Id;
            result.nResult = 1;
            c.Send(result);
            Log.Info(c.Name, "strengthened '" + item.Name + "' to +" + Tables.Int(next, "Level") + " for " + cost + " gold, " + c.Role.Gold + " left");
            UpgradeInfo(c, item);
        }

        /// <summary>
        /// Inlay (a gem given) or take out (none): the hole's inlay property (the inlay table's
        /// ServerVID for the hole) holds the gem's goods index. Inlaying takes one gem and the gem
        /// row's InlayGold; taking out gives the gem back for its UnInlayGold. Answered with the
        /// piece's update and 20/17 type 1 MSGS2C_INLAY_RESULT (NetManager.OnInlayResult).
        /// </summary>
        private static void Inlay(Client c, ItemRecord item, int hole, ItemRecord gem)
        {
            XElement holeRow = c.Tables.Rows("inlay", "InlayHole").FirstOrDefault(e => Tables.Int(e, "Pos") == hole);
            EGOODS_ADDON_PRO prop = (EGOODS_ADDON_PRO)(holeRow == null ? 0 : Tables.Int(holeRow, "ServerVID"));
            int held = item == null ? 0 : Bag.Prop(item, prop);
            XElement gemRow = gem != null ? Bag.Row(c, gem.Name) : Bag.RowByIndex(c, held);
            int cost = gemRow == null ? 0 : Tables.Int(gemRow, gem != null ? "InlayGold" : "UnInlayGold");
            if (item == null || gemRow == null || cost > c.Role.Gold || gem == null && Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0)
            {
                Log.Info(c.Name, (gem != null ? "inlay" : "take out") + " in hole " + hole + ": no piece, no gem or too little gold (" + c.Role.Gold + "/" + cost + ")");
                return;
            }
            Wallet.Pay(c, EMoneyList.EML_GOLD, (uint)cost);
            if (gem != null)
            {
                if (held != 0)
                    Bag.Give(c, (string)Bag.RowByIndex(c, held)?.Attribute("OrigName"), 1);
                Bag.Take(c, gem, 1);
                Bag.SetProp(item, prop, Tables.Int(gemRow, "Index"));
            }
            else
            {
                Bag.SetProp(item, prop, 0);
                Bag.Give(c, (string)gemRow.Attribute("OrigName"), 1);
            }
            Update(c, item);
            MSGS2C_INLAY_RESULT result = new MSGS2C_INLAY_RESULT();
            result.nOperType = (byte)(gem != null ? 1 : 2);
            result.nResult = 1;
            c.Send(result);
            Log.Info(c.Name, (gem != null ? "inlaid '" + gem.Name + "' in" : "took '" + (string)gemRow.Attribute("OrigName") + "' out of") + " hole " + hole + " of '" + item.Name + "' for " + cost + " gold");
        }

        /// <summary>
        /// Equip: the bag item goes to the slot of its row's EquipType (status 1); a piece already
        /// there goes to the bag slot the new one left (status 2, the swap).
        /// </summary>
        private static void Wear(Client c, uint id)
        {
            RoleRecord r = c.Role;
            ItemRecord item = r.Items.FirstOrDefault(i => i.Id == id);
            int pos = item == null ? 0 : Tables.Int(Bag.Row(c, item.Name) ?? new XElement("none"), "EquipType");
            MSGS2C_EQUIP answer = new MSGS2C_EQUIP();
            answer.nEquipID = (int)id;
            answer.nEquipPosType = pos;
            if (pos == 0)
            {
                c.Send(answer);
                Log.Info(c.Name, "equip " + id + ": not a piece of equipment in the bag");
                return;
            }
            ItemRecord old = r.Equips.FirstOrDefault(e => e.Pos == pos);
            r.Items.Remove(item);
            answer.nRemoveBackPackPosIndex = item.Pos;
            answer.nStatus = 1;
            if (old != null)
            {
                r.Equips.Remove(old);
                old.Pos = item.Pos;
                r.Items.Add(old);
                answer.nStatus = 2;
                answer.nUnequipID = (int)old.Id;
                answer.nAddBackPackPosIndex = old.Pos;
            }
            item.Pos = pos;
            r.Equips.Add(item);
            c.Send(answer);
            Log.Info(c.Name, "equipped '" + item.Name + "' in slot " + pos + (old != null ? ", '" + old.Name + "' back to the bag" : string.Empty));
        }

        /// <summary>Unequip: the piece goes to the first free bag slot (status 1); a full bag refuses (0).</summary>
        private static void TakeOff(Client c, uint id)
        {
            RoleRecord r = c.Role;
            ItemRecord item = r.Equips.FirstOrDefault(e => e.Id == id);
            int free = Bag.FreePos(r.Items, r.BagSize);
            MSGS2C_UNEQUIP answer = new MSGS2C_UNEQUIP();
            answer.nID = (int)id;
            if (item == null || free < 0)
            {
                c.Send(answer);
                Log.Info(c.Name, "unequip " + id + (item == null ? ": not worn" : ": bag full"));
                return;
            }
            answer.nStatus = 1;
            answer.nPos = item.Pos;
            answer.nBackPackIndex = free;
            r.Equips.Remove(item);
            item.Pos = free;
            r.Items.Add(item);
            c.Send(answer);
            Log.Info(c.Name, "unequipped '" + item.Name + "' from slot " + answer.nPos + " to bag slot " + free);
        }
    

        /// <summary>The properties a polish hole can hold (goodspolish Base), in table order.</summary>
        private static List<XElement> PolishProps(Client c)
        {
            return c.Tables.Rows("goodspolish", "Property").ToList();
        }

        /// <summary>The piece's polish properties (EGAP_PLSH_MIN..MAX), in its property order.</summary>
        private static List<ItemAddon> Polished(ItemRecord item)
        {
            return item.Addons.Where(a => a.Type > (int)EGOODS_ADDON_PRO.EGAP_PLSH_MIN && a.Type < (int)EGOODS_ADDON_PRO.EGAP_PLSH_MAX).ToList();
        }

        /// <summary>The first table property the piece does not hold yet, after the given one (cycling).</summary>
        private static XElement NextProp(Client c, ItemRecord item, int after)
        {
            List<XElement> props = PolishProps(c);
            int start = props.FindIndex(e => Tables.Int(e, "Type") == after) + 1;
            for (int i = 0; i < props.Count; i++)
            {
                XElement e = props[(start + i) % props.Count];
                if (Bag.Prop(item, (EGOODS_ADDON_PRO)Tables.Int(e, "Type")) == 0)
                    return e;
            }
            return null;
        }

        /// <summary>
        /// A new polish hole (EGAP_PLSH_HOLE + 1, up to the window's four) for the goodspolish
        /// OpenGemCost in gems (coupons when the gems are short, as the client allows); it takes
        /// the first table property the piece lacks, at the table's Value. Answered with the piece's
        /// update and 20/116 type 1 MSGS2C_POLISH_DRILL (NetManager.PosAddRecastMsg).
        /// </summary>
        private static void Drill(Client c, ItemRecord item)
        {
            XElement cost = c.Tables.Get("goodspolish")?.Element("Cost");
            int gems = cost == null ? 0 : Tables.Int(cost, "OpenGemCost");
            int holes = item == null ? 0 : Bag.Prop(item, EGOODS_ADDON_PRO.EGAP_PLSH_HOLE);
            XElement prop = item == null ? null : NextProp(c, item, 0);
            bool gem = c.Role.Gem >= gems;
            if (prop == null || holes >= 4 || !gem && c.Role.Coupons < gems)
            {
                Log.Info(c.Name, "polish hole: no piece, no free property, four holes or too few gems (" + c.Role.Gem + "/" + gems + ")");
                return;
            }
            Wallet.Pay(c, gem ? EMoneyList.EML_GEM : EMoneyList.EML_COUPONS, (uint)gems);
            Bag.SetProp(item, EGOODS_ADDON_PRO.EGAP_PLSH_HOLE, holes + 1);
            Bag.SetProp(item, (EGOODS_ADDON_PRO)Tables.Int(prop, "Type"), Tables.Int(prop, "Value"));
            Update(c, item);
            MSGS2C_POLISH_DRILL drill = new MSGS2C_POLISH_DRILL();
            drill.goodid = item.Id;
            drill.addon_prop = Tables.Int(prop, "Type");
            drill.addon_val = Tables.Int(prop, "Value");
            drill.addon_Num = holes + 1;
            c.Send(drill);
            Log.Info(c.Name, "polish hole " + (holes + 1) + " of '" + item.Name + "': property " + drill.addon_prop + " = " + drill.addon_val + " for " + gems + " gems");
        }

        /// <summary>
        /// Polish: for the number of locked properties the goodspolish List row gives the recast
        /// stones (and with usegem the gems) it takes; each unlocked property becomes the next table
        /// property the piece lacks, at the table's Value (the real server's roll is random; the
        /// stand-in takes the table's order). Answered with the piece's update and 20/116 type 2
        /// MSGS2C_POLISH_GOODS (UIRefine redraws it).
        /// </summary>
        private static void Polish(Client c, MSGC2S_POLISH_POS m)
        {
            ItemRecord item = Piece(c, m.goodid);
            List<int> locks = new[] { m.lockindex1, m.lockindex2, m.lockindex3 }.Where(l => l != 0).ToList();
            XElement cost = c.Tables.Get("goodspolish")?.Element("Cost");
            XElement row = cost?.Elements("List").FirstOrDefault(e => Tables.Int(e, "LockNum") == locks.Count);
            XElement stuff = cost == null ? null : Bag.RowByIndex(c, Tables.Int(cost, "StuffID"));
            int stones = row == null ? 0 : Tables.Int(row, "StuffCount");
            int gems = row == null || m.usegem == 0 ? 0 : Tables.Int(row, "GemCost");
            if (item == null || row == null || stuff == null || Polished(item).Count == 0 || Bag.Count(c, (string)stuff.Attribute("OrigName")) < stones || c.Role.Gem < gems)
            {
                Log.Info(c.Name, "polish " + m.goodid + ": no polished piece or too few stones or gems");
                return;
            }
            Bag.TakeByName(c, (string)stuff.Attribute("OrigName"), stones);
            if (gems > 0)
                Wallet.Pay(c, EMoneyList.EML_GEM, (uint)gems);
            foreach (ItemAddon a in Polished(item).Where(a => !locks.Contains(a.Type)))
            {
                XElement next = NextProp(c, item, a.Type);
                if (next == null)
                    continue;
                item.Addons.Remove(a);
                Bag.SetProp(item, (EGOODS_ADDON_PRO)Tables.Int(next, "Type"), Tables.Int(next, "Value"));
            }
            Update(c, item);
            c.Send(new MSGS2C_POLISH_GOODS());
            Log.Info(c.Name, "polished '" + item.Name + "' (" + locks.Count + " locked) for " + stones + " stones, " + gems + " gems: " + string.Join(", ", Polished(item).Select(a => a.Type + "=" + a.Value)));
        }

        /// <summary>
        /// Inherit: the piece asked for (src) takes over the chosen kinds of enhancement of the other
        /// (dst), which loses them: strengthen level, gems in holes, polish holes and properties,
        /// suit. As UIRefine uses it: a piece with polish holes and no properties takes another's
        /// and is then polished on. Answered with both pieces' updates and 20/94 type 1
        /// MSGS2C_INHERIT_RESULT (UIEquipment.showRefineTip).
        /// </summary>
        private static void Inherit(Client c, MSGC2S_INHERIT_GOODS m)
        {
            ItemRecord to = Piece(c, m.srcgoodsid), from = Piece(c, m.dstgoodsid);
            if (to == null || from == null || to == from)
            {
                Log.Info(c.Name, "inherit " + m.dstgoodsid + " to " + m.srcgoodsid + ": not two pieces of the role");
                return;
            }
            List<ItemAddon> moved = from.Addons.Where(a =>
                m.isupgrade != 0 && a.Type == (int)EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL
                || m.isinlay != 0 && c.Tables.Rows("inlay", "InlayHole").Any(h => Tables.Int(h, "ServerVID") == a.Type)
                || m.ispolish != 0 && (a.Type == (int)EGOODS_ADDON_PRO.EGAP_PLSH_HOLE || a.Type > (int)EGOODS_ADDON_PRO.EGAP_PLSH_MIN && a.Type < (int)EGOODS_ADDON_PRO.EGAP_PLSH_MAX)
                || m.issuit != 0 && a.Type == (int)EGOODS_ADDON_PRO.EGAP_SUITID).ToList();
            foreach (ItemAddon a in moved)
            {
                from.Addons.Remove(a);
                Bag.SetProp(to, (EGOODS_ADDON_PRO)a.Type, a.Value);
            }
            Update(c, from);
            Update(c, to);
            c.Send(new MSGS2C_INHERIT_RESULT());
            Log.Info(c.Name, "'" + to.Name + "' inherited " + moved.Count + " properties of '" + from.Name + "'");
        }
    

        /// <summary>
        /// Suit: for the suit tab (nType) the suit table's Cost row of the piece's slot and the
        /// role's class names the goods, its Base row for the piece's tier how many; they are taken
        /// and the piece's EGAP_SUITID becomes the goods row's SuitID of that tab (SuitID1, 2...).
        /// Answered with the piece's update and 20/83 type 1 MSGS2C_SUIT_RECAST (UIEquipSuit.ShowMakeEnd).
        /// </summary>
        private static void Suit(Client c, MSGC2S_SUIT_RECAST m)
        {
            ItemRecord item = Piece(c, m.nGoodID);
            XElement row = item == null ? null : Bag.Row(c, item.Name);
            XElement tab = c.Tables.Rows("suit", "BaseType").FirstOrDefault(e => Tables.Int(e, "Type") == m.nType);
            XElement cost = tab?.Elements("Cost").FirstOrDefault(e => row != null && Tables.Int(e, "Pos") == Tables.Int(row, "EquipType"));
            XElement occ = cost?.Elements("List").FirstOrDefault(e => Tables.Int(e, "Occ") == c.Role.Occupation);
            XElement counts = tab?.Elements("Base").Where(e => cost != null && Tables.Int(e, "Index") == Tables.Int(cost, "BaseIndex"))
                .SelectMany(e => e.Elements("List")).FirstOrDefault(e => Tables.Int(e, "StepLv") == Tables.Int(row, "StepLv"));
            int suit = row == null ? 0 : Tables.Int(row, "SuitID" + m.nType);
            List<(string Name, int Count)> stuff = new List<(string, int)>();
            for (int i = 1; occ != null && counts != null && i <= 3; i++)
            {
                XElement goods = Bag.RowByIndex(c, Tables.Int(occ, "StuffID" + i));
                if (goods != null && Tables.Int(counts, "StuffCount" + i) > 0)
                    stuff.Add(((string)goods.Attribute("OrigName"), Tables.Int(counts, "StuffCount" + i)));
            }
            if (suit == 0 || counts == null || stuff.Any(s => Bag.Count(c, s.Name) < s.Count))
            {
                Log.Info(c.Name, "suit " + m.nType + " for " + m.nGoodID + ": no such piece or suit, or too few goods");
                return;
            }
            foreach ((string Name, int Count) s in stuff)
                Bag.TakeByName(c, s.Name, s.Count);
            Bag.SetProp(item, EGOODS_ADDON_PRO.EGAP_SUITID, suit);
            Update(c, item);
            MSGS2C_SUIT_RECAST done = new MSGS2C_SUIT_RECAST();
            done.nGoodID = item.Id;
            c.Send(done);
            Log.Info(c.Name, "'" + item.Name + "' took suit " + suit + " for " + string.Join(", ", stuff.Select(s => s.Count + " " + s.Name)));
        }
    

        /// <summary>
        /// Refine: the jinglian row of the piece's slot and the track (nType 1 gear, 2 gems) gives,
        /// for the piece's level on that track (EGAP_REFINE_LEVEL_EQUIP / _GEM), the goods and count
        /// it takes; the level goes up by one (the row's success rate is the real server's roll; the
        /// stand-in succeeds). Answered with the piece's update and 20/77 type 109
        /// MSGS2C_MISC_REFINE_LEVEL_UP {1} (UISagecraft redraws).
        /// </summary>
        private static void Refine(Client c, MSGC2S_MISC_REFINE_LEVEL_UP m)
        {
            ItemRecord item = Piece(c, m.nGoodsID);
            XElement row = item == null ? null : Bag.Row(c, item.Name);
            XElement track = c.Tables.Rows("jinglian", "RefineInfo").FirstOrDefault(e => row != null && Tables.Int(e, "pos") == Tables.Int(row, "EquipType") && Tables.Int(e, "type") == m.nType);
            EGOODS_ADDON_PRO prop = m.nType == 1 ? EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_EQUIP : EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_GEM;
            int level = item == null ? 0 : Bag.Prop(item, prop);
            XElement cost = track?.Elements("Level").FirstOrDefault(e => Tables.Int(e, "level") == level);
            XElement stuff = cost == null ? null : Bag.RowByIndex(c, Tables.Int(cost, "costGoodsID"));
            if (stuff == null || level >= Tables.Int(track, "maxLevel") || Bag.Count(c, (string)stuff.Attribute("OrigName")) < Tables.Int(cost, "costNum"))
            {
                Log.Info(c.Name, "refine track " + m.nType + " of " + m.nGoodsID + ": no such piece or track, at its highest level or too few goods");
                return;
            }
            Bag.TakeByName(c, (string)stuff.Attribute("OrigName"), Tables.Int(cost, "costNum"));
            Bag.SetProp(item, prop, level + 1);
            Update(c, item);
            MSGS2C_MISC_REFINE_LEVEL_UP done = new MSGS2C_MISC_REFINE_LEVEL_UP();
            done.nResult = 1;
            c.Send(done);
            Log.Info(c.Name, "refined track " + m.nType + " of '" + item.Name + "' to level " + (level + 1) + " for " + Tables.Int(cost, "costNum") + " " + (string)stuff.Attribute("OrigName"));
        }
    

        /// <summary>
        /// Mastery: the worn piece of that slot (m_type, the goods' EquipType); the zhuanjing type's
        /// ZjLevel row for its mastery level (EGAP_SPEC_LEVEL) gives the mastery currency it costs
        /// (needValue, as the tab shows it); the level goes up by one, to the type's curMaxLv.
        /// Answered with the piece's update and 20/131 type 2 MSG_LOGIC2C_SPEC_LEVEUP (UIMastery redraws).
        /// </summary>
        private static void Mastery(Client c, int slot)
        {
            ItemRecord item = c.Role.Equips.FirstOrDefault(e => e.Pos == slot);
            XElement type = c.Tables.Rows("zhuanjing", "zhuanjingType").FirstOrDefault(e => Tables.Int(e, "Type") == slot);
            int level = item == null ? 0 : Bag.Prop(item, EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL);
            XElement row = type?.Elements("ZjLevel").FirstOrDefault(e => Tables.Int(e, "id") == level);
            uint cost = row == null ? 0 : (uint)Tables.Int(row, "needValue");
            if (item == null || row == null || level >= Tables.Int(type, "curMaxLv") || c.Role.SpecGold < cost)
            {
                Log.Info(c.Name, "mastery of slot " + slot + ": nothing worn, no such type, at its highest level or too little (" + c.Role.SpecGold + "/" + cost + ")");
                return;
            }
            Wallet.Pay(c, EMoneyList.EML_SPCE_GOLD, cost);
            Bag.SetProp(item, EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL, level + 1);
            Update(c, item);
            c.Send(new MSG_LOGIC2C_SPEC_LEVEUP());
            Log.Info(c.Name, "mastery of '" + item.Name + "' to level " + (level + 1) + " for " + cost + ", " + c.Role.SpecGold + " left");
        }

        /// <summary>
        /// Gem upgrade: the inlay table's InlayUp row whose Sourse is the gem in that hole and whose Target was
        /// asked costs its Gem gems (as UIInlayUp checks); the hole then holds the Target. Answered with the
        /// piece's update and 20/17 type 1 MSGS2C_INLAY_RESULT {3, 1}.
        /// </summary>
        private static void UpgradeGem(Client c, MSGC2S_UPGRADESTONE m)
        {
            ItemRecord item = Piece(c, m.nEquipID);
            XElement holeRow = c.Tables.Row("inlay", "InlayHole", "Pos", m.nHolePos);
            EGOODS_ADDON_PRO prop = (EGOODS_ADDON_PRO)(holeRow == null ? 0 : Tables.Int(holeRow, "ServerVID"));
            int held = item == null ? 0 : Bag.Prop(item, prop);
            XElement up = c.Tables.Rows("inlay", "InlayUp").FirstOrDefault(e => held != 0 && Tables.Int(e, "Sourse") == held && Tables.Int(e, "Target") == m.nTargetID);
            if (up == null || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(up, "Gem")))
            {
                Log.Info(c.Name, "gem upgrade in hole " + m.nHolePos + ": no such gem or upgrade, or too few gems (" + c.Role.Gem + ")");
                return;
            }
            Bag.SetProp(item, prop, (int)m.nTargetID);
            Update(c, item);
            MSGS2C_INLAY_RESULT result = new MSGS2C_INLAY_RESULT();
            result.nOperType = 3;
            result.nResult = 1;
            c.Send(result);
            Log.Info(c.Name, "gem " + held + " in hole " + m.nHolePos + " of '" + item.Name + "' upgraded to " + m.nTargetID + " for " + Tables.Int(up, "Gem") + " gems, " + c.Role.Gem + " left");
        }

        /// <summary>
        /// Fostering: the zhuanjing HULingInfo row of the role's foster level costs its needNum of the mastery
        /// currency (as UIZJFoster checks), below MaxLevel; the level goes up by one, 20/131 type 1
        /// MSG_LOGIC2C_ZHULING_LEVEUP {level}.
        /// </summary>
        private static void Foster(Client c)
        {
            XElement info = c.Tables.Rows("zhuanjing", "HULingInfo").FirstOrDefault();
            XElement row = Tables.Child(info, "HuLing", "level", c.Role.FosterLevel);
            if (row == null || c.Role.FosterLevel >= Tables.Int(info, "MaxLevel") || !Wallet.Pay(c, EMoneyList.EML_SPCE_GOLD, (uint)Tables.Int(row, "needNum")))
            {
                Log.Info(c.Name, "foster level " + c.Role.FosterLevel + ": at its highest or too little mastery currency (" + c.Role.SpecGold + ")");
                return;
            }
            c.Role.FosterLevel++;
            c.Send(new MSG_LOGIC2C_ZHULING_LEVEUP { levuep = c.Role.FosterLevel });
            Log.Info(c.Name, "foster to level " + c.Role.FosterLevel + " for " + Tables.Int(row, "needNum") + ", " + c.Role.SpecGold + " left");
        }
    }
}
