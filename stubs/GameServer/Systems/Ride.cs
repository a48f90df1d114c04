// Stand-in for the game's server: the mount (UIRideSystem, its level and experience, riding, its looks, skins and souls).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The role's mount: level and points (ECB_RIDE_DETAIL). A level-up takes the level's material
    /// (ridelist RideInfo Stuffid x StuffCount) from the bag (MSGC2S_RIDES_LEVELUP, and
    /// MSGC2S_RIDES_AUTOMATIC_LEVELUP ucType 1); with ucType 0, the client's own "pay the shortfall in gems",
    /// the feed the bag lacks is paid in gems at NoGoodConfig's price each. Each material gives one point;
    /// MaxPoint points make the next level. Getting on and off (MSGC2S_RIDES_CHANGE_STATE, the same message both ways)
    /// turns RideOn over and tells every role on the map (MSGS2C_RIDES_CHANGE_STATE → OnChangeRideState). A look
    /// (RideModel, by Rank, up to the mount's rank) or an unlocked skin (RideFashion, by FashionID) is put in use by
    /// MSGC2S_RIDES_CHANGE_MODEL → MSGS2C_RIDES_CHANGE_MODEL {role, id, 1 for a skin} to the roles on the map. A skin of
    /// UnLockType 2 is unlocked for its goods (MSGC2S_RIDES_SKIN_ACTIVE → 20/106 type 5), at level 1; a soul (RideSoul,
    /// and the genie's PetSoul: Pet.cs) is fed its StuffCount Stuffid goods, once more up to MaxUseNum (20/106 type 4).
    /// </summary>
    public class RideSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_RIDES_AUTOMATIC_LEVELUP>();
                yield return Of<MSGC2S_RIDES_LEVELUP>();
                yield return Of<MSGC2S_RIDES_CHANGE_STATE>();
                yield return Of<MSGC2S_RIDES_CHANGE_MODEL>();
                yield return Of<MSGC2S_RIDES_FEED_SOUL>();
                yield return Of<MSGC2S_RIDES_SKIN_ACTIVE>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.UInt(role.RideLevel);
            w.UInt(role.RideExp);
            w.Bytes(Brief(role));
            Souls(w, role.RideSouls);
            w.Int(role.RideSkins.Count);
            foreach (KeyValuePair<uint, uint> s in role.RideSkins)
            {
                w.UInt(s.Key);
                w.UInt(s.Value);
                w.UInt(0);              // the skin's points
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_RIDE_DETAIL, w.ToArray());
        }

        /// <summary>The look or skin in use and the RideState (ECB_RIDE_BRIEF, as Player.DeserializeRideOther reads it, also in the detail).</summary>
        public static byte[] Brief(RoleRecord role)
        {
            RecordWriter w = new RecordWriter();
            w.UInt(role.RideUse);
            w.Byte((byte)(role.RideOn ? RideState.OnRide : RideState.OffRide));
            return w.ToArray();
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord role = c.Role;
            XElement root = c.Tables.Get("ridelist");
            if (type == Of<MSGC2S_RIDES_CHANGE_STATE>().Type)
            {
                role.RideOn = !role.RideOn;
                c.Save();
                foreach (Client o in Move.OnMap(c, true))
                    o.Send(new MSGS2C_RIDES_CHANGE_STATE { nPlayerID = role.CharId, nState = (byte)(role.RideOn ? RideState.OnRide : RideState.OffRide) });
                Log.Info(c.Name, "'" + role.Name + "' gets " + (role.RideOn ? "on" : "off") + " the mount (look " + role.RideUse + ")");
                return;
            }
            if (type == Of<MSGC2S_RIDES_CHANGE_MODEL>().Type)
            {
                uint id = (uint)MySerializer.Deserialize<MSGC2S_RIDES_CHANGE_MODEL>(body).nModelID;
                XElement look = Tables.Child(root, "RideModel", "Rank", id);
                if (look == null ? !role.RideSkins.ContainsKey(id) || Tables.Child(root, "RideFashion", "FashionID", id) == null : id > Rank(root, role))
                {
                    Log.Info(c.Name, "mount look " + id + ": not owned");
                    return;
                }
                role.RideUse = id;
                c.Save();
                foreach (Client o in Move.OnMap(c, true))
                    o.Send(new MSGS2C_RIDES_CHANGE_MODEL { nPlayerID = role.CharId, nModelID = id, isIllusion = look == null ? 1u : 0u });
                Log.Info(c.Name, "mount " + (look == null ? "skin " : "look ") + id + " in use");
                return;
            }
            if (type == Of<MSGC2S_RIDES_FEED_SOUL>().Type)
            {
                uint id = MySerializer.Deserialize<MSGC2S_RIDES_FEED_SOUL>(body).nSoulID;
                XElement soul = Tables.Child(root, "RideSoul", "SoulID", id);
                int n = Feed(c, soul, role.RideSouls, soul != null && Tables.Int(soul, "NeedRank") <= Rank(root, role));
                if (n > 0)
                    c.Send(new MSGS2C_RIDES_FEED_SOUL { nSoulID = id, nCurCount = n });
                return;
            }
            if (type == Of<MSGC2S_RIDES_SKIN_ACTIVE>().Type)
            {
                uint id = MySerializer.Deserialize<MSGC2S_RIDES_SKIN_ACTIVE>(body).nSkinID;
                XElement skin = Tables.Child(root, "RideFashion", "FashionID", id);
                XElement goods = skin == null ? null : Bag.RowByIndex(c, Tables.Int(skin, "UnLockGoodsID"));
                if (goods == null || role.RideSkins.ContainsKey(id) || Tables.Int(skin, "UnLockType") != 2
                    || !Bag.TakeByName(c, (string)goods.Attribute("OrigName"), Tables.Int(skin, "UnLockGoodsNum")))
                {
                    Log.Info(c.Name, "mount skin " + id + ": not unlocked");
                    return;
                }
                role.RideSkins[id] = 1;
                c.Save();
                c.Send(new MSGS2C_RIDES_SKIN_ACTIVE { nSkinID = id });
                Log.Info(c.Name, "mount skin " + id + " unlocked for " + Tables.Int(skin, "UnLockGoodsNum") + " " + (string)goods.Attribute("OrigName"));
                return;
            }
            byte ucType = type == Of<MSGC2S_RIDES_LEVELUP>().Type ? (byte)1 : MySerializer.Deserialize<MSGC2S_RIDES_AUTOMATIC_LEVELUP>(body).ucType;
            RoleRecord r = c.Role;
            XElement level = Tables.Child(root, "RideInfo", "Level", r.RideLevel);
            XElement stuff = level == null ? null : Bag.RowByIndex(c, Tables.Int(level, "Stuffid"));
            if (stuff == null || Tables.Int(level, "MaxPoint") <= 0)
            {
                Log.Info(c.Name, "mount level-up at level " + r.RideLevel + " (type " + ucType + "): not answered");
                return;
            }
            int count = Tables.Int(level, "StuffCount");
            string name = (string)stuff.Attribute("OrigName");
            int have = System.Math.Min(count, Bag.Count(c, name));
            XElement price = c.Tables.Rows("NoGoodConfig", "NoGood").FirstOrDefault(e => Tables.Int(e, "GoodIndex") == Tables.Int(level, "Stuffid"));
            uint gems = (uint)((price == null ? 0 : Tables.Int(price, "Price")) * (count - have));
            if (have < count && (ucType != 0 || price == null || !Wallet.Pay(c, EMoneyList.EML_GEM, gems)))
            {
                if (ucType == 0 && price != null)
                    Notice.Tip(c, Notice.NoGems, TIPS_TYPE._System);
                Log.Info(c.Name, "mount level-up at level " + r.RideLevel + ": " + have + " of " + count + " feed");
                return;
            }
            Bag.TakeByName(c, name, have);
            r.RideExp += (uint)count;
            if (r.RideExp >= Tables.Int(level, "MaxPoint"))
            {
                r.RideExp = 0;
                r.RideLevel++;
            }
            c.Save();
            Log.Info(c.Name, "mount level-up for " + have + " feed and " + gems + " gems: level " + r.RideLevel + ", " + r.RideExp + " points");
            c.Send(new MSGS2C_RIDES_LEVELUP { nLevel = r.RideLevel, nCurPoint = r.RideExp });
        }

        /// <summary>The mount's rank: its level's RideInfo Rank (ridelist's own levels, not a skin's).</summary>
        private static int Rank(XElement root, RoleRecord role)
        {
            return Tables.Int(Tables.Child(root, "RideInfo", "Level", role.RideLevel) ?? new XElement("none"), "Rank");
        }

        /// <summary>The souls fed, as the mount's and the genie's records list them: a count, then each soul id and its feeds.</summary>
        public static void Souls(RecordWriter w, Dictionary<uint, int> fed)
        {
            w.Int(fed.Count);
            foreach (KeyValuePair<uint, int> s in fed)
            {
                w.UInt(s.Key);
                w.Int(s.Value);
            }
        }

        /// <summary>
        /// Feeds a soul (a RideSoul or PetSoul row) once, when allowed and below its MaxUseNum: its StuffCount Stuffid
        /// goods taken from the bag, the feeds kept in fed. The feeds now, or 0 when refused (logged).
        /// </summary>
        public static int Feed(Client c, XElement soul, Dictionary<uint, int> fed, bool allowed)
        {
            uint id = (uint)Tables.Int(soul ?? new XElement("none"), "SoulID");
            fed.TryGetValue(id, out int n);
            XElement stuff = soul == null ? null : Bag.RowByIndex(c, Tables.Int(soul, "Stuffid"));
            if (!allowed || stuff == null || n >= Tables.Int(soul, "MaxUseNum") || !Bag.TakeByName(c, (string)stuff.Attribute("OrigName"), Tables.Int(soul, "StuffCount")))
            {
                Log.Info(c.Name, "soul " + id + ": not fed (" + n + " feeds)");
                return 0;
            }
            fed[id] = n + 1;
            c.Save();
            Log.Info(c.Name, "soul " + id + " fed " + Tables.Int(soul, "StuffCount") + " " + (string)stuff.Attribute("OrigName") + ": " + fed[id] + " of " + Tables.Int(soul, "MaxUseNum"));
            return fed[id];
        }
    }
}
