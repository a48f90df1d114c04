// Stand-in for the game's server: inspecting another player (job 21: UIOtherInfo via MSGC2S_PLAYER_INFO).
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Another player's information (MSGC2S_PLAYER_INFO {player}): for a player online, the records that player
    /// enters the world with (PlayerData.Decoded: base property, attributes, knight rank...; the client reads
    /// the parts it shows), LZW-encoded as the player data is; nothing for a player who is not online.
    /// </summary>
    public class InspectSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_PLAYER_INFO>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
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
            byte[] decoded = PlayerData.Decoded(other.Role, c.Tables);
            msg.data = LZW.lzw_encode(decoded, decoded.Length);
            msg.num = msg.data.Length;
            c.Send(msg);
        }
    }
}
