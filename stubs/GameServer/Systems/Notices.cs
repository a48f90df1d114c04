// Stand-in for the game's server: the feature switches the client asks for (NetManager.OnSwich).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Feature switches. The client asks for one switch by id (MSGC2S_QUESTCLIENTSWITCH, 21/1 type 103:
    /// id 0 on the role list and on each map, 100 from the recharge window) and puts the answer
    /// (MSGS2C_CLIENTSWITCHINFO, 20/1 type 197) into its AppConfig switch list (XMLAppConfig.SetSwich).
    /// The server's switches are those of the AppConfig table in the data; one it does not list is off.
    /// </summary>
    public class Notices : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_QUESTCLIENTSWITCH>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGC2S_QUESTCLIENTSWITCH m = MySerializer.Deserialize<MSGC2S_QUESTCLIENTSWITCH>(body);
            XElement sw = c.Tables.Rows("AppConfig", "switchInfo").FirstOrDefault(e => Tables.Int(e, "ID") == m.nType);
            MSGS2C_CLIENTSWITCHINFO r = new MSGS2C_CLIENTSWITCHINFO();
            r.nType = m.nType;
            r.nValue = sw == null ? 0 : Tables.Int(sw, "On");
            c.Send(r);
            Log.Info(c.Name, "switch " + r.nType + " asked: " + r.nValue);
        }
    }
}
