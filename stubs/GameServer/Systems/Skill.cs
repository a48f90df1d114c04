// Stand-in for the game's server: the role's skills (the skill record of the player data, the skills its level allows) and its hot keys.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A skill the role knows, and its level.</summary>
    public class SkillRecord
    {
        public int Id { get; set; }
        public int Level { get; set; }
    }

    /// <summary>
    /// Skills. The client's skill table (skill.xml, SkillConfig) lists each
    /// occupation's skills (SkillOcc) with their levels; a role knows every skill of its occupation
    /// whose level 1 its level allows (LevelLimit): on entering a map the server adds the ones it
    /// does not know yet (MSGS2C_PLAYERADDSKILL, 20/1 type 35) and puts them on free hot keys, the
    /// occupation's one skill that can neither be equipped (CanEquip) nor is passive (SkillType 5)
    /// or a buff (3) on key 0, the normal attack (HotKeySetType.HK_TYPE_SKILL_NORMALATK), the
    /// equippable ones on keys 1 to 6 (UIBottomRight's slots), in the table's SortIndex order. The
    /// player data carries them (ECB_SKILL, Player.SetSkillInfo). A hot key the client sets
    /// (MSGC2S_SETHOTKEY, 21/1 type 15: skills, and the settings other windows keep in keys) is
    /// stored and answered (MSGS2C_SETHOTKEY, 20/1 type 46 → NetManager.OnSetHotKey).
    /// </summary>
    public class SkillSystem : GameSystem
    {
        private const int PassiveType = 5;
        private const int BuffType = 3;
        private const int NormalAttackKey = 0;
        private const int LastSkillKey = 6;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_SETHOTKEY>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGC2S_SETHOTKEY m = MySerializer.Deserialize<MSGC2S_SETHOTKEY>(body);
            bool ok = m.ucIndex < c.Role.HotKeys.Length;
            if (ok)
            {
                c.Role.HotKeys[m.ucIndex] = m.unKeyVal;
                c.Save();
            }
            Log.Info(c.Name, "hot key " + m.ucIndex + " = " + m.unKeyVal + (ok ? "" : ": no such key"));
            c.Send(HotKey(c.Role, m.ucIndex, ok));
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(role.Skills.Count);
            foreach (SkillRecord s in role.Skills)
            {
                w.Int(s.Id);
                w.Int(s.Level);
                w.Int(CoolDown(tables, s.Id, s.Level));
                w.ULong(0);                 // last use: none since entering
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_SKILL, w.ToArray());
        }

        public override void Entered(Client c)
        {
            RoleRecord r = c.Role;
            List<int> keys = new List<int>();
            int learned = 0;
            foreach (XElement row in Of(c.Tables, r.Occupation).OrderBy(s => Tables.Int(s, "SortIndex")))
            {
                int id = Tables.Int(row, "SKILL_ID");
                XElement first = Level(c.Tables, id, 1);
                if (first == null || Tables.Int(first, "LevelLimit") > r.Level || r.Skills.Any(s => s.Id == id))
                    continue;
                r.Skills.Add(new SkillRecord { Id = id, Level = 1 });
                learned++;
                MSGS2C_PLAYERADDSKILL add = new MSGS2C_PLAYERADDSKILL();
                add.nSkillID = id;
                add.nSkillLevel = 1;
                add.nSkillCD = CoolDown(c.Tables, id, 1);
                c.Send(add);
                int key = FreeKey(r, row);
                if (key >= 0)
                {
                    r.HotKeys[key] = (uint)id;
                    keys.Add(key);
                }
                Log.Info(c.Name, "learns skill " + id + " (its level allows it)" + (key >= 0 ? ", on hot key " + key : ""));
            }
            foreach (int key in keys)
                c.Send(HotKey(r, key, true));
            if (learned > 0)
                c.Save();
        }

        /// <summary>The free hot key a new skill goes on, or -1 (a passive or buff skill that is not equippable goes on none).</summary>
        private static int FreeKey(RoleRecord r, XElement row)
        {
            if (Tables.Int(row, "CanEquip") == 1)
            {
                for (int k = NormalAttackKey + 1; k <= LastSkillKey; k++)
                    if (r.HotKeys[k] == 0)
                        return k;
                return -1;
            }
            int kind = Tables.Int(row, "SkillType");
            return kind != PassiveType && kind != BuffType && r.HotKeys[NormalAttackKey] == 0 ? NormalAttackKey : -1;
        }

        private static MSGS2C_SETHOTKEY HotKey(RoleRecord r, int key, bool ok)
        {
            MSGS2C_SETHOTKEY a = new MSGS2C_SETHOTKEY();
            a.cResult = (sbyte)(ok ? 1 : 0);
            a.ucIndex = (byte)key;
            a.unKeyVal = ok ? r.HotKeys[key] : 0;
            a.pid = r.CharId;
            return a;
        }

        /// <summary>A skill level's cool-down in ms (the table's CoolDownTime), 0 where the table has no such level.</summary>
        public static int CoolDown(Tables tables, int id, int level)
        {
            XElement l = Level(tables, id, level);
            return l == null ? 0 : Tables.Int(l, "CoolDownTime");
        }

        /// <summary>The skill table's rows of an occupation.</summary>
        public static IEnumerable<XElement> Of(Tables tables, int occupation)
        {
            return tables.Rows("skill", "SKILL_COMMON_SKILL").Where(s => Tables.Int(s, "SkillOcc") == occupation);
        }

        /// <summary>The LEVEL element of a skill's level in the skill table, or null.</summary>
        public static XElement Level(Tables tables, int id, int level)
        {
            XElement row = tables.Rows("skill", "SKILL_COMMON_SKILL").FirstOrDefault(s => Tables.Int(s, "SKILL_ID") == id);
            return row?.Descendants("LEVEL").FirstOrDefault(l => Tables.Int(l, "Level") == level);
        }
    }
}
