// Stand-in for the game's server: invitation codes (MSGC2S_INVITECODE_BIND, 21/1 type 107), answered with MSGS2C_INVITECODE_* (20/1 types 209-211) as UINewInviteF reads them.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// A role's invitation code is its role id in digits (the plainest unique code the client
    /// shows as text). On entering the role gets its code, the code it is bound to with that
    /// role's name, and the names of the roles bound to its code (type 209). Binding another role's
    /// code (once, not one's own) keeps it on both roles and answers the binder (210) and, when
    /// online, the code's owner (211). The welfare hub's invitation tab (UIInvitation, NRELATION 21/63) shares the
    /// binding: on entering 20/63 INVITEINFO {own code, bound code, for each invitation.xml goal the roles bound to
    /// the own code and whether its reward was taken}; a bind (13 {code}) binds as above and answers BEINVITEREWARD
    /// {code}, the owner online INVITEVALUPDATE; the bound role's reward (15) sets the ScriptName variable (no table
    /// gives it goods); a goal's reward (14 {type, idx}, 0 all reached) gives its Reward goods, kept (InviteRewards).
    /// </summary>
    public class Invite : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_INVITECODE_BIND>();
                yield return Of<MSGC2S_NRELATION_INVITEBIND>();
                yield return Of<MSGC2S_NRELATION_BEINVITEREWARD>();
                yield return Of<MSGC2S_NRELATION_INVITEREWARD>();
            }
        }

        /// <summary>The invitation.xml goals (List ScriptEnum, Queue): type, index, the count to reach, the row.</summary>
        private static IEnumerable<(int Type, int Idx, int Final, XElement Row)> Goals(Client c)
        {
            return c.Tables.Rows("invitation", "List").SelectMany(l => l.Elements("Queue")
                .Select(q => (Tables.Int(l, "ScriptEnum"), Tables.Int(q, "Idx"), Tables.Int(q, "FinalValue"), q)));
        }

        private static void SendInfo(Client c)
        {
            MSGS2C_NRELATION_INVITEINFO info = new MSGS2C_NRELATION_INVITEINFO();
            info.nSelfInviteCode = c.Role.CharId;
            info.nBindInviteCode = c.Role.InvitedBy;
            info.data = Goals(c).Select(g => new InvitationInfo { nInviteType = g.Type, nInviteIdx = g.Idx, nInviteVal = c.Role.Invitees.Count,
                nReward = c.Role.InviteRewards.Contains(g.Type * 100 + g.Idx) ? 1 : 0 }).ToArray();
            info.num = info.data.Length;
            c.Send(info);
        }

        /// <summary>The welfare tab's bind, its bound reward and the goals' rewards.</summary>
        private static void HandleWelfare(Client c, byte type, byte[] body)
        {
            RoleRecord me = c.Role;
            XElement cfg = c.Tables.Get("invitation");
            string script = cfg == null ? string.Empty : (string)cfg.Attribute("ScriptName");
            if (type == 13)
            {
                uint code = MySerializer.Deserialize<MSGC2S_NRELATION_INVITEBIND>(body).nInviteCode;
                RoleRecord owner = c.Store.FindRole(r => r.CharId == code);
                if (owner == null || owner == me || me.InvitedBy != 0 || me.Level >= Tables.Int(cfg, "LevelLimit"))
                {
                    Log.Info(c.Name, "invitation bind " + code + ": refused");
                    return;
                }
                me.InvitedBy = owner.CharId;
                owner.Invitees.Add(me.CharId);
                c.Save();
                c.Send(new MSGS2C_NRELATION_BEINVITEREWARD { nInviteCode = code });
                Client there = Relation.Online(owner.CharId);
                if (there != null)
                    foreach (var g in Goals(c))
                        there.Send(new MSGS2C_NRELATION_INVITEVALUPDATE { nInviteType = g.Type, nInviteIdx = g.Idx, nInviteVal = owner.Invitees.Count });
                Log.Info(c.Name, "'" + me.Name + "' binds invitation code " + code + " of '" + owner.Name + "' (" + owner.Invitees.Count + " bound to it)");
            }
            else if (type == 15)
            {
                if (me.InvitedBy == 0 || me.InviteRewards.Contains(0))
                    return;
                me.InviteRewards.Add(0);
                c.Save();
                Rewards.ScriptVar(c, script, 1);
                c.Send(new MSGS2C_NRELATION_BEINVITEREWARD { nInviteCode = me.InvitedBy });
                Log.Info(c.Name, "invitation bind reward taken");
            }
            else
            {
                MSGC2S_NRELATION_INVITEREWARD m = MySerializer.Deserialize<MSGC2S_NRELATION_INVITEREWARD>(body);
                foreach (var g in Goals(c).Where(o => (m.nInviteType == 0 || (o.Type == m.nInviteType && o.Idx == m.nInviteIdx))
                    && me.Invitees.Count >= o.Final && !me.InviteRewards.Contains(o.Type * 100 + o.Idx)).ToList())
                {
                    me.InviteRewards.Add(g.Type * 100 + g.Idx);
                    foreach (XElement r in g.Row.Elements("Reward"))
                        Bag.GiveByIndex(c, Tables.Int(r, "index"), Tables.Int(r, "count"));
                    c.Save();
                    c.Send(new MSGS2C_NRELATION_INVITEREWARD { nInviteType = g.Type, nInviteIdx = g.Idx });
                    Log.Info(c.Name, "invitation goal " + g.Type + "/" + g.Idx + " reward taken");
                }
            }
        }

        public override void Entered(Client c)
        {
            RoleRecord me = c.Role;
            RoleRecord by = me.InvitedBy == 0 ? null : c.Store.FindRole(r => r.CharId == me.InvitedBy);
            MSGS2C_INVITECODE_INFO info = new MSGS2C_INVITECODE_INFO();
            info.szSelfInviteCode = me.CharId.ToString();
            info.szBindInviteCode = by == null ? string.Empty : by.CharId.ToString();
            info.szBindInviteName = by == null ? string.Empty : by.Name;
            info.data = me.Invitees.Select(id => c.Store.FindRole(r => r.CharId == id)).Where(r => r != null)
                .Select(r => new MyInviteRoleName { szBeInviteRoleName = r.Name }).ToArray();
            info.num = info.data.Length;
            c.Send(info);
            SendInfo(c);
            XElement cfg = c.Tables.Get("invitation");
            if (cfg != null)
                Rewards.ScriptVar(c, (string)cfg.Attribute("ScriptName"), me.InviteRewards.Contains(0) ? 1 : 0);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) != Of<MSGC2S_INVITECODE_BIND>())
            {
                HandleWelfare(c, type, body);
                return;
            }
            RoleRecord me = c.Role;
            string code = (MySerializer.Deserialize<MSGC2S_INVITECODE_BIND>(body).invitecode ?? string.Empty).TrimEnd('\0').Trim();
            uint id;
            RoleRecord owner = uint.TryParse(code, out id) ? c.Store.FindRole(r => r.CharId == id) : null;
            if (owner == null || owner == me || me.InvitedBy != 0)
            {
                Log.Info(c.Name, "invitation code '" + code + "' refused for '" + me.Name + "': " + (owner == null ? "no such code" : owner == me ? "own code" : "already bound"));
                return;
            }
            me.InvitedBy = owner.CharId;
            owner.Invitees.Add(me.CharId);
            c.Save();
            MSGS2C_INVITECODE_BINDRESULT bound = new MSGS2C_INVITECODE_BINDRESULT();
            bound.szBindInviteCode = code;
            bound.szBindInviteName = owner.Name;
            c.Send(bound);
            Client there = Relation.Online(owner.CharId);
            if (there != null)
            {
                MSGS2C_INVITECODE_ADDPLAYER added = new MSGS2C_INVITECODE_ADDPLAYER();
                added.szBeInviteRoleName = me.Name;
                there.Send(added);
            }
            Log.Info(c.Name, "'" + me.Name + "' binds the invitation code of '" + owner.Name + "' (" + code + ")");
        }
    }
}
