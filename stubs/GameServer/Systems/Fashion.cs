// Stand-in for the game's server: the role's fashion (job 25: UIRoleFashion), the pieces it owns and wears.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The fashion pieces a role owns (index -> star) and wears (slot -> index), sent as ECB_NEWFASHION. Buying
    /// (MSGC2S_NEWFASHION_BUY) a piece newfashion lists as CanBuy takes its Price in its PriceType money; the
    /// store keeps no goods, so the bought piece is owned at once at star 1 (answered as a rank-up). Wearing an
    /// owned piece (MSGC2S_NEWFASHION_WEAR) puts it in its EPos slot; taking it off (UNDRESS) empties the slot.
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
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(0);                           // extra level and experience
            w.Int(0);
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
            uint index = MySerializer.Deserialize<MSGC2S_NEWFASHION_BUY>(body).index;
            XElement row = c.Tables.Rows("newfashion", "Fashion").FirstOrDefault(e => Tables.Int(e, "Index") == index);
            if (row == null)
            {
                Log.Info(c.Name, "fashion " + index + ": not in newfashion");
                return;
            }
            int pos = Tables.Int(row, "EPos");
            if ((param, (int)type) == Of<MSGC2S_NEWFASHION_BUY>())
            {
                if (Tables.Int(row, "CanBuy") != 1 || r.Fashions.ContainsKey(index)
                    || !Wallet.Pay(c, (EMoneyList)Tables.Int(row, "PriceType"), (uint)Tables.Int(row, "Price")))
                {
                    Log.Info(c.Name, "fashion " + index + ": not bought");
                    return;
                }
                r.Fashions[index] = 1;
                Log.Info(c.Name, "fashion " + index + " bought for " + Tables.Int(row, "Price") + " " + (EMoneyList)Tables.Int(row, "PriceType"));
                c.Send(new MSGS2C_NEWFASHION_RANKUP { index = index, star = 1 });
            }
            else
            {
                bool wear = (param, (int)type) == Of<MSGC2S_NEWFASHION_WEAR>();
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
    }
}
