// Stand-in for the game's server: the demon-spirit gear (魔灵, 21/120): equip, upgrade and decompose, from the client's moling table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class Moling : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MOLING_EQUIP>();
                yield return Of<MSGC2S_MOLING_DECOMPOSE>();
                yield return Of<MSGC2S_MOLING_UPGRADE>();
            }
        }

        /// <summary>ECB_MOLING as Player.DeserializeMoling reads it.</summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            GearRecord.Write(w, role.Molings);
            yield return (ECBINARYDATAWITHCLIENT.ECB_MOLING, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            switch (type)
            {
                case 1: Equip(c, MySerializer.Deserialize<MSGC2S_MOLING_EQUIP>(body)); break;
                case 2: Decompose(c, MySerializer.Deserialize<MSGC2S_MOLING_DECOMPOSE>(body)); break;
                case 3: Upgrade(c, MySerializer.Deserialize<MSGC2S_MOLING_UPGRADE>(body).nID); break;
            }
        }

        private static XElement MolRow(Client c, int index)
        {
            return c.Tables.Row("moling", "Moling", "GIndex", index);
        }

        private static XElement LevelRow(Client c, int index, int level)
        {
            return Tables.Child(MolRow(c, index), "LevelInfo", "Level", level);
        }

        private static void SendPos(Client c, int pos, int id)
        {
            MSGS2C_MOLING_UPDATEPOSINFO u = new MSGS2C_MOLING_UPDATEPOSINFO();
            u.nPos = (byte)pos;
            u.nID = id;
            c.Send(u);
        }

        /// <summary>
        /// Puts the spirit on the first GrooveList slot of its MolEquipType that the role's level
        /// opens (an empty one first; else the first, whose spirit comes off), or takes it off.
        /// </summary>
        private void Equip(Client c, MSGC2S_MOLING_EQUIP m)
        {
            GearRecord mol = c.Role.Molings.FirstOrDefault(x => x.Id == m.nID);
            if (mol != null && m.nType == (int)molingStatus.Unequiped && mol.Pos > 0)
            {
                SendPos(c, mol.Pos, 0);
                Log.Info(c.Name, "demon spirit " + mol.Id + " off slot " + mol.Pos);
                mol.Pos = 0;
                c.Save();
                return;
            }
            XElement row = mol == null ? null : MolRow(c, mol.Index);
            List<int> slots = row == null ? new List<int>() : c.Tables.Rows("moling", "Groove")
                .Where(g => Tables.Int(g, "MolEquipType") == Tables.Int(row, "MolEquipType") && Tables.Int(g, "OpenLv") <= c.Role.Level)
                .Select(g => Tables.Int(g, "Pos")).ToList();
            if (slots.Count == 0 || m.nType != (int)molingStatus.Equiped || mol.Pos > 0)
            {
                Log.Info(c.Name, "demon spirit " + m.nID + " equip refused");
                return;
            }
            int pos = slots.FirstOrDefault(p => !c.Role.Molings.Any(x => x.Pos == p));
            if (pos == 0)
                pos = slots[0];
            foreach (GearRecord old in c.Role.Molings.Where(x => x.Pos == pos))
                old.Pos = 0;
            mol.Pos = pos;
            c.Save();
            SendPos(c, pos, mol.Id);
            Log.Info(c.Name, "demon spirit " + mol.Id + " (index " + mol.Index + ") on slot " + pos);
        }

        /// <summary>One level up for its level's NextExp in spirit stones (EML_MOLING1, as UIMolUp checks).</summary>
        private void Upgrade(Client c, int id)
        {
            GearRecord mol = c.Role.Molings.FirstOrDefault(x => x.Id == id);
            if (mol == null || !mol.Raise(c, LevelRow(c, mol.Index, mol.Level), LevelRow(c, mol.Index, mol.Level + 1), EMoneyList.EML_MOLING1))
            {
                Log.Info(c.Name, "demon spirit " + id + " upgrade refused");
                return;
            }
            MSGS2C_MOLING_UPDATE u = new MSGS2C_MOLING_UPDATE();
            u.nID = mol.Id;
            u.nLevel = mol.Level;
            u.nCurExp = mol.Exp;
            c.Send(u);
            Log.Info(c.Name, "demon spirit " + mol.Id + " to level " + mol.Level + ", " + mol.Exp + " stones in it");
        }

        /// <summary>The spirits not worn go back as stones: each its level's SwallowExp (the decompose window's preview).</summary>
        private void Decompose(Client c, MSGC2S_MOLING_DECOMPOSE m)
        {
            List<GearRecord> gone = GearRecord.Unworn(c.Role.Molings, m.nOtherID, m.num);
            if (gone.Count == 0)
                return;
            uint gain = (uint)gone.Sum(x => { XElement l = LevelRow(c, x.Index, x.Level); return l == null ? 0 : Tables.Int(l, "SwallowExp"); });
            foreach (GearRecord x in gone)
                c.Role.Molings.Remove(x);
            MSGS2C_MOLING_DEL del = new MSGS2C_MOLING_DEL();
            del.id = gone.Select(x => x.Id).ToArray();
            del.num = del.id.Length;
            c.Send(del);
            Wallet.Gain(c, EMoneyList.EML_MOLING1, gain);
            c.Save();
            c.Send(new MSGS2C_MOLING_DECOMPOSE());
            Log.Info(c.Name, "decomposed " + gone.Count + " demon spirit(s) for " + gain + " stones");
        }
    }
}
