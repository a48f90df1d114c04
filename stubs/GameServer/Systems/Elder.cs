// Stand-in for the game's server: the elder scroll generals (上古卷轴, 21/elder): the generals a role has open and their potential levels, from the client's ElderConfig table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>An elder general a role has open, with its potentials' levels (potential id to level).</summary>
    public class ElderRecord
    {
        public int Id { get; set; }
        public Dictionary<int, int> Potentials { get; set; } = new Dictionary<int, int>();
    }

    public class Elder : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_ELDER_POTENLEVELUP>();
                yield return Of<MSGC2S_ELDER_EQUIP>();
            }
        }

        /// <summary>ECB_ELDERS as Player.SetElderScrollData reads it.</summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(role.Elders.Count);
            foreach (ElderRecord e in role.Elders)
            {
                w.Int(e.Id);
                w.Int(e.Potentials.Count);
                foreach (KeyValuePair<int, int> p in e.Potentials)
                {
                    w.Int(p.Key);
                    w.Int(p.Value);
                }
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_ELDERS, w.ToArray());
            RecordWriter worn = new RecordWriter();
            worn.Int(role.ElderEquips.Count);
            foreach (int id in role.ElderEquips)
                worn.Int(id);
            yield return (ECBINARYDATAWITHCLIENT.ECB_ELDER_EQUIP, worn.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_ELDER_EQUIP>())
                Equip(c, MySerializer.Deserialize<MSGC2S_ELDER_EQUIP>(body));
            else
                LevelUp(c, MySerializer.Deserialize<MSGC2S_ELDER_POTENLEVELUP>(body));
        }

        /// <summary>
        /// Puts a battlefield general (ElderConfig Type 4) the role has open in use (nOptType 1), at
        /// most two at once as UIElderBaseSkill checks, or out of use (2); 20/elder type 4 {elder, opt}.
        /// </summary>
        private void Equip(Client c, MSGC2S_ELDER_EQUIP m)
        {
            List<int> worn = c.Role.ElderEquips;
            bool on = m.nOptType == (int)EEquipOpt.EO_EQUIP;
            XElement elder = c.Tables.Row("ElderConfig", "Elder", "ElderID", m.nElderID);
            if (elder == null || Tables.Int(elder, "Type") != 4 || !c.Role.Elders.Any(x => x.Id == m.nElderID)
                || (on ? worn.Contains(m.nElderID) || worn.Count >= 2 : !worn.Contains(m.nElderID)))
            {
                Log.Info(c.Name, "elder " + m.nElderID + " equip " + m.nOptType + " refused");
                return;
            }
            if (on)
                worn.Add(m.nElderID);
            else
                worn.Remove(m.nElderID);
            c.Save();
            MSGS2C_ELDER_EQUIP r = new MSGS2C_ELDER_EQUIP();
            r.nElderID = m.nElderID;
            r.nOptType = m.nOptType;
            c.Send(r);
            Log.Info(c.Name, "elder " + m.nElderID + (on ? " in use" : " out of use") + "; in use: " + string.Join(",", worn));
        }

        /// <summary>
        /// The next PotenLv row of an open general's potential: its role level, its prerequisite
        /// potential and its NeedLiLian in experience (EML_LILIAN), as UIElderSkillUP checks them; the
        /// BaseRatio is taken as success. 20/elder type 1 {elder, potential, new level}.
        /// </summary>
        private void LevelUp(Client c, MSGC2S_ELDER_POTENLEVELUP m)
        {
            ElderRecord e = c.Role.Elders.FirstOrDefault(x => x.Id == m.nElderID);
            XElement elder = c.Tables.Row("ElderConfig", "Elder", "ElderID", m.nElderID);
            int level = e == null ? 0 : e.Potentials.GetValueOrDefault(m.nPotenID);
            XElement next = elder == null ? null : elder.Elements("PotenLv").FirstOrDefault(x => Tables.Int(x, "PotenID") == m.nPotenID && Tables.Int(x, "Level") == level + 1);
            int pre = next == null ? 0 : Tables.Int(next, "PrePotenID");
            if (e == null || next == null || c.Role.Level < Tables.Int(next, "NeedRoleLevel")
                || (pre > 0 && e.Potentials.GetValueOrDefault(pre) < Tables.Int(next, "PrePotenLv"))
                || !Wallet.Pay(c, EMoneyList.EML_LILIAN, (uint)Tables.Int(next, "NeedLiLian")))
            {
                Log.Info(c.Name, "elder " + m.nElderID + " potential " + m.nPotenID + " level up refused");
                return;
            }
            e.Potentials[m.nPotenID] = level + 1;
            c.Save();
            MSGS2C_ELDER_POTENUPDATE u = new MSGS2C_ELDER_POTENUPDATE();
            u.nElderID = e.Id;
            u.nPotenID = m.nPotenID;
            u.nPotenLevel = level + 1;
            c.Send(u);
            Log.Info(c.Name, "elder " + e.Id + " potential " + m.nPotenID + " to level " + (level + 1) + " for " + Tables.Int(next, "NeedLiLian") + " experience");
        }
    }
}
