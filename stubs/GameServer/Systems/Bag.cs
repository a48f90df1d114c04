// Stand-in for the game's server: the bag's item handling: use, sell, depot, decompose, expand; the bag and money changes the other item systems share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Bag and depot. Items are kept on the role (Items, Depot); each change is sent as the bag
    /// message the client's NetManager.OnPackeg reads (20/54: 1 add, 4 amount, 5 remove, 9 size,
    /// 11 depot add, 12 depot open) and money as MSGS2C_SCRIPT_CHANGE_MONEYPRO (20/55 type 9).
    /// Goods rows come from the client's goods table, found by OrigName (the item's Name).
    /// </summary>
    public class Bag : GameSystem
    {
        /// <summary>Depot slots: the client's data has no table for them.</summary>
        public const int DepotSize = 40;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_USEGOOD>();
                yield return Of<MSGC2S_SHOPSELL>();
                yield return Of<MSGC2S_SHOPMUTISELL>();
                yield return Of<MSGC2S_DEPOT_OPEN>();
                yield return Of<MSGC2S_DEPOT_IN>();
                yield return Of<MSGC2S_DEPOT_OUT>();
                yield return Of<MSGC2S_DECOMPOSE_OPT>();
                yield return Of<MSGC2S_CONTAINER_EXPAND>();
                yield return Of<MSGC2S_CLEARUPPACKET>();
                yield return Of<MSGC2S_SPLITGOOD>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_USEGOOD>())
                Use(c, MySerializer.Deserialize<MSGC2S_USEGOOD>(body));
            else if (m == Of<MSGC2S_SHOPSELL>())
            {
                MSGC2S_SHOPSELL s = MySerializer.Deserialize<MSGC2S_SHOPSELL>(body);
                Sell(c, s.nGoodsID, (int)s.nGoodsNum);
            }
            else if (m == Of<MSGC2S_SHOPMUTISELL>())
            {
                MSGC2S_SHOPMUTISELL s = MySerializer.Deserialize<MSGC2S_SHOPMUTISELL>(body);
                foreach (uint id in s.nGoodsID.Take((int)s.num))
                    Sell(c, id, int.MaxValue);
            }
            else if (m == Of<MSGC2S_DEPOT_OPEN>())
                OpenDepot(c);
            else if (m == Of<MSGC2S_DEPOT_IN>())
                DepotIn(c, MySerializer.Deserialize<MSGC2S_DEPOT_IN>(body).nGoodID);
            else if (m == Of<MSGC2S_DEPOT_OUT>())
                DepotOut(c, MySerializer.Deserialize<MSGC2S_DEPOT_OUT>(body).nGoodID);
            else if (m == Of<MSGC2S_DECOMPOSE_OPT>())
            {
                MSGC2S_DECOMPOSE_OPT d = MySerializer.Deserialize<MSGC2S_DECOMPOSE_OPT>(body);
                foreach (uint id in d.data.Take((int)d.num))
                    Decompose(c, id);
            }
            else if (m == Of<MSGC2S_CLEARUPPACKET>())
                SortOut(c, MySerializer.Deserialize<MSGC2S_CLEARUPPACKET>(body).nType == (byte)PLAYER_EXTEND_ID.PE_STORE);
            else if (m == Of<MSGC2S_SPLITGOOD>())
                Split(c, MySerializer.Deserialize<MSGC2S_SPLITGOOD>(body));
            else
                Expand(c, MySerializer.Deserialize<MSGC2S_CONTAINER_EXPAND>(body));
            c.Save();
        }

        /// <summary>
        /// Use: the goods row's restore properties (EGAP_RESTORE_HP/MP, per item used) go onto the
        /// role's hit and mana points, capped at their maximum, and its EGAP_RESTORE_HP_RECHARGE into
        /// the health reserve (HpPool); the items are taken. A rune goods becomes an elemental rune
        /// (EleSkill.Use). Goods with none of these (a box's contents are the server's setup) are
        /// refused (cResult 0).
        /// </summary>
        private static void Use(Client c, MSGC2S_USEGOOD m)
        {
            RoleRecord r = c.Role;
            ItemRecord item = r.Items.FirstOrDefault(i => i.Id == m.nGoodID);
            XElement row = item == null ? null : Row(c, item.Name);
            int hp = Addon(row, EGOODS_ADDON_PRO.EGAP_RESTORE_HP), mp = Addon(row, EGOODS_ADDON_PRO.EGAP_RESTORE_MP), reserve = Addon(row, EGOODS_ADDON_PRO.EGAP_RESTORE_HP_RECHARGE);
            MSGS2C_PLAYERUSEGOOD answer = new MSGS2C_PLAYERUSEGOOD();
            answer.nPlayerID = (int)r.CharId;
            answer.unGoodIndex = (uint)Tables.Int(row ?? new XElement("none"), "Index");
            if (item != null && EleSkill.Use(c, item, row))
            {
                answer.cResult = (byte)GOODSOPRET_RESULT.GOODSOPRET_SUCCESS;
                c.Send(answer);
                return;
            }
            if (hp == 0 && mp == 0 && reserve == 0)
            {
                c.Send(answer);
                Log.Info(c.Name, "use item " + m.nGoodID + (item == null ? ": not in the bag" : " '" + item.Name + "': no effect the server applies"));
                return;
            }
            int n = Math.Min(Math.Max(m.num, 1), item.Amount);
            r.Hp = Math.Min(r.MaxHp, r.Hp + (ulong)(hp * n));
            r.Mp = Math.Min(r.MaxMp, r.Mp + (uint)(mp * n));
            Take(c, item, n);
            answer.cResult = (byte)GOODSOPRET_RESULT.GOODSOPRET_SUCCESS;
            answer.qUseTime = (uint)Clock.Unix.ToUnixTimeSeconds();
            c.Send(answer);
            Restore(c);
            Log.Info(c.Name, "used " + n + " '" + item.Name + "': hp " + r.Hp + "/" + r.MaxHp + ", mp " + r.Mp + "/" + r.MaxMp + ", " + item.Amount + " left");
            if (reserve != 0)
                HpPool.Fill(c, reserve * n);
        }

        /// <summary>The role's hit and mana points now: 20/1 type 20 MSGS2C_RESTORE (NetManager.OnRestore, the HUD bars).</summary>
        public static void Restore(Client c)
        {
            RoleRecord r = c.Role;
            MSGS2C_RESTORE restore = new MSGS2C_RESTORE();
            restore.nActorType = (int)ObjectType.NTYPE_PLAYER;
            restore.nActorID = r.CharId;
            restore.nTargType = (int)ObjectType.NTYPE_PLAYER;
            restore.nTargetID = r.CharId;
            restore.nDestHp = r.Hp;
            restore.nCurHp = r.Hp;
            restore.nDestMp = (int)r.Mp;
            restore.nCurMp = (int)r.Mp;
            c.Send(restore);
        }

        /// <summary>Sell: the goods row's price (gold) for each item sold, the items taken.</summary>
        private static void Sell(Client c, uint id, int num)
        {
            ItemRecord item = c.Role.Items.FirstOrDefault(i => i.Id == id);
            XElement row = item == null ? null : Row(c, item.Name);
            if (row == null || Tables.Int(row, "CanBeSale") != 1)
            {
                Log.Info(c.Name, "sell " + id + ": not a saleable item of the bag");
                return;
            }
            int n = Math.Min(num, item.Amount);
            Take(c, item, n);
            Wallet.Gain(c, EMoneyList.EML_GOLD, (uint)(Tables.Int(row, "price") * n));
            Log.Info(c.Name, "sold " + n + " '" + item.Name + "': gold " + c.Role.Gold);
        }

        private static void OpenDepot(Client c)
        {
            RecordWriter w = new RecordWriter();
            w.Int(DepotSize);
            PlayerData.Items(w, c.Role.Depot);
            MSGS2C_OPEN_DEPOT open = (MSGS2C_OPEN_DEPOT)Activator.CreateInstance(typeof(MSGS2C_OPEN_DEPOT), true);
            open.data = w.ToArray();
            open.num = open.data.Length;
            c.Send(open);
            Log.Info(c.Name, "depot: " + c.Role.Depot.Count + "/" + DepotSize + " items");
        }

        /// <summary>Into the depot: the whole stack moves to the first free depot slot.</summary>
        private static void DepotIn(Client c, uint id)
        {
            RoleRecord r = c.Role;
            ItemRecord item = r.Items.FirstOrDefault(i => i.Id == id);
            int pos = FreePos(r.Depot, DepotSize);
            if (item == null || pos < 0)
            {
                Log.Info(c.Name, "depot in " + id + (item == null ? ": not in the bag" : ": depot full"));
                return;
            }
            Remove(c, item, PLAYER_EXTEND_ID.PEI_PACKET);
            r.Items.Remove(item);
            item.Pos = pos;
            r.Depot.Add(item);
            MSGS2C_DEPOT_ADDGOOD add = new MSGS2C_DEPOT_ADDGOOD();
            add.girdIndex = (uint)pos;
            add.data = GoodsBytes(item);
            add.num = add.data.Length;
            c.Send(add);
            Log.Info(c.Name, "depot in: " + item.Amount + " '" + item.Name + "' to depot slot " + pos);
        }

        /// <summary>Out of the depot: the whole stack moves to the first free bag slot.</summary>
        private static void DepotOut(Client c, uint id)
        {
            RoleRecord r = c.Role;
            ItemRecord item = r.Depot.FirstOrDefault(i => i.Id == id);
            if (item == null || FreePos(r.Items, r.BagSize) < 0)
            {
                Log.Info(c.Name, "depot out " + id + (item == null ? ": not in the depot" : ": bag full"));
                return;
            }
            Remove(c, item, PLAYER_EXTEND_ID.PE_STORE);
            r.Depot.Remove(item);
            Put(c, item);
            Log.Info(c.Name, "depot out: " + item.Amount + " '" + item.Name + "' to bag slot " + item.Pos);
        }

        /// <summary>
        /// Decompose (and the equipment split, Craft): the item is taken and the goods its row's
        /// Split names in the client's equipsplit table (ClientShow, what the client shows as the
        /// result) are given, each at its Count.
        /// </summary>
        public static void Decompose(Client c, uint id)
        {
            ItemRecord item = c.Role.Items.FirstOrDefault(i => i.Id == id);
            XElement row = item == null ? null : Row(c, item.Name);
            if (row == null)
            {
                Log.Info(c.Name, "decompose " + id + ": not in the bag");
                return;
            }
            int split = Tables.Int(row, "Split");
            XElement rewards = c.Tables.Rows("equipsplit", "Split").FirstOrDefault(s => Tables.Int(s, "Index") == split);
            Take(c, item, item.Amount);
            List<string> got = new List<string>();
            foreach (XElement g in rewards == null ? Enumerable.Empty<XElement>() : rewards.Descendants("Goods"))
            {
                Give(c, (string)g.Attribute("GoodName"), Tables.Int(g, "Count"));
                got.Add(Tables.Int(g, "Count") + " " + (string)g.Attribute("GoodName"));
            }
            Log.Info(c.Name, "decomposed '" + item.Name + "' (split " + split + "): " + (got.Count == 0 ? "nothing" : string.Join(", ", got)));
        }

        /// <summary>
        /// Bag expansion up to the slot asked for: each new slot costs the num of the MiscConfig
        /// PackgeInfo Cost range that holds it, paid in its stuffid goods; with nUseGem the goods
        /// the role lacks are paid in gems at their NoGoodConfig price (as UI_Package prices them).
        /// </summary>
        private static void Expand(Client c, MSGC2S_CONTAINER_EXPAND m)
        {
            RoleRecord r = c.Role;
            XElement info = c.Tables.Get("MiscConfig")?.Element("PackgeInfo");
            if (m.nType != (byte)PLAYER_EXTEND_ID.PEI_PACKET || info == null || m.nExpandPosIndex <= r.BagSize)
            {
                Log.Info(c.Name, "expand container " + m.nType + " to " + m.nExpandPosIndex + ": not the bag, no cost table or not larger");
                return;
            }
            int cost = 0;
            for (int pos = r.BagSize + 1; pos <= m.nExpandPosIndex; pos++)
                cost += info.Elements("Cost").Where(e => (string)e.Attribute("type") == PackageTYPE.P_Normal.ToString() && Tables.Int(e, "minPos") <= pos && pos <= Tables.Int(e, "maxPos")).Select(e => Tables.Int(e, "num")).FirstOrDefault();
            XElement stuff = RowByIndex(c, Tables.Int(info, "stuffid"));
            string stuffName = stuff == null ? string.Empty : (string)stuff.Attribute("OrigName");
            int have = Math.Min(Count(c, stuffName), cost);
            int gems = 0;
            if (have < cost)
            {
                XElement price = c.Tables.Rows("NoGoodConfig", "NoGood").FirstOrDefault(e => Tables.Int(e, "GoodIndex") == Tables.Int(info, "stuffid"));
                gems = m.nUseGem == 0 || price == null ? -1 : (cost - have) * Tables.Int(price, "Price");
                if (gems < 0 || gems > r.Gem)
                {
                    Log.Info(c.Name, "expand bag to " + m.nExpandPosIndex + ": " + cost + " " + stuffName + " needed, " + have + " held, gems " + r.Gem);
                    return;
                }
                Wallet.Pay(c, EMoneyList.EML_GEM, (uint)gems);
            }
            TakeByName(c, stuffName, have);
            r.BagSize = m.nExpandPosIndex;
            MSGS2C_CONTAINER_SIZE size = new MSGS2C_CONTAINER_SIZE();
            size.nType = m.nType;
            size.nMaxPosIndex = (byte)r.BagSize;
            c.Send(size);
            Log.Info(c.Name, "bag expanded to " + r.BagSize + " for " + have + " " + stuffName + " and " + gems + " gems");
        }

        /// <summary>
        /// Sort (UI_Package Btn_SortOut, nType 0; the depot's Btn_SortOutStore, nType 9): the client has no order of
        /// its own for the bag, so the plainest: by the goods row's Type, then its Index, the bigger stack first.
        /// Stacks of goods without their own properties are merged up to the row's MaxNum first (20/54 type 4 and 5,
        /// container 1 the bag's, 9 the depot's). Then
        /// 20/1 type 122 MSGS2C_CLEARUPPACKET {container, count, {item id, slot}} → NetManager.OnEarupPacket.
        /// </summary>
        private static void SortOut(Client c, bool depot)
        {
            List<ItemRecord> items = depot ? c.Role.Depot : c.Role.Items;
            foreach (ItemRecord item in items.Where(i => i.Addons.Count == 0).ToList())
            {
                ItemRecord onto = Stacks(c, item.Name, out int max, items).FirstOrDefault(i => items.IndexOf(i) < items.IndexOf(item));
                int t = onto == null ? 0 : Math.Min(item.Amount, max - onto.Amount);
                if (t == 0)
                    continue;
                onto.Amount += t;
                Amount(c, onto);
                Take(c, item, t);
            }
            List<ItemRecord> sorted = items.OrderBy(i => RowInt(c, i.Name, "Type"))
                .ThenBy(i => RowInt(c, i.Name, "Index")).ThenByDescending(i => i.Amount).ToList();
            RecordWriter w = new RecordWriter();
            w.Int(sorted.Count);
            for (int pos = 0; pos < sorted.Count; pos++)
            {
                sorted[pos].Pos = pos;
                w.UInt(sorted[pos].Id);
                w.Byte((byte)pos);
            }
            MSGS2C_CLEARUPPACKET sort = new MSGS2C_CLEARUPPACKET();
            sort.type = (int)(depot ? PLAYER_EXTEND_ID.PE_STORE : PLAYER_EXTEND_ID.PE_PACKAGE);
            sort.data = w.ToArray();
            sort.num = sort.data.Length;
            c.Send(sort);
            Log.Info(c.Name, (depot ? "depot" : "bag") + " sorted: " + string.Join(", ", sorted.Select(i => i.Amount + " " + i.Name)));
        }

        /// <summary>
        /// Split (item tip Btn_CF → UIBatchGoods → Player.TrySpitGoods): nCount of a bag stack go to a new item in the
        /// first free slot (20/54 type 4 the stack's amount, type 1 the new item); no free slot: the client's full-bag
        /// tip. The window offers 1 to the stack's amount less one (a stack of 1 has no Btn_CF).
        /// </summary>
        private static void Split(Client c, MSGC2S_SPLITGOOD m)
        {
            ItemRecord item = c.Role.Items.FirstOrDefault(i => i.Id == m.nGoodID);
            bool asked = item != null && m.nCount >= 1 && m.nCount < item.Amount;
            if (!asked || FreePos(c.Role.Items, c.Role.BagSize) < 0)
            {
                Log.Info(c.Name, "split " + m.nCount + " of item " + m.nGoodID + ": " + (item == null ? "not in the bag" : item.Amount + " held, bag " + c.Role.Items.Count + "/" + c.Role.BagSize));
                if (asked)
                    Notice.Tip(c, Notice.BagFull, TIPS_TYPE._System);
                return;
            }
            item.Amount -= m.nCount;
            Amount(c, item);
            ItemRecord part = new ItemRecord { Id = NewId(c.Role), Name = item.Name, Amount = m.nCount, Addons = item.Addons.Select(a => new ItemAddon { Type = a.Type, Value = a.Value }).ToList() };
            Put(c, part);
            Log.Info(c.Name, "split '" + item.Name + "': " + item.Amount + " in slot " + item.Pos + ", " + part.Amount + " in slot " + part.Pos + " (item " + part.Id + ")");
        }

        // ---- shared by the item systems (Equip, Craft, HpPool) ----

        /// <summary>The goods table row of an item, by OrigName; null when there is none.</summary>
        public static XElement Row(Client c, string name)
        {
            return c.Tables.Rows("goods", "GoodAttr").FirstOrDefault(e => (string)e.Attribute("OrigName") == name);
        }

        /// <summary>An attribute of an item's goods row, 0 when it has no row.</summary>
        private static int RowInt(Client c, string name, string attr)
        {
            return Tables.Int(Row(c, name) ?? new XElement("none"), attr);
        }

        public static XElement RowByIndex(Client c, int index)
        {
            return c.Tables.Rows("goods", "GoodAttr").FirstOrDefault(e => Tables.Int(e, "Index") == index);
        }

        /// <summary><see cref="Give"/> of the goods with that table Index.</summary>
        public static bool GiveByIndex(Client c, int index, int n)
        {
            return Give(c, (string)RowByIndex(c, index).Attribute("OrigName"), n);
        }

        /// <summary><see cref="TakeByName"/> of the goods with that table Index; false (nothing taken) when no goods row has it.</summary>
        public static bool TakeByIndex(Client c, int index, int n)
        {
            XElement row = RowByIndex(c, index);
            return row != null && TakeByName(c, (string)row.Attribute("OrigName"), n);
        }

        /// <summary>A goods row's base property (its Base element of that type), 0 when it has none.</summary>
        public static int Addon(XElement row, EGOODS_ADDON_PRO type)
        {
            XElement b = row?.Elements("Base").FirstOrDefault(e => Tables.Int(e, "Type") == (int)type);
            return b == null ? 0 : Tables.Int(b, "Value");
        }

        /// <summary>An item's own property (0 when it has none), and setting one.</summary>
        public static int Prop(ItemRecord item, EGOODS_ADDON_PRO type)
        {
            ItemAddon a = item.Addons.FirstOrDefault(x => x.Type == (int)type);
            return a == null ? 0 : a.Value;
        }

        public static void SetProp(ItemRecord item, EGOODS_ADDON_PRO type, int value)
        {
            item.Addons.RemoveAll(x => x.Type == (int)type);
            if (value != 0)
                item.Addons.Add(new ItemAddon { Type = (int)type, Value = value });
        }

        public static byte[] GoodsBytes(ItemRecord item)
        {
            RecordWriter w = new RecordWriter();
            PlayerData.Goods(w, item);
            return w.ToArray();
        }

        /// <summary>How many of that goods the bag holds.</summary>
        public static int Count(Client c, string name)
        {
            return c.Role.Items.Where(i => i.Name == name).Sum(i => i.Amount);
        }

        /// <summary>Takes n of a bag (or depot) item (its stack shrinks or goes), telling the client.</summary>
        public static void Take(Client c, ItemRecord item, int n)
        {
            item.Amount -= n;
            if (item.Amount > 0)
            {
                Amount(c, item);
                return;
            }
            Remove(c, item, Container(c, item));
            c.Role.Items.Remove(item);
            c.Role.Depot.Remove(item);
        }

        /// <summary>Takes n of that goods from the bag's stacks; false (nothing taken) when it holds fewer.</summary>
        public static bool TakeByName(Client c, string name, int n)
        {
            if (Count(c, name) < n)
                return false;
            foreach (ItemRecord item in c.Role.Items.Where(i => i.Name == name).ToList())
            {
                int t = Math.Min(n, item.Amount);
                if (t > 0)
                    Take(c, item, t);
                n -= t;
            }
            return true;
        }

        /// <summary>
        /// Gives n of that goods: onto the bag's stacks of it up to the row's MaxNum, the rest as
        /// new items in free slots. False when the bag has no room for the rest (what fitted stays).
        /// </summary>
        public static bool Give(Client c, string name, int n)
        {
            RoleRecord r = c.Role;
            List<ItemRecord> stacks = Stacks(c, name, out int max, r.Items);
            foreach (ItemRecord item in stacks)
            {
                int t = Math.Min(n, max - item.Amount);
                if (t == 0)
                    continue;
                item.Amount += t;
                n -= t;
                Amount(c, item);
            }
            while (n > 0 && FreePos(r.Items, r.BagSize) >= 0)
            {
                ItemRecord item = new ItemRecord { Id = NewId(r), Name = name, Amount = Math.Min(n, max) };
                n -= item.Amount;
                Put(c, item);
            }
            return n == 0;
        }

        /// <summary>The bag's (or depot's) stacks of that goods with room under its row's MaxNum (items with their own properties don't stack), and that MaxNum.</summary>
        private static List<ItemRecord> Stacks(Client c, string name, out int max, List<ItemRecord> items)
        {
            int m = max = Math.Max(1, RowInt(c, name, "MaxNum"));
            return items.Where(i => i.Name == name && i.Amount < m && i.Addons.Count == 0).ToList();
        }

        /// <summary>Whether the bag takes the whole item: a free slot, or room on its stacks of it (goods without their own properties).</summary>
        public static bool Takes(Client c, ItemRecord item)
        {
            return FreePos(c.Role.Items, c.Role.BagSize) >= 0 || item.Addons.Count == 0 && Stacks(c, item.Name, out int max, c.Role.Items).Sum(i => max - i.Amount) >= item.Amount;
        }

        /// <summary>Puts an item into the first free bag slot (the caller checked there is one).</summary>
        public static void Put(Client c, ItemRecord item)
        {
            item.Pos = FreePos(c.Role.Items, c.Role.BagSize);
            c.Role.Items.Add(item);
            MSGS2C_ADDGOOD add = new MSGS2C_ADDGOOD();
            add.nContainerType = (uint)PLAYER_EXTEND_ID.PEI_PACKET;
            add.girdIndex = item.Pos;
            add.data = GoodsBytes(item);
            add.num = add.data.Length;
            c.Send(add);
        }

        public static void Remove(Client c, ItemRecord item, PLAYER_EXTEND_ID container)
        {
            MSGS2C_REMOVEGOOD remove = new MSGS2C_REMOVEGOOD();
            remove.nContainerType = (uint)container;
            remove.nID = item.Id;
            c.Send(remove);
        }

        private static void Amount(Client c, ItemRecord item)
        {
            MSGS2C_AMOUNTCHANGED amount = new MSGS2C_AMOUNTCHANGED();
            amount.nContainerType = (uint)Container(c, item);
            amount.nID = item.Id;
            amount.nAmount = (uint)item.Amount;
            c.Send(amount);
        }

        /// <summary>The container that holds the item: the depot (9) or the bag (1).</summary>
        private static PLAYER_EXTEND_ID Container(Client c, ItemRecord item)
        {
            return c.Role.Depot.Contains(item) ? PLAYER_EXTEND_ID.PEI_DEPOT : PLAYER_EXTEND_ID.PEI_PACKET;
        }

        /// <summary>The lowest slot below size that no item holds, -1 when all are taken.</summary>
        public static int FreePos(List<ItemRecord> items, int size)
        {
            for (int pos = 0; pos < size; pos++)
                if (!items.Any(i => i.Pos == pos))
                    return pos;
            return -1;
        }

        /// <summary>An item id no item of the role has.</summary>
        public static uint NewId(RoleRecord r)
        {
            return r.Items.Concat(r.Equips).Concat(r.Depot).Concat(r.OrnamentBag).Concat(r.Ornaments).Select(i => i.Id).DefaultIfEmpty(0u).Max() + 1;
        }
    }
}
