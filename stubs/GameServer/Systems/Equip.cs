// Stand-in for the game's server: wearing equipment and its enhancement (jobs.md 39): equip, unequip, strengthen, inlay, polish, suit, refine, mastery, inherit.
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
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_EQUIP>())
                Wear(c, MySerializer.Deserialize<MSGC2S_EQUIP>(body).nGoodID);
            else if (m == Of<MSGC2S_UNEQUIP>())
                TakeOff(c, MySerializer.Deserialize<MSGC2S_UNEQUIP>(body).nGoodID);
            c.Save();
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
    }
}
