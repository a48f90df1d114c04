// Stand-in for the game's server: the medals (UIMedal), activated and levelled with goods.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The role's medals (ECB_MEDAL: id, level, experience). A level-up (MSGC2S_MEDAL_LEVELUP) takes one of the
    /// goods it names from the bag: one of the medal's UnlockStuff while it is not active, one of its Stuff after;
    /// each gives one point of experience, and the level's Exp points make the next level, up to the last List
    /// row (the client's table gives no experience a material, so a material counts one, as a mount's does).
    /// </summary>
    public class MedalSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_MEDAL_LEVELUP>(); }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.UInt((uint)role.Medals.Count);
            foreach (MedalRecord m in role.Medals)
            {
                w.UInt(m.Id);
                w.Int(m.Level);
                w.Int(m.Exp);
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_MEDAL, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGC2S_MEDAL_LEVELUP req = MySerializer.Deserialize<MSGC2S_MEDAL_LEVELUP>(body);
            RoleRecord r = c.Role;
            XElement medal = c.Tables.Row("medallist", "Medal", "ID", req.nMedalID);
            MedalRecord m = r.Medals.FirstOrDefault(x => x.Id == req.nMedalID) ?? new MedalRecord { Id = req.nMedalID };
            XElement level = Tables.Child(medal, "List", "Level", m.Level);
            XElement goods = Bag.RowByIndex(c, req.nStuffID);
            bool fits = medal != null && medal.Elements(m.Level == 0 ? "UnlockStuff" : "Stuff").Any(e => Tables.Int(e, "StuffID") == req.nStuffID);
            if (!fits || level == null || Tables.Int(level, "Exp") <= 0 || goods == null || !Bag.TakeByName(c, (string)goods.Attribute("OrigName"), 1))
            {
                Log.Info(c.Name, "medal " + req.nMedalID + " level " + m.Level + " with goods " + req.nStuffID + ": refused");
                return;
            }
            if (!r.Medals.Contains(m))
                r.Medals.Add(m);
            if (++m.Exp >= Tables.Int(level, "Exp"))
            {
                m.Level++;
                m.Exp = 0;
            }
            c.Save();
            Log.Info(c.Name, "medal " + m.Id + ": level " + m.Level + ", " + m.Exp + " points");
            c.Send(new MSGS2C_MEDAL_LEVELUP { nMedalIdx = m.Id, nLevel = m.Level, nExp = m.Exp });
        }
    }

    /// <summary>A medal of the role: its medallist ID, level (1 once activated) and experience.</summary>
    public class MedalRecord
    {
        public uint Id { get; set; }
        public int Level { get; set; }
        public int Exp { get; set; }
    }
}
