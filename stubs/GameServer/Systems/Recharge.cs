// Stand-in for the game's server: the recharge offers asked for on entering the world (jobs.md 55, recharge and VIP).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// Recharge. On entering the world the client asks for the limited real-money offers of its
    /// recharge channel (MSGC2S_MC_QUEST_REALMONEYBUY, 21/103 type 19, retype). The server answers one
    /// MSGS2C_MC_REALMONEYBUY_INFO (20/103 type 33, NetManager.OnZGMsg → DataManager.SetRechargeZGInfo)
    /// per offer it runs; the stand-in runs none (the client's RechargeConfig lists no products), so
    /// it answers nothing.
    /// </summary>
    public class Recharge : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_MC_QUEST_REALMONEYBUY>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGC2S_MC_QUEST_REALMONEYBUY m = MySerializer.Deserialize<MSGC2S_MC_QUEST_REALMONEYBUY>(body);
            Log.Info(c.Name, "limited offers of recharge channel " + m.retype + ": none run, no answer");
        }
    }
}
