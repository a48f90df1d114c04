// Stand-in for the game's server: the charm value (MSGC2S_CHARM, 21/132), answered with MSGS2C_CHARM (20/132) as NetManager.OnCharmValueMSG reads it.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// A role's charm value is kept on it (RoleRecord.Charm). The rankings' charm button (type 1 {role})
    /// gets that role's value (MSGS2C_CHARM_THUMB_UP → UICharmValue opens); a flower (type 2) or an egg
    /// (type 3) {role, goods} of the client's CharmValue table (Info Type 2 flowers, 1 eggs) is taken from
    /// the bag and changes the role's value by its ValueChange: MSGS2C_PLACE_FLOWERS {value, 1 egg / 2 flower}.
    /// </summary>
    public class Charm : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2LOGIC_CHARM_THUMB_UP>();
                yield return Of<MSGC2LOGIC_PLACE_FLOWERS>();
                yield return Of<MSGC2LOGIC_THROW_EGG>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if (type == 1)
            {
                RoleRecord r = c.Store.FindRole(o => o.CharId == MySerializer.Deserialize<MSGC2LOGIC_CHARM_THUMB_UP>(body).id);
                if (r == null)
                    return;
                c.Send(new MSGS2C_CHARM_THUMB_UP { value = r.Charm });
                Log.Info(c.Name, "charm of '" + r.Name + "': " + r.Charm);
                return;
            }
            MSGC2LOGIC_PLACE_FLOWERS m = MySerializer.Deserialize<MSGC2LOGIC_PLACE_FLOWERS>(body);
            int kind = type == 2 ? 2 : 1;
            RoleRecord to = c.Store.FindRole(o => o.CharId == m.id);
            XElement row = c.Tables.Rows("CharmValue", "Info").Where(e => Tables.Int(e, "Type") == kind)
                .Elements("Goods").FirstOrDefault(e => Tables.Int(e, "GoodsID") == m.goodsid);
            if (to == null || row == null || !Bag.TakeByIndex(c, m.goodsid, 1))
            {
                Log.Info(c.Name, "charm goods " + m.goodsid + " to " + m.id + ": refused");
                return;
            }
            to.Charm += Tables.Int(row, "ValueChange");
            c.Save();
            c.Send(new MSGS2C_PLACE_FLOWERS { value = to.Charm, type = kind });
            Log.Info(c.Name, "'" + c.Role.Name + "' gives goods " + m.goodsid + " to '" + to.Name + "': charm " + to.Charm);
        }
    }
}
