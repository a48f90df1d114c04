// Stand-in for the game's server: the mythical beasts (神兽, 21/121): which beasts a role has awakened and which assist it, from the client's mythicalanimals table, and their gear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A beast of a role: awakened (all five gear slots worn once) and assisting.</summary>
    public class BeastRecord
    {
        public int Id { get; set; }
        public bool Open { get; set; }
        public bool Use { get; set; }
    }

    /// <summary>A piece of beast gear: its goods table Index (its EquipType the slot), strengthening level and the
    /// experience into it, and the beast wearing it (0: in the gear bag).</summary>
    public class BeastGear
    {
        public uint Id { get; set; }
        public int Index { get; set; }
        public uint Level { get; set; }
        public uint Exp { get; set; }
        public int Beast { get; set; }
    }

    public class Beast : GameSystem
    {
        /// <summary>Beasts that assist at once before any extra place (UISSInfo counts the extra places from 3).</summary>
        public const uint BaseAssists = 3;

        /// <summary>The gear bag's size (Player.SSPackageIsFull).</summary>
        public const int BagSize = 84;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MA_USE>();
                yield return Of<MSGC2S_MA_EQUIP_UP>();
                yield return Of<MSGC2S_MA_EQUIP_DOWN>();
                yield return Of<MSGC2S_MA_EQUIP_DOWN_ALL>();
                yield return Of<MSGC2S_MA_EQUIP_INTENSIFY>();
                yield return Of<MSGC2S_MA_ADD_MAX_COUNT>();
                yield return Of<MSGC2S_MA_SELL_GOODS>();
                yield return Of<MSGC2S_MA_COMPOSE>();
            }
        }

        private static uint Assists(RoleRecord role)
        {
            return BaseAssists + (uint)role.BeastPlaces;
        }

        /// <summary>
        /// ECB_MA as Player.DeserializeShenShou reads it: the assist places, every beast of the table
        /// (its open and assist flags from RoleRecord.Beasts, the gear it wears), the gear bag.
        /// </summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            List<XElement> beasts = tables.Rows("mythicalanimals", "Animals").ToList();
            RecordWriter w = new RecordWriter();
            w.UInt(Assists(role));
            w.UInt((uint)beasts.Count);
            foreach (XElement b in beasts)
            {
                int id = Tables.Int(b, "id");
                BeastRecord r = role.Beasts.FirstOrDefault(x => x.Id == id);
                w.UInt((uint)id);
                w.Int(r != null && r.Use ? 1 : 0);
                w.Int(r != null && r.Open ? 1 : 0);
                Gear(w, role.BeastGear.Where(g => g.Beast == id).ToList(), false);
            }
            Gear(w, role.BeastGear.Where(g => g.Beast == 0).ToList(), true);
            yield return (ECBINARYDATAWITHCLIENT.ECB_MA, w.ToArray());
        }

        /// <summary>A count (a byte for the bag) and each piece as SSEquipServer.SetData reads it, with no properties of its own.</summary>
        private static void Gear(RecordWriter w, List<BeastGear> gear, bool bag)
        {
            if (bag)
                w.Byte((byte)gear.Count);
            else
                w.UInt((uint)gear.Count);
            foreach (BeastGear g in gear)
            {
                w.UInt(g.Id);
                w.UInt((uint)g.Index);
                w.UInt(g.Level);
                w.UInt(g.Exp);
                w.UInt(0);
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_MA_USE>())
                Use(c, MySerializer.Deserialize<MSGC2S_MA_USE>(body));
            else if (m == Of<MSGC2S_MA_EQUIP_UP>())
            {
                MSGC2S_MA_EQUIP_UP q = MySerializer.Deserialize<MSGC2S_MA_EQUIP_UP>(body);
                Wear(c, (int)q.nMAID, c.Role.BeastGear.FirstOrDefault(g => g.Id == q.nGoodsIndex && g.Beast == 0));
            }
            else if (m == Of<MSGC2S_MA_EQUIP_DOWN>())
            {
                MSGC2S_MA_EQUIP_DOWN q = MySerializer.Deserialize<MSGC2S_MA_EQUIP_DOWN>(body);
                TakeOff(c, Worn(c, (int)q.nMAID).Where(g => Pos(c, g) == q.nPos).ToList(), false);
            }
            else if (m == Of<MSGC2S_MA_EQUIP_DOWN_ALL>())
            {
                MSGC2S_MA_EQUIP_DOWN_ALL q = MySerializer.Deserialize<MSGC2S_MA_EQUIP_DOWN_ALL>(body);
                if (TakeOff(c, Worn(c, (int)q.nMAID), true))
                    c.Send(new MSGS2C_MA_EQUIP_DOWN_ALL { nMAID = q.nMAID });
            }
            else if (m == Of<MSGC2S_MA_EQUIP_INTENSIFY>())
                Intensify(c, MySerializer.Deserialize<MSGC2S_MA_EQUIP_INTENSIFY>(body));
            else if (m == Of<MSGC2S_MA_ADD_MAX_COUNT>())
                AddPlace(c);
            else if (m == Of<MSGC2S_MA_SELL_GOODS>())
                Sell(c, c.Role.BeastGear.FirstOrDefault(g => g.Id == MySerializer.Deserialize<MSGC2S_MA_SELL_GOODS>(body).nID && g.Beast == 0));
            else if (m == Of<MSGC2S_MA_COMPOSE>())
                Compose(c, MySerializer.Deserialize<MSGC2S_MA_COMPOSE>(body));
            c.Save();
        }

        /// <summary>An awakened beast assists while fewer than the assist places do, or is recalled; 20/121 type 8 {beast, 1 or 0}.</summary>
        private static void Use(Client c, MSGC2S_MA_USE m)
        {
            BeastRecord b = c.Role.Beasts.FirstOrDefault(x => x.Id == m.nMAID);
            bool use = m.nUse == 1;
            uint places = Assists(c.Role);
            if (b == null || !b.Open || b.Use == use || (use && c.Role.Beasts.Count(x => x.Use) >= places))
            {
                Log.Info(c.Name, "beast " + m.nMAID + (use ? " assist" : " recall") + " refused");
                return;
            }
            b.Use = use;
            MSGS2C_MA_IS_USE r = new MSGS2C_MA_IS_USE();
            r.nMAID = m.nMAID;
            r.nIsUse = use ? 1u : 0u;
            c.Send(r);
            Log.Info(c.Name, "beast " + b.Id + (use ? " assists" : " recalled") + "; " + c.Role.Beasts.Count(x => x.Use) + " of " + places + " assisting");
        }

        private static List<BeastGear> Worn(Client c, int beast)
        {
            return c.Role.BeastGear.Where(g => g.Beast == beast).ToList();
        }

        private static XElement Row(Client c, BeastGear g)
        {
            return Bag.RowByIndex(c, g.Index);
        }

        /// <summary>A piece's slot: its goods row's EquipType (SSEquipServer.SetBaseInfo).</summary>
        private static int Pos(Client c, BeastGear g)
        {
            return Tables.Int(Row(c, g), "EquipType");
        }

        /// <summary>
        /// A bag piece onto a beast of the table, in its slot when the slot's color row lets its quality in (limit ≤
        /// Quality); a piece already there goes back to the bag first (20/121 type 5 EQUIP_DOWN, type 2 GOODS_ADD).
        /// 20/121 type 3 GOODS_REMOVE {the piece}, type 4 EQUIP_UP {beast, slot, the piece}.
        /// </summary>
        private static void Wear(Client c, int beast, BeastGear g)
        {
            XElement slot = g == null ? null : Tables.Child(c.Tables.Row("mythicalanimals", "Animals", "id", beast), "color", "pos", Pos(c, g));
            if (slot == null || Tables.Int(slot, "limit") > Tables.Int(Row(c, g), "Quality"))
            {
                Log.Info(c.Name, "beast " + beast + " gear refused");
                return;
            }
            Removed(c, new[] { g.Id });
            List<BeastGear> there = Worn(c, beast).Where(x => Pos(c, x) == Pos(c, g)).ToList();
            if (there.Count > 0)
                TakeOff(c, there, false);
            g.Beast = beast;
            c.Send(new MSGS2C_MA_EQUIP_UP { nID = beast, nPos = Pos(c, g), nIndex = g.Id, nBaseIndex = (uint)g.Index, nLevel = g.Level, nPoint = g.Exp, data = new SSPropertyBase[0] });
            Log.Info(c.Name, "beast " + beast + " wears gear " + g.Id + " (goods " + g.Index + ") in slot " + Pos(c, g));
        }

        /// <summary>Worn pieces back to the gear bag while it has room: for each 20/121 type 5 EQUIP_DOWN {beast, slot}
        /// (not when all come off at once: the caller answers type 9), then type 2 GOODS_ADD.</summary>
        private static bool TakeOff(Client c, List<BeastGear> gear, bool all)
        {
            if (gear.Count == 0 || c.Role.BeastGear.Count(g => g.Beast == 0) + gear.Count > BagSize)
            {
                Log.Info(c.Name, "beast gear take-off refused");
                return false;
            }
            foreach (BeastGear g in gear)
            {
                if (!all)
                    c.Send(new MSGS2C_MA_EQUIP_DOWN { nMAID = (uint)g.Beast, nPos = Pos(c, g) });
                Log.Info(c.Name, "beast " + g.Beast + " takes off gear " + g.Id);
                g.Beast = 0;
                Added(c, g, 1);
            }
            return true;
        }

        private static void Added(Client c, BeastGear g, byte notShow)
        {
            c.Send(new MSGS2C_MA_GOODS_ADD { nIndex = g.Id, nBaseIndex = (uint)g.Index, nLevel = g.Level, nPoint = g.Exp, ucNotShow = notShow, data = new SSPropertyBase[0] });
        }

        private static void Removed(Client c, uint[] ids)
        {
            c.Send(new MSGS2C_MA_GOODS_REMOVE { num = ids.Length, data = ids });
        }

        /// <summary>The total experience (LevelUp TotalPoint) that a strengthening level starts at.</summary>
        private static uint Total(Client c, uint level)
        {
            XElement row = c.Tables.Row("mythicalanimals", "LevelUp", "Level", level);
            return row == null ? 0 : (uint)Tables.Int(row, "TotalPoint");
        }

        /// <summary>
        /// Strengthening a worn piece (UIShenShouQH): the bag pieces fed in leave the bag (20/121 type 3), each giving
        /// the experience the window counts: at level 0 its DevourExp row's Exp (by Type 2 for gear with a slot, 1
        /// without, and Quality), doubled for that row's Diamonds gems when asked, else its level's TotalPoint. The
        /// piece's total experience then gives its level (the last LevelUp row whose TotalPoint it reaches, up to the
        /// goods row's MaxUpgradeLevel) and the rest its experience. 20/121 type 6 EQUIP_INTENSIFY {beast, slot, piece, level, experience}.
        /// </summary>
        private static void Intensify(Client c, MSGC2S_MA_EQUIP_INTENSIFY q)
        {
            BeastGear g = c.Role.BeastGear.FirstOrDefault(x => x.Id == q.nEquipIndex && x.Beast == q.nMAID && q.nMAID > 0);
            List<BeastGear> fed = c.Role.BeastGear.Where(x => x.Beast == 0 && (q.data ?? new uint[0]).Contains(x.Id)).ToList();
            uint gain = 0, gems = 0;
            foreach (BeastGear f in fed)
            {
                XElement eat = c.Tables.Rows("mythicalanimals", "DevourExp").FirstOrDefault(e => Tables.Int(e, "Type") == (Pos(c, f) > 0 ? 2 : 1) && Tables.Int(e, "Quality") == Tables.Int(Row(c, f), "Quality"));
                uint exp = f.Level > 0 ? Total(c, f.Level) : (uint)Tables.Int(eat, "Exp");
                bool twice = f.Level == 0 && q.nDoubleFlag == 1;
                gain += twice ? exp * 2 : exp;
                gems += twice ? (uint)Tables.Int(eat, "Diamonds") : 0;
            }
            if (g == null || fed.Count == 0 || !Wallet.Pay(c, EMoneyList.EML_GEM, gems))
            {
                Log.Info(c.Name, "beast gear " + q.nEquipIndex + " strengthening refused");
                return;
            }
            c.Role.BeastGear.RemoveAll(fed.Contains);
            Removed(c, fed.Select(f => f.Id).ToArray());
            uint total = Total(c, g.Level) + g.Exp + gain;
            int max = Tables.Int(Row(c, g), "MaxUpgradeLevel");
            XElement level = c.Tables.Rows("mythicalanimals", "LevelUp").LastOrDefault(e => Tables.Int(e, "Level") <= max && Tables.Int(e, "TotalPoint") <= total);
            g.Level = level == null ? 0 : (uint)Tables.Int(level, "Level");
            g.Exp = total - Total(c, g.Level);
            c.Send(new MSGS2C_MA_EQUIP_INTENSIFY { nID = g.Beast, nPos = Pos(c, g), nIndex = g.Id, nBaseIndex = (uint)g.Index, nLevel = g.Level, nPoint = g.Exp, data = new SSPropertyBase[0] });
            Log.Info(c.Name, "beast gear " + g.Id + " strengthened with " + fed.Count + " pieces for " + gems + " gems: level " + g.Level + ", " + g.Exp + " exp");
        }

        /// <summary>An assist place more (UISSAdd): the AddMaxCount count row of the places held (curSSNum) takes needCount of
        /// its goodsIndex from the bag, while fewer than canAddMaxCount were opened. 20/121 type 10 {the places}.</summary>
        private static void AddPlace(Client c)
        {
            XElement add = c.Tables.Rows("mythicalanimals", "AddMaxCount").FirstOrDefault();
            XElement row = c.Tables.Row("mythicalanimals", "count", "curSSNum", Assists(c.Role));
            if (row == null || c.Role.BeastPlaces >= Tables.Int(add, "canAddMaxCount") || !Bag.TakeByIndex(c, Tables.Int(row, "goodsIndex"), Tables.Int(row, "needCount")))
            {
                Log.Info(c.Name, "beast assist place refused");
                return;
            }
            c.Role.BeastPlaces++;
            c.Send(new MSGS2C_MA_ADD_MAX_COUNT { nMaxUseCount = Assists(c.Role) });
            Log.Info(c.Name, "beast assist places: " + Assists(c.Role));
        }

        /// <summary>Selling a bag piece (UISSGoodTip): its goods row's price in gold. 20/121 type 3 GOODS_REMOVE.</summary>
        private static void Sell(Client c, BeastGear g)
        {
            if (g == null)
                return;
            c.Role.BeastGear.Remove(g);
            Removed(c, new[] { g.Id });
            Wallet.Gain(c, EMoneyList.EML_GOLD, (uint)Tables.Int(Row(c, g), "price"));
            Log.Info(c.Name, "beast gear " + g.Id + " sold for " + Tables.Int(Row(c, g), "price") + " gold");
        }

        /// <summary>
        /// Composing (UISSHeCheng): the ZhanHunHeCheng Compose row of that listid takes the pieces put in (equipCount of
        /// them, from the gear bag) and goodsnum of goodsindex from the bag, and gives a piece of targetgoodsindex (the
        /// success odds taken as success): 20/121 type 3, type 2, then type 11 {1}; {0} when they are short.
        /// </summary>
        private static void Compose(Client c, MSGC2S_MA_COMPOSE q)
        {
            XElement row = c.Tables.Row("mythicalanimals", "Compose", "listid", q.listid);
            XElement need = row == null ? null : row.Element("NeedList");
            List<BeastGear> put = c.Role.BeastGear.Where(x => x.Beast == 0 && (q.nEqID ?? new uint[0]).Contains(x.Id)).ToList();
            XElement stuff = need == null ? null : Bag.RowByIndex(c, Tables.Int(need, "goodsindex"));
            bool made = need != null && put.Count == Tables.Int(need, "equipCount") && (stuff == null || Bag.TakeByName(c, (string)stuff.Attribute("OrigName"), Tables.Int(need, "goodsnum")));
            if (made)
            {
                c.Role.BeastGear.RemoveAll(put.Contains);
                Removed(c, put.Select(x => x.Id).ToArray());
                BeastGear g = new BeastGear { Id = NewId(c.Role), Index = Tables.Int(row, "targetgoodsindex") };
                c.Role.BeastGear.Add(g);
                Added(c, g, 0);
            }
            Log.Info(c.Name, "beast gear recipe " + q.listid + (made ? " made goods " + Tables.Int(row, "targetgoodsindex") : ": materials short"));
            c.Send(new MSGS2C_MA_COMPOSE { result = made ? 1 : 0 });
        }

        private static uint NewId(RoleRecord r)
        {
            return r.BeastGear.Select(g => g.Id).DefaultIfEmpty(0u).Max() + 1;
        }
    }
}
