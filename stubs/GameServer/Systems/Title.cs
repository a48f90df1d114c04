// Stand-in for the game's server: the role's titles (UITitleSystem), which it owns and which it uses and shows.
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// The titles a role owns (ECB_TITLELIST, no end time), the one it uses and the one it shows over its head
    /// (ECB_TITLE_BRIEF). Using (MSGC2S_TITLE_SETDEFAULT) or showing (MSGC2S_TITLE_SETSHOW) an owned title, or 0
    /// to take it off, is stored and answered with the role and the title; a title the role does not own is refused.
    /// </summary>
    public class TitleSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_TITLE_SETDEFAULT>();
                yield return Of<MSGC2S_TITLE_SETSHOW>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter list = new RecordWriter();
            list.Int(role.Titles.Count);
            foreach (uint id in role.Titles)
            {
                list.UInt(id);
                list.UInt(0);           // end time: none
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_TITLELIST, list.ToArray());
            RecordWriter brief = new RecordWriter();
            brief.UInt(role.UseTitleId);
            brief.UInt(role.ShowTitleId);
            yield return (ECBINARYDATAWITHCLIENT.ECB_TITLE_BRIEF, brief.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
            bool use = (param, type) == Of<MSGC2S_TITLE_SETDEFAULT>();
            uint id = use ? (uint)MySerializer.Deserialize<MSGC2S_TITLE_SETDEFAULT>(body).nTitleID : MySerializer.Deserialize<MSGC2S_TITLE_SETSHOW>(body).nTitleID;
            if (id != 0 && !r.Titles.Contains(id))
            {
                Log.Info(c.Name, "title " + id + ": not owned");
                return;
            }
            Log.Info(c.Name, (use ? "use" : "show") + " title " + id);
            if (use)
            {
                r.UseTitleId = id;
                c.Send(new MSGS2C_TITLE_DEFAULTSET { nPlayerID = r.CharId, nTitleID = id });
            }
            else
            {
                r.ShowTitleId = id;
                c.Send(new MSGS2C_TITLE_SETSHOW { nPlayerID = r.CharId, nTitleID = id });
            }
            c.Save();
        }
    }
}
