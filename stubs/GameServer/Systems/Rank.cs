// Stand-in for the game's server: the rankings (the rank lists UIRank asks for, computed from the stored roles).
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// UIRank asks with RelationUserListCmd {nType = ERANKLIST}: RELATION_USERCMD 21/1, the head bytes of
    /// the logic family's base messages. Its byte 14 falls in its empty szTime, so it reaches the
    /// handler table as 21/1 type 0, which no base message uses. The answer is the same class as
    /// GS_RANK_LIST 59/1 (NetManager.OnRankMessage): every role of the store by the list's value,
    /// highest first, and the asking role's place. The rank titles (MiscConfig RankTitle, each a list and a title): on
    /// entering, 20/77 type 86 RANKTITLEINFO {each list's first role, 1 once it took the title}; the first role taking
    /// them (21/77 type 62 GETRANKTITLE) gets each title not yet taken (the titles it owns, 20/TITLE ACTIVATION), kept
    /// (RankTitles), and the list again. The real server hands them out at the table's Hour; the stand-in keeps no
    /// timer: the first of a list now holds its title.
    /// </summary>
    public class Rank : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return ((byte)RelationUserCmd_SubCmd.RELATION_USER_LIST_USERCMD_PARA, 0);
                yield return Of<MSGC2S_MISC_GETRANKTITLE>();
            }
        }

        /// <summary>The list's roles by its value, highest first (empty for a list whose value the store does not keep).</summary>
        private static List<RoleRecord> Ranked(Client c, ERANKLIST list)
        {
            return Value(list, c.Role) == null ? new List<RoleRecord>()
                : c.Store.AllRoles().OrderByDescending(r => Value(list, r)).ThenByDescending(r => r.Exp).ThenBy(r => r.CharId).ToList();
        }

        /// <summary>The rank titles: each MiscConfig RankTitleInfo with the first role of its list (none: left out).</summary>
        private static IEnumerable<(int Type, uint Title, RoleRecord First)> Titles(Client c)
        {
            return c.Tables.Rows("MiscConfig", "RankTitleInfo").Select(e => (Tables.Int(e, "ranktype"), (uint)Tables.Int(e, "titleid"),
                Ranked(c, (ERANKLIST)Tables.Int(e, "ranktype")).FirstOrDefault())).Where(t => t.Item3 != null);
        }

        private static void SendTitles(Client c)
        {
            MSGS2C_MISC_RANKTITLEINFO info = new MSGS2C_MISC_RANKTITLEINFO();
            info.data = Titles(c).Select(t => new RankTitleServerInfo { ranktype = t.Type, roleid = t.First.CharId, rolename = t.First.Name,
                state = (byte)(t.First.RankTitles.Contains(t.Type) ? 1 : 0) }).ToArray();
            info.num = info.data.Length;
            c.Send(info);
        }

        public override void Entered(Client c)
        {
            SendTitles(c);
        }

        /// <summary>The stored value each list ranks by; the lists of values the store does not keep are empty.</summary>
        private static long? Value(ERANKLIST type, RoleRecord r)
        {
            switch (type)
            {
                case ERANKLIST.RANK_USER_LEVEL: return r.Level;
                case ERANKLIST.RANK_USER_FIGHTPOWER: return r.Power;
                case ERANKLIST.RANK_USER_ACHIEVEMENT: return r.AchievePoints;
                case ERANKLIST.RANK_USER_ARENA: return r.ArenaScore;
                default: return null;
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_MISC_GETRANKTITLE>())
            {
                foreach (var t in Titles(c).Where(t => t.First == c.Role && !c.Role.RankTitles.Contains(t.Type)).ToList())
                {
                    c.Role.RankTitles.Add(t.Type);
                    if (!c.Role.Titles.Contains(t.Title))
                        c.Role.Titles.Add(t.Title);
                    c.Send(new MSGS2C_TITLE_ACTIVATION { nTitleID = (int)t.Title });
                    Log.Info(c.Name, "rank title of list " + t.Type + " taken: title " + t.Title);
                }
                c.Save();
                SendTitles(c);
                return;
            }
            RelationUserListCmd m = MySerializer.Deserialize<RelationUserListCmd>(body);
            ERANKLIST list = (ERANKLIST)m.nType;
            List<RoleRecord> roles = Ranked(c, list);
            RelationUserListCmd reply = new RelationUserListCmd();
            reply.byCmd = CmdID.GS_RANK_LIST;
            reply.nType = m.nType;
            reply.data = roles.Select((r, i) => new UserRankList
            {
                nRank = i + 1,
                nLevel = (uint)r.Level,
                dwValue = (uint)Value(list, r),
                szRoleName = r.Name,
                szFamilyName = string.Empty,
                roleid = r.CharId,
                occ = r.Occupation,
                occstage = r.OccStage,
            }).ToArray();
            reply.num = reply.data.Length;
            reply.rank = roles.FindIndex(r => r.CharId == c.Role.CharId) + 1;
            Log.Info(c.Name, "rank list " + list + ": " + reply.num + " role(s), " + c.Role.Name + " at " + reply.rank);
            c.Send(reply);
        }
    }
}
