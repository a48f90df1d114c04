// Stand-in for the game's server: the talents (21/122, UISkill's talent tab UIMySkillTalent), from the client's talentskillconfig table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The talent levels the role learned (RoleRecord.Talents, talent id -> level). The points: one a level from the
    /// level the talent tab opens (functionuselimit 119 UseLevel; the client's tables give no other count), less the
    /// levels learned. Sent on entering as ECB_NG (Player.DeserializeRoleTalent) and 20/122 type 1 MSGS2C_NG_POINT.
    /// </summary>
    public class Talent : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_NG_ADD_POINT>();
                yield return Of<MSGC2S_NG_RESET>();
            }
        }

        static uint Points(RoleRecord r, Tables t)
        {
            XElement open = t.Row("functionuselimit", "FunctionLimit", "functionID", ModuleUnLock.Model_Talent);
            int from = open == null ? 1 : Tables.Int(open, "UseLevel");
            return (uint)System.Math.Max(0, r.Level - from + 1 - r.Talents.Values.Sum());
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.UInt(Points(role, tables));
            w.UInt((uint)role.Talents.Count);
            foreach (KeyValuePair<int, int> t in role.Talents)
            {
                w.UInt((uint)t.Key);
                w.Int(t.Value);
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_NG, w.ToArray());
        }

        public override void Entered(Client c)
        {
            SendPoints(c);
        }

        /// <summary>The points left, on entering and at each level the role gains (Quests.AddExp).</summary>
        public static void SendPoints(Client c)
        {
            c.Send(new MSGS2C_NG_POINT { nPoint = Points(c.Role, c.Tables) });
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_NG_RESET>())
                Reset(c, MySerializer.Deserialize<MSGC2S_NG_RESET>(body).nCostFlag);
            else
                Add(c, MySerializer.Deserialize<MSGC2S_NG_ADD_POINT>(body));
        }

        /// <summary>
        /// A talent of that tree (TalentSKill TalentBranchID), not locked (ThisNoSkill), below maxLevel, whose next
        /// level's prerequisite talent (preSkillID at preSkillLv) is learned, with a point left: one level more;
        /// 20/122 type 2 MSGS2C_NG_ADD_POINT {talent, its level, the points left}. Else logged, no answer (the
        /// window checks the same first).
        /// </summary>
        static void Add(Client c, MSGC2S_NG_ADD_POINT m)
        {
            RoleRecord r = c.Role;
            XElement talent = Tables.Child(c.Tables.Row("talentskillconfig", "TalentSKill", "TalentBranchID", m.nBranchID), "Talent", "id", m.nID);
            int level = r.Talents.GetValueOrDefault((int)m.nID);
            XElement next = Tables.Child(talent, "LvInfo", "level", level + 1);
            int pre = next == null ? 0 : Tables.Int(next, "preSkillID");
            if (next == null || Tables.Int(talent, "ThisNoSkill") == 1 || level >= Tables.Int(talent, "maxLevel") || Points(r, c.Tables) == 0
                || (pre > 0 && r.Talents.GetValueOrDefault(pre) < Tables.Int(next, "preSkillLv")))
            {
                Log.Info(c.Name, "talent " + m.nID + " of tree " + m.nBranchID + " refused: level " + level + ", " + Points(r, c.Tables) + " points");
                return;
            }
            r.Talents[(int)m.nID] = level + 1;
            c.Save();
            uint left = Points(r, c.Tables);
            c.Send(new MSGS2C_NG_ADD_POINT { nID = m.nID, nPoint = level + 1, nSurplusPoint = left });
            Log.Info(c.Name, "talent " + m.nID + " to level " + (level + 1) + ", " + left + " points left");
        }

        /// <summary>
        /// Cost flag 1: the Reset row's goodsCost of goods goodsID from the bag; 2: its gemCost gems. All talents
        /// forgotten, their points back: 20/122 type 3 MSGS2C_NG_RESET {the points}. Short of the cost: logged, no answer.
        /// </summary>
        static void Reset(Client c, int flag)
        {
            XElement cost = c.Tables.Rows("talentskillconfig", "Reset").FirstOrDefault() ?? new XElement("Reset");
            XElement goods = Bag.RowByIndex(c, Tables.Int(cost, "goodsID"));
            bool paid = flag == 1 ? goods != null && Bag.TakeByName(c, (string)goods.Attribute("OrigName"), Tables.Int(cost, "goodsCost"))
                : flag == 2 && Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(cost, "gemCost"));
            if (!paid)
            {
                Log.Info(c.Name, "talent reset (cost flag " + flag + ") refused: cost not held");
                return;
            }
            c.Role.Talents.Clear();
            c.Save();
            uint points = Points(c.Role, c.Tables);
            c.Send(new MSGS2C_NG_RESET { nSurplusPoint = points });
            Log.Info(c.Name, "talents reset (cost flag " + flag + "): " + points + " points");
        }
    }
}
