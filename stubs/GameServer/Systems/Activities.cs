// Stand-in for the game's server: the spirit (神格) level asked for on entering a map (jobs.md 60, activity calendar and vitality).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// Activities. The spirit info (MSGC2S_MISC_SPIRIT_INFO, 21/77 type 78, on each map and from
    /// UIShenge) is answered with MSGS2C_MISC_SPIRIT_INFO (20/77 type 106, NetManager.OnShenge →
    /// UIShenge.SetData): the role's spirit level and points, and whether it just levelled up. The
    /// store keeps no spirit of a role: level 0, no points.
    /// </summary>
    public class Activities : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_MISC_SPIRIT_INFO>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGS2C_MISC_SPIRIT_INFO r = new MSGS2C_MISC_SPIRIT_INFO();
            c.Send(r);
            Log.Info(c.Name, "spirit: level " + r.nLevel + ", " + r.nPoint + " points");
        }
    }
}
