// Stand-in for the game's server: the world bosses' state asked for on entering a map (jobs.md 68, world, personal and cross-server bosses).
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Bosses. The boss state (MSGC2S_BOSS_STATUS, 21/100 type 4, on each map and from the boss and
    /// map windows) is answered with MSGS2C_BOSS_STATUS (20/100 type 6, NetManager.OnUpdataBossInfo →
    /// ActiveManager.SetBossInfo): one entry per boss of the client's leaderwar table (WorldBossConfig
    /// LeaderWar rows, by Index), with the time its respawn ends and whether the role follows it. The
    /// stand-in kills no bosses (all up: end time 0) and the store keeps no follows.
    /// </summary>
    public class Bosses : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_BOSS_STATUS>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGS2C_BOSS_STATUS r = new MSGS2C_BOSS_STATUS();
            r.data = c.Tables.Rows("leaderwar", "LeaderWar").Select(e => new BossServerInfo { ucIndex = (uint)Tables.Int(e, "Index") }).ToArray();
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "boss state: " + r.num + " bosses");
        }
    }
}
