// Stand-in for the game's server: the mythical beasts (神兽, 21/121): which beasts a role has awakened and which assist it, from the client's mythicalanimals table.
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

    public class Beast : GameSystem
    {
        /// <summary>Beasts that assist at once before any extra place (UISSInfo counts the extra places from 3).</summary>
        public const uint BaseAssists = 3;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_MA_USE>(); }
        }

        /// <summary>
        /// ECB_MA as Player.DeserializeShenShou reads it: the assist places, every beast of the table
        /// (its open and assist flags from RoleRecord.Beasts, no gear kept), an empty gear bag.
        /// </summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            List<XElement> beasts = tables.Rows("mythicalanimals", "Animals").ToList();
            RecordWriter w = new RecordWriter();
            w.UInt(BaseAssists);
            w.UInt((uint)beasts.Count);
            foreach (XElement b in beasts)
            {
                BeastRecord r = role.Beasts.FirstOrDefault(x => x.Id == Tables.Int(b, "id"));
                w.UInt((uint)Tables.Int(b, "id"));
                w.Int(r != null && r.Use ? 1 : 0);
                w.Int(r != null && r.Open ? 1 : 0);
                w.UInt(0);
            }
            w.Byte(0);
            yield return (ECBINARYDATAWITHCLIENT.ECB_MA, w.ToArray());
        }

        /// <summary>An awakened beast assists while fewer than the assist places do, or is recalled; 20/121 type 8 {beast, 1 or 0}.</summary>
        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGC2S_MA_USE m = MySerializer.Deserialize<MSGC2S_MA_USE>(body);
            BeastRecord b = c.Role.Beasts.FirstOrDefault(x => x.Id == m.nMAID);
            bool use = m.nUse == 1;
            if (b == null || !b.Open || b.Use == use || (use && c.Role.Beasts.Count(x => x.Use) >= BaseAssists))
            {
                Log.Info(c.Name, "beast " + m.nMAID + (use ? " assist" : " recall") + " refused");
                return;
            }
            b.Use = use;
            c.Save();
            MSGS2C_MA_IS_USE r = new MSGS2C_MA_IS_USE();
            r.nMAID = m.nMAID;
            r.nIsUse = use ? 1u : 0u;
            c.Send(r);
            Log.Info(c.Name, "beast " + b.Id + (use ? " assists" : " recalled") + "; " + c.Role.Beasts.Count(x => x.Use) + " of " + BaseAssists + " assisting");
        }
    }
}
