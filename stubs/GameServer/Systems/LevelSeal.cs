// Stand-in for the game's server: the level seal (等级封印), the server's level cap and the countdown to its lifting.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The level seal is the server's setup, not a client table (Setup/levelseal.xml, LevelSeal:
    /// Level, Days, Players, ExpFactor, NextLevel). The seal holds from the time the server opened
    /// (the stand-in's start) for Days days. On each map the role gets MSGS2C_FENGYIN_INFO (20/1
    /// type 208 → NetManager.OnLevelFengYinMsg → UITopLeft_New's Btn_FY, UILevelF): open, state 1
    /// while the countdown runs (0 once it ended), the cap, the next cap, the end time (Unix
    /// seconds), the roles of the store at the cap or above and the Players it counts against,
    /// the experience factor. Without a LevelSeal element the seal is off (open 0).
    /// </summary>
    public class LevelSeal : GameSystem
    {
        private static readonly XElement setup = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Setup", "levelseal.xml")).Root.Element("LevelSeal");
        private static readonly long opened = new DateTimeOffset(Process.GetCurrentProcess().StartTime).ToUnixTimeSeconds();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield break; }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
        }

        public override void Entered(Client c)
        {
            MSGS2C_FENGYIN_INFO m = new MSGS2C_FENGYIN_INFO();
            if (setup != null)
            {
                m.openclose = 1;
                m.level = Tables.Int(setup, "Level");
                m.nextlevel = Tables.Int(setup, "NextLevel");
                m.endtime = (int)(opened + Tables.Int(setup, "Days") * 86400L);
                m.state = Clock.Unix.ToUnixTimeSeconds() < m.endtime ? 1 : 0;
                m.curnum = c.Store.AllRoles().Count(r => r.Level >= m.level);
                m.playernum = Tables.Int(setup, "Players");
                m.expfactor = Tables.Int(setup, "ExpFactor");
            }
            c.Send(m);
            Log.Info(c.Name, "level seal: open " + m.openclose + ", state " + m.state + ", cap " + m.level + " until " + m.endtime + ", " + m.curnum + "/" + m.playernum + " roles at the cap");
        }
    }
}
