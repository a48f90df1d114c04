// Stand-in for the game's server: the guild headquarters (FAMILY, 21/9): the guild's level, the guild skills, the offerings.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class GuildHQ : GameSystem
    {
        // MSGS2C_FAMILY_PRAYINFO.mType 1 opens the offering window's data (UITradeSacrifice.bOpen).
        private const byte PrayOpen = 1;
        // MSGC2S_FAMILY_UPGRADEBUILD.type 1 is the guild's own level (UITradeLevelUp.TryToUp).
        private const byte GuildLevel = 1;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_FAMILY_GETSKILLLIST>();
                yield return Of<MSGC2S_FAMILY_UPGRADESKILL>();
                yield return Of<MSGC2S_FAMILY_UPGRADEBUILD>();
                yield return Of<MSGC2S_FAMILY_QUESTPRAYINFO>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (c.Store.Guilds)
            {
                GuildRecord g = Guild.Of(c);
                switch (type)
                {
                    case 0x1c:
                        SendSkills(c, g);
                        break;
                    case 0x1d:
                        LearnSkill(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_UPGRADESKILL>(body).skillid);
                        break;
                    case 0x17:
                        Upgrade(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_UPGRADEBUILD>(body).type);
                        break;
                    case 0x19:
                        SendPray(c, g);
                        break;
                }
            }
        }

        /// <summary>On entering a map: the role's guild contribution (a money record the player data does not carry).</summary>
        public override void Entered(Client c)
        {
            Guild.SendMoney(c, EMoneyList.EML_FAMILYCONT, c.Role.FamilyCont);
        }

        private static TradeServerskill Skill(int id, int level)
        {
            TradeServerskill s = new TradeServerskill();
            s.skillID = id;
            s.SkillLV = level;
            return s;
        }

        /// <summary>The guild skills the role has learned (none without a guild).</summary>
        private static void SendSkills(Client c, GuildRecord g)
        {
            MSGS2C_FAMILY_SKILLLIST list = new MSGS2C_FAMILY_SKILLLIST();
            list.data = g == null ? new TradeServerskill[0] : g.Member(c.Role.CharId).Skills.Select(s => Skill(s.Key, s.Value)).ToArray();
            list.num = list.data.Length;
            c.Send(list);
        }

        /// <summary>
        /// One level more of a guild skill (FamilySkill in TradeConfig): the role's level reaches LearnLv,
        /// the skill is below MaxLevel, and the contribution pays the UpExp of the current level's row,
        /// as UITradeSkill.ShowSkillDetail prices it.
        /// </summary>
        private static void LearnSkill(Client c, GuildRecord g, int skillId)
        {
            XElement skill = Guild.Config(c).Elements("FamilySkill").Elements("Skill").FirstOrDefault(e => Tables.Int(e, "Skillid") == skillId);
            if (g == null || skill == null)
                return;
            GuildMember m = g.Member(c.Role.CharId);
            int level;
            m.Skills.TryGetValue(skillId, out level);
            XElement row = skill.Elements("Level").FirstOrDefault(e => Tables.Int(e, "LV") == level);
            uint cost = row == null ? 0 : (uint)Tables.Int(row, "UpExp");
            if (level >= Tables.Int(skill, "MaxLevel") || c.Role.Level < Tables.Int(skill, "LearnLv") || c.Role.FamilyCont < cost)
            {
                Log.Info(c.Name, "guild skill " + skillId + " level " + level + ": refused");
                return;
            }
            c.Role.FamilyCont -= cost;
            m.Skills[skillId] = level + 1;
            c.Save();
            Guild.SendMoney(c, EMoneyList.EML_FAMILYCONT, c.Role.FamilyCont);
            MSGS2C_FAMILY_UPDATESKILL up = new MSGS2C_FAMILY_UPDATESKILL();
            up.upSkill = Skill(skillId, level + 1);
            c.Send(up);
            Log.Info(c.Name, "guild skill " + skillId + " learned to level " + (level + 1) + " for " + cost + " contribution, " + c.Role.FamilyCont + " left");
        }

        /// <summary>
        /// The guild's next level (UITradeLevelUp): an officer asks, the guild's funds pay the level's
        /// UpNeedres (FamilyBase in TradeConfig, 0 at the top level); the members online get the guild again.
        /// </summary>
        private static void Upgrade(Client c, GuildRecord g, byte buildType)
        {
            if (g == null || buildType != GuildLevel || g.Member(c.Role.CharId).Job < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT)
                return;
            XElement row = Guild.Config(c).Elements("FamilyBase").FirstOrDefault(e => Tables.Int(e, "level") == g.Level);
            uint need = row == null ? 0 : (uint)Tables.Int(row, "UpNeedres");
            if (need == 0 || g.Money < need)
            {
                Log.Info(c.Name, "guild " + g.Id + " level " + g.Level + " upgrade: refused (funds " + g.Money + "/" + need + ")");
                return;
            }
            g.Money -= need;
            g.Level++;
            Guild.AddLog(g, Guild.LogLevel, c.Role.Name, g.Level.ToString());
            c.Save();
            MSGS2C_FAMILY_BUILDLEVELCHANGE change = new MSGS2C_FAMILY_BUILDLEVELCHANGE();
            change.bInfo = new TradeBuildInfo();
            change.bInfo.type = buildType;
            change.bInfo.level = (byte)g.Level;
            foreach (Client o in Guild.OnlineMembers(g))
            {
                Guild.SendInfo(o, g);
                Guild.SendSync(o, g);
                o.Send(change);
            }
            Log.Info(c.Name, "guild " + g.Id + " upgraded to level " + g.Level + " for " + need + ", funds left " + g.Money);
        }

        /// <summary>The role's offering record (MSGS2C_FAMILY_PRAYINFO): nothing offered yet today.</summary>
        private static void SendPray(Client c, GuildRecord g)
        {
            MSGS2C_FAMILY_PRAYINFO info = new MSGS2C_FAMILY_PRAYINFO();
            info.mType = PrayOpen;
            c.Send(info);
        }
    }
}
