// Stand-in for the game's login server and gateway: the player-data payload (records read by NetManager.DeserializeData) and the role-list entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ServerStandIn
{
    /// <summary>
    /// Writes numbers and strings the way the game's BinarySerializer reads them: little-endian,
    /// a string as an i32 byte length and its CONST.MyEncoding bytes.
    /// </summary>
    public class RecordWriter
    {
        private readonly MemoryStream ms = new MemoryStream();
        private readonly BinaryWriter w;

        public RecordWriter()
        {
            w = new BinaryWriter(ms, Encoding.UTF8, true);
        }

        public void Byte(byte v) { w.Write(v); }
        public void Short(short v) { w.Write(v); }
        public void Int(int v) { w.Write(v); }
        public void UInt(uint v) { w.Write(v); }
        public void ULong(ulong v) { w.Write(v); }
        public void Float(float v) { w.Write(v); }
        public void Bytes(byte[] v) { w.Write(v); }

        public void String(string s)
        {
            byte[] b = CONST.MyEncoding.GetBytes(s ?? string.Empty);
            w.Write(b.Length);
            w.Write(b);
        }

        public byte[] ToArray()
        {
            w.Flush();
            return ms.ToArray();
        }
    }

    public static class PlayerData
    {
        /// <summary>Record type that ends the list (NetManager.DeserializeData).</summary>
        public const uint EndRecord = 1000;

        /// <summary>
        /// The decoded player data: u32 record count (the client skips this word), u32 end offset
        /// (absolute, header included), then records {u32 type, u32 size, bytes}, closed by an
        /// empty record of type 1000: the BASEPROPERTY record that makes the main player, then its
        /// bag, its worn equipment, its money and its achievements.
        /// </summary>
        public static byte[] Decoded(RoleRecord role, Tables tables)
        {
            RecordWriter bag = new RecordWriter();
            bag.Int(role.BagSize);
            Items(bag, role.Items);
            RecordWriter money = new RecordWriter();
            money.UInt(role.Gold);
            money.UInt(role.Coupons);
            money.UInt(role.Gem);
            int more = role.Currencies.Count == 0 ? 0 : role.Currencies.Keys.Max() + 1;
            money.Int(more);                // further currencies, by type from 0
            for (int i = 0; i < more; i++)
                money.UInt(role.Currencies.GetValueOrDefault(i));
            (ECBINARYDATAWITHCLIENT Type, byte[] Data)[] records = new (ECBINARYDATAWITHCLIENT Type, byte[] Data)[]
            {
                (ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY, BaseProperty(role)),
                (ECBINARYDATAWITHCLIENT.ECB_PACKET, bag.ToArray()),
                (ECBINARYDATAWITHCLIENT.ECB_EQUIPMENT, Items(role.Equips)),
                (ECBINARYDATAWITHCLIENT.ECB_MONEY, money.ToArray()),
            }.Concat(Systems.All.SelectMany(s => s.Records(role, tables))).ToArray();
            return Pack(records);
        }

        /// <summary>Records in the frame NetManager.DeserializeData reads for a player (count, end offset, records, end record).</summary>
        public static byte[] Pack((ECBINARYDATAWITHCLIENT Type, byte[] Data)[] records)
        {
            int end = 8 + 8;
            foreach (var r in records)
                end += 8 + r.Data.Length;
            RecordWriter w = new RecordWriter();
            w.UInt((uint)records.Length);
            w.UInt((uint)end);
            foreach (var r in records)
            {
                w.UInt((uint)r.Type);
                w.UInt((uint)r.Data.Length);
                w.Bytes(r.Data);
            }
            w.UInt(EndRecord);
            w.UInt(0);
            return w.ToArray();
        }

        /// <summary>The 20/1 type 0 answer: the decoded data LZW-encoded with the game's own LZW.</summary>
        public static MSGS2C_PLAYERDATAANSWER Answer(RoleRecord role, Tables tables)
        {
            byte[] decoded = Decoded(role, tables);
            MSGS2C_PLAYERDATAANSWER msg = (MSGS2C_PLAYERDATAANSWER)Activator.CreateInstance(typeof(MSGS2C_PLAYERDATAANSWER), true);
            msg.dwCharID = role.CharId;
            msg.data = LZW.lzw_encode(decoded, decoded.Length);
            msg.num = msg.data.Length;
            return msg;
        }

        /// <summary>
        /// The BASEPROPERTY record in the order Role.SetBaseInfo (Role.cs) and then
        /// Player.SerializerData (Player.ExtraDataTotems.cs) read it.
        /// </summary>
        public static byte[] BaseProperty(RoleRecord r)
        {
            // GraphicsID 0: the role's own body, not a transform model
            RecordWriter w = RoleBase(ObjectType.NTYPE_PLAYER, r.CharId, 0, r.Name, r.MapId, r.RegionId, r.X, r.Z, r.Dir, r.Speed);
            // Player.SerializerData
            w.Int(r.Level);
            w.ULong(r.Exp);
            w.Byte(r.Occupation);
            w.Byte(r.OccStage);
            w.Byte(r.Gender);
            w.Byte(r.Country);
            w.Byte(r.Camp);
            w.Byte(r.Head);
            w.Byte(r.Stature);
            w.ULong(r.Hp);
            w.UInt(r.Mp);
            w.ULong(r.MaxHp);
            w.UInt(r.MaxMp);
            w.Int(r.Vip);
            w.Byte(32);
            for (int i = 0; i < 32; i++)
                w.UInt(r.HotKeys != null && i < r.HotKeys.Length ? r.HotKeys[i] : 0);
            w.Int(r.Power);
            w.Float(r.ActionSpeed);
            w.UInt(r.VipTime);
            return w.ToArray();
        }

        /// <summary>
        /// An item in the order Goods.SetBaseInfo (Goods.cs) reads it: a bag item has no graphics,
        /// map or place; its creation id is its id.
        /// </summary>
        public static void Goods(RecordWriter w, ItemRecord item)
        {
            // Its state is read and not used.
            w.Bytes(RoleBase(ObjectType.NTYPE_GOODS, item.Id, 0, item.Name, 0, 0, 0, 0, 0, 0).ToArray());
            w.UInt(0);                      // base properties index
            w.Int(item.Amount);
            w.ULong(item.Id);               // creation id
            w.Int(item.Addons.Count);
            foreach (ItemAddon a in item.Addons)
            {
                w.Int(a.Type);
                w.Int(a.Value);
            }
        }

        /// <summary>The part of a shape's record that Role.SetBaseInfo reads, for players and monsters alike.</summary>
        public static RecordWriter RoleBase(ObjectType type, uint id, int graphicsId, string orgName, int mapId, int regionId, float x, float z, float dir, float speed)
        {
            RecordWriter w = new RecordWriter();
            w.Int((int)type);
            w.UInt(id);
            w.Int(graphicsId);
            w.String(orgName);
            w.Int(mapId);
            w.Int(regionId);
            w.Float(x);
            w.Float(z);
            w.Float(dir);
            w.Int(0);                       // nPos
            w.Float(speed);
            w.Short((short)RoleState.STATE_PEACE);
            w.Short(0);                     // action
            return w;
        }

        /// <summary>A list of items as the bag, depot and equipment records hold them: the count,
        /// then each item's slot and goods record.</summary>
        public static byte[] Items(List<ItemRecord> items)
        {
            RecordWriter w = new RecordWriter();
            Items(w, items);
            return w.ToArray();
        }

        public static void Items(RecordWriter w, List<ItemRecord> items)
        {
            w.Int(items.Count);
            foreach (ItemRecord item in items)
            {
                w.Int(item.Pos);
                Goods(w, item);
            }
        }

        /// <summary>The 20/1 type 3 region enter to the role's map and place: loginType 1 on entering the world, 0 on a move between maps.</summary>
        public static MSGS2C_RGNENTER RegionEnter(RoleRecord role, uint usage, int loginType)
        {
            MSGS2C_RGNENTER enter = new MSGS2C_RGNENTER();
            enter.nMapID = role.MapId;
            enter.nMapResID = role.MapResId;
            enter.nRegionID = role.RegionId;
            enter.nRegionResID = role.MapResId;
            enter.fX = role.X;
            enter.fZ = role.Z;
            enter.usage = usage;
            enter.occupationcountry = role.Country;
            enter.dir = (int)role.Dir;
            enter.loginType = loginType;
            enter.switchid = 0;
            return enter;
        }

        /// <summary>A role-list slot (SelectUserInfo); null gives the empty slot (CharID 0).</summary>
        public static SelectUserInfo Slot(RoleRecord r)
        {
            SelectUserInfo s = new SelectUserInfo();
            s.CharEquip = new Equipment();
            s.new_fashion = new uint[3];
            s.CharName = string.Empty;
            if (r == null)
                return s;
            s.CharID = r.CharId;
            s.Level = (uint)r.Level;
            s.Occupation = r.Occupation;
            s.Gender = r.Gender;
            s.Country = r.Country;
            s.RegionID = (uint)r.RegionId;
            s.MapID = (uint)r.MapId;
            s.X = (uint)r.X;
            s.Z = (uint)r.Z;
            s.nHead = r.Head;
            s.nStature = r.Stature;
            s.nConstellation = r.Constellation;
            s.createzoneid = (uint)r.ZoneId;
            s.petScale = 1f;
            s.Createtime = r.CreateTime;
            s.CharName = r.Name;
            return s;
        }
    }
}
