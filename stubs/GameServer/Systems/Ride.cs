// Stand-in for the game's server: the mount (job 26: UIRideSystem, its level and experience).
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
    /// MaxPoint points make the next level.
    /// </summary>
    public class RideSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_RIDES_AUTOMATIC_LEVELUP>();
                yield return Of<MSGC2S_RIDES_LEVELUP>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.UInt(role.RideLevel);
            w.UInt(role.RideExp);
            w.UInt(0);                  // the skin in use: none
            w.Byte(0);                  // RideState: not riding
            w.Int(0);                   // souls fed
            w.Int(0);                   // skins unlocked
            yield return (ECBINARYDATAWITHCLIENT.ECB_RIDE_DETAIL, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            byte ucType = type == Of<MSGC2S_RIDES_LEVELUP>().Type ? (byte)1 : MySerializer.Deserialize<MSGC2S_RIDES_AUTOMATIC_LEVELUP>(body).ucType;
            RoleRecord r = c.Role;
            XElement level = c.Tables.Rows("ridelist", "RideInfo").FirstOrDefault(e => Tables.Int(e, "Level") == r.RideLevel);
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
    }
}
