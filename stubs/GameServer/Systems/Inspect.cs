// Stand-in for the game's server: inspecting another player (UIOtherInfo via MSGC2S_PLAYER_INFO).
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Another player's information (MSGC2S_PLAYER_INFO {player}): for a player online, the records that player
    /// enters the world with (PlayerData.Decoded: base property, attributes, knight rank...; the client reads
    /// the parts it shows), LZW-encoded as the player data is; nothing for a player who is not online.
    /// The compare window (MSGC2S_COMPARE_OHTER_INFO {player}, a friend menu's compare) gets the same records of any
    /// stored role, online or not, with its total power (Power); the parts' powers the store keeps none of are 0.
    /// </summary>
    public class InspectSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_PLAYER_INFO>();
                yield return Of<MSGC2S_COMPARE_OHTER_INFO>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_COMPARE_OHTER_INFO>())
            {
                int cid = MySerializer.Deserialize<MSGC2S_COMPARE_OHTER_INFO>(body).nPlayerID;
                RoleRecord r = c.Store.FindRole(o => o.CharId == (uint)cid);
                if (r == null)
                {
                    Log.Info(c.Name, "compare with " + cid + ": no such role");
                    return;
                }
                MSGS2C_COMPARE_OHTER_INFO cmp = new MSGS2C_COMPARE_OHTER_INFO();
                cmp.nPlayerID = cid;
                cmp.nTotalFightPower = r.Power;
                cmp.data = Encoded(r, c);
                cmp.num = cmp.data.Length;
                c.Send(cmp);
                Log.Info(c.Name, "compare with " + cid + " (" + r.Name + "): power " + r.Power);
                return;
            }
            uint id = (uint)MySerializer.Deserialize<MSGC2S_PLAYER_INFO>(body).playerid;
            Client other = Systems.Others(c).FirstOrDefault(o => o.Role != null && o.Role.CharId == id);
            if (other == null)
            {
                Log.Info(c.Name, "inspect " + id + ": not online");
                return;
            }
            Log.Info(c.Name, "inspect " + id + " (" + other.Role.Name + ")");
            MSGS2C_PLAYER_INFO msg = new MSGS2C_PLAYER_INFO();
            msg.playerid = id;
            msg.data = Encoded(other.Role, c);
            msg.num = msg.data.Length;
            c.Send(msg);
        }

        private static byte[] Encoded(RoleRecord r, Client c)
        {
            byte[] decoded = PlayerData.Decoded(r, c.Tables);
            return LZW.lzw_encode(decoded, decoded.Length);
        }
    }
}
