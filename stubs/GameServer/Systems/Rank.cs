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
    /// highest first, and the asking role's place.
    /// </summary>
    public class Rank : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return ((byte)RelationUserCmd_SubCmd.RELATION_USER_LIST_USERCMD_PARA, 0); }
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
            RelationUserListCmd m = MySerializer.Deserialize<RelationUserListCmd>(body);
            ERANKLIST list = (ERANKLIST)m.nType;
            List<RoleRecord> roles = Value(list, c.Role) == null ? new List<RoleRecord>()
                : c.Store.AllRoles().OrderByDescending(r => Value(list, r)).ThenByDescending(r => r.Exp).ThenBy(r => r.CharId).ToList();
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
