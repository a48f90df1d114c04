// Stand-in for the game's server: invitation codes (MSGC2S_INVITECODE_BIND, 21/1 type 107), answered with MSGS2C_INVITECODE_* (20/1 types 209-211) as UINewInviteF reads them.
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// A role's invitation code is its role id in digits (the plainest unique code the client
    /// shows as text). On entering the role gets its code, the code it is bound to with that
    /// role's name, and the names of the roles bound to its code (type 209). Binding another role's
    /// code (once, not one's own) keeps it on both roles and answers the binder (210) and, when
    /// online, the code's owner (211).
    /// </summary>
    public class Invite : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_INVITECODE_BIND>(); }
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
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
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
