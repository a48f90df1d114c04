// Stand-in for the game's server: accessories (job 36: the bag's accessory tab UIPeiShi), worn and taken off.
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
    /// </summary>
    public class Ornament : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_ORNAMENT_EQUIP>();
                yield return Of<MSGC2S_ORNAMENT_UNEQUIP>();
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

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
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
    }
}
