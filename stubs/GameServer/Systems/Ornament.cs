// Stand-in for the game's server: accessories (the bag's accessory tab UIPeiShi), worn and taken off.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Accessories: the role's accessory bag (OrnamentBag, ECB_ORNAMENTPACKET, as big as its bag: no table gives
    /// its size) and the pieces worn (Ornaments, Pos the EQUIP_PeiShiPOS slot, the goods row's OrnamentType;
    /// ECB_ORNAMENTEQUIP). Wearing (MSGC2S_ORNAMENT_EQUIP) moves a piece into its slot, the one worn there back
    /// to the piece's bag slot (status 2); taking off (MSGC2S_ORNAMENT_UNEQUIP) moves it to a free bag slot.
    /// Training (MSGC2S_ORNAMENT_UPGRADE) feeds other pieces of the accessory bag to a piece: each gives its
    /// OrnamentBaseExp (twice, for the sum of their OrnamentAddCost gems, when doubled and its OrnamentCanAdd is 0)
    /// and the experience it had taken in, as UIPeiShiAdd counts it; the ornamentupgrade GoodsUp rows of the piece's
    /// quality, slot and StepLv give each level's NeedExp, up to AddMaxLv. A step up (MSGC2S_ORNAMENT_STEP) of a
    /// piece at AddMaxLv takes its StepLv's RankUp goods from the bag and makes it its row's StepUpTarget, at level 0.
    /// A role trains DayCanAddNum times a server day (the script variable OrnamentUpgradeNum, sent on entering).
    /// </summary>
    public class Ornament : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_ORNAMENT_EQUIP>();
                yield return Of<MSGC2S_ORNAMENT_UNEQUIP>();
                yield return Of<MSGC2S_ORNAMENT_UPGRADE>();
                yield return Of<MSGC2S_ORNAMENT_STEP>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter bag = new RecordWriter();
            bag.Int(role.BagSize);
            PlayerData.Items(bag, role.OrnamentBag);
            yield return (ECBINARYDATAWITHCLIENT.ECB_ORNAMENTPACKET, bag.ToArray());
            yield return (ECBINARYDATAWITHCLIENT.ECB_ORNAMENTEQUIP, PlayerData.Items(role.Ornaments));
        }

        public override void Entered(Client c)
        {
            Rewards.ScriptVar(c, "OrnamentUpgradeNum", Trains(c.Role));
        }

        /// <summary>The trainings of the role today.</summary>
        private static int Trains(RoleRecord r)
        {
            return r.OrnamentTrainDay == Recharge.Today() ? r.OrnamentTrains : 0;
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
            if (param == Of<MSGC2S_ORNAMENT_UPGRADE>().Param)
            {
                if (type == Of<MSGC2S_ORNAMENT_UPGRADE>().Type)
                    Train(c, MySerializer.Deserialize<MSGC2S_ORNAMENT_UPGRADE>(body));
                else
                    StepUp(c, MySerializer.Deserialize<MSGC2S_ORNAMENT_STEP>(body).nMainGoodsID);
                return;
            }
            if (type == Of<MSGC2S_ORNAMENT_EQUIP>().Type)
            {
                MSGC2S_ORNAMENT_EQUIP req = MySerializer.Deserialize<MSGC2S_ORNAMENT_EQUIP>(body);
                ItemRecord item = r.OrnamentBag.FirstOrDefault(i => i.Id == req.nGoodID);
                int slot = item == null ? 0 : Tables.Int(Bag.Row(c, item.Name) ?? new XElement("none"), "OrnamentType");
                if (slot <= 0)
                {
                    Log.Info(c.Name, "accessory " + req.nGoodID + ": not in the accessory bag or no slot");
                    return;
                }
                ItemRecord worn = r.Ornaments.FirstOrDefault(i => i.Pos == slot);
                MSGS2C_ORNAMENT_EQUIP ans = new MSGS2C_ORNAMENT_EQUIP { nStatus = worn == null ? 1 : 2, nEquipID = item.Id, nRemoveBackPackPosIndex = (uint)item.Pos, nEquipPosType = slot };
                r.OrnamentBag.Remove(item);
                if (worn != null)
                {
                    r.Ornaments.Remove(worn);
                    worn.Pos = item.Pos;
                    r.OrnamentBag.Add(worn);
                    ans.nUnequipID = worn.Id;
                    ans.nAddBackPackPosIndex = (uint)worn.Pos;
                }
                item.Pos = slot;
                r.Ornaments.Add(item);
                c.Save();
                Log.Info(c.Name, "accessory " + item.Name + " worn in slot " + slot);
                c.Send(ans);
                return;
            }
            MSGC2S_ORNAMENT_UNEQUIP off = MySerializer.Deserialize<MSGC2S_ORNAMENT_UNEQUIP>(body);
            ItemRecord piece = r.Ornaments.FirstOrDefault(i => i.Id == off.nGoodID);
            int pos = Bag.FreePos(r.OrnamentBag, r.BagSize);
            if (piece == null || pos < 0)
            {
                Log.Info(c.Name, "accessory " + off.nGoodID + ": not worn or the accessory bag is full");
                c.Send(new MSGS2C_ORNAMENT_UNEQUIP { nStatus = 0, nID = off.nGoodID, nPos = off.nPos });
                return;
            }
            r.Ornaments.Remove(piece);
            uint from = (uint)piece.Pos;
            piece.Pos = pos;
            r.OrnamentBag.Add(piece);
            c.Save();
            Log.Info(c.Name, "accessory " + piece.Name + " taken off slot " + from);
            c.Send(new MSGS2C_ORNAMENT_UNEQUIP { nStatus = 1, nID = piece.Id, nPos = from, nBackPackIndex = pos });
        }

        private static ItemRecord Piece(RoleRecord r, uint id)
        {
            return r.OrnamentBag.Concat(r.Ornaments).FirstOrDefault(i => i.Id == id);
        }

        /// <summary>The ornamentupgrade GoodsUp row of a piece's level (its row's quality, slot and StepLv), or null.</summary>
        private static XElement Level(Client c, XElement row, int level)
        {
            XElement pos = c.Tables.Rows("ornamentupgrade", "OrnamentList").Where(e => Tables.Int(e, "EquipQuality") == Tables.Int(row, "Quality"))
                .SelectMany(e => e.Elements("List")).FirstOrDefault(e => Tables.Int(e, "Pos") == Tables.Int(row, "OrnamentType"));
            return pos?.Elements("GoodsUp").FirstOrDefault(e => Tables.Int(e, "RankLv") == Tables.Int(row, "StepLv") && Tables.Int(e, "Level") == level);
        }

        private static void Train(Client c, MSGC2S_ORNAMENT_UPGRADE req)
        {
            RoleRecord r = c.Role;
            ItemRecord main = Piece(r, req.nMainGoodsID);
            List<ItemRecord> food = (req.nOtherGoodsID ?? new uint[0]).Select(id => r.OrnamentBag.FirstOrDefault(i => i.Id == id)).ToList();
            XElement ranks = c.Tables.Get("ornamentupgrade").Element("RankUpList");
            int max = Tables.Int(ranks, "AddMaxLv");
            if (main == null || food.Count == 0 || Trains(r) >= Tables.Int(ranks, "DayCanAddNum") || food.Any(i => i == null || i == main) || Bag.Prop(main, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) >= max)
            {
                Log.Info(c.Name, "accessory training of " + req.nMainGoodsID + ": refused");
                return;
            }
            int exp = 0, gems = 0;
            foreach (ItemRecord i in food)
            {
                XElement row = Bag.Row(c, i.Name);
                int doubled = req.doubleexp == 1 && Tables.Int(row, "OrnamentCanAdd") == 0 ? 2 : 1;
                exp += Bag.Prop(i, EGOODS_ADDON_PRO.EGAP_ORNAMENT_ALLEXP) + Tables.Int(row, "OrnamentBaseExp") * doubled;
                gems += Tables.Int(row, "OrnamentAddCost");
            }
            if (req.doubleexp == 1 && !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)gems))
                return;
            foreach (ItemRecord i in food)
            {
                r.OrnamentBag.Remove(i);
                Bag.Remove(c, i, PLAYER_EXTEND_ID.PEI_ORNAMENTPACKET);
            }
            XElement mainRow = Bag.Row(c, main.Name);
            int level = Bag.Prop(main, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
            int cur = Bag.Prop(main, EGOODS_ADDON_PRO.EGAP_ORNAMENT_CUREXP) + exp;
            for (XElement next = Level(c, mainRow, level + 1); next != null && level < max && cur >= Tables.Int(next, "NeedExp"); next = Level(c, mainRow, level + 1))
            {
                cur -= Tables.Int(next, "NeedExp");
                level++;
            }
            Bag.SetProp(main, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL, level);
            Bag.SetProp(main, EGOODS_ADDON_PRO.EGAP_ORNAMENT_CUREXP, cur);
            Bag.SetProp(main, EGOODS_ADDON_PRO.EGAP_ORNAMENT_ALLEXP, Bag.Prop(main, EGOODS_ADDON_PRO.EGAP_ORNAMENT_ALLEXP) + exp);
            r.OrnamentTrains = Trains(r) + 1;
            r.OrnamentTrainDay = Recharge.Today();
            c.Save();
            Rewards.ScriptVar(c, "OrnamentUpgradeNum", r.OrnamentTrains);
            Log.Info(c.Name, "accessory " + main.Name + " trained with " + food.Count + " pieces: level " + level + ", " + cur + " experience");
            MSGS2C_ORNAMENT_UPGRADE ans = new MSGS2C_ORNAMENT_UPGRADE { nMainGoodsID = main.Id, data = Bag.GoodsBytes(main) };
            ans.num = ans.data.Length;
            c.Send(ans);
        }

        private static void StepUp(Client c, uint id)
        {
            RoleRecord r = c.Role;
            ItemRecord piece = Piece(r, id);
            XElement row = piece == null ? null : Bag.Row(c, piece.Name);
            XElement ranks = c.Tables.Get("ornamentupgrade").Element("RankUpList");
            XElement rank = row == null ? null : Tables.Child(ranks, "RankUp", "RankLv", Tables.Int(row, "StepLv"));
            XElement target = row == null ? null : Bag.RowByIndex(c, Tables.Int(row, "StepUpTarget"));
            XElement cost = rank == null ? null : Bag.RowByIndex(c, Tables.Int(rank, "GoodsIndex"));
            if (target == null || cost == null || Bag.Prop(piece, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) < Tables.Int(ranks, "AddMaxLv")
                || !Bag.TakeByName(c, (string)cost.Attribute("OrigName"), Tables.Int(rank, "GoodsCount")))
            {
                Log.Info(c.Name, "accessory step up of " + id + ": refused");
                return;
            }
            piece.Name = (string)target.Attribute("OrigName");
            Bag.SetProp(piece, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL, 0);
            Bag.SetProp(piece, EGOODS_ADDON_PRO.EGAP_ORNAMENT_CUREXP, 0);
            c.Save();
            Log.Info(c.Name, "accessory " + id + " stepped up to " + piece.Name);
            Equip.Update(c, piece);
            c.Send(new MSGS2C_ORNAMENT_STEP());
        }
    }
}
