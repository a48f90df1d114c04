// Stand-in for the game's server: making wings (job 27: UIWingMake).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Making wings (MSGC2S_WING_COMPOSE): the winglist ComposeList recipe takes its StuffCount of StuffID goods
    /// from the bag and gives the first of its ResultItems (the table's success rate is taken as success), answered
    /// with the result 1; nothing is taken and the result is 0 (the client's "failed" tip) when the bag lacks them.
    /// </summary>
    public class WingSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_WING_COMPOSE>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGC2S_WING_COMPOSE req = MySerializer.Deserialize<MSGC2S_WING_COMPOSE>(body);
            XElement recipe = c.Tables.Row("winglist", "ComposeList", "ListID", req.nListID);
            XElement stuff = recipe == null ? null : Bag.RowByIndex(c, Tables.Int(recipe, "StuffID"));
            bool made = stuff != null && Bag.TakeByName(c, (string)stuff.Attribute("OrigName"), Tables.Int(recipe, "StuffCount"));
            if (made)
            {
                int result = int.Parse(((string)recipe.Attribute("ResultItems")).Split('_')[0]);
                Bag.GiveByIndex(c, result, 1);
                c.Save();
                Log.Info(c.Name, "wing recipe " + req.nListID + " made goods " + result);
            }
            else
                Log.Info(c.Name, "wing recipe " + req.nListID + ": materials short");
            c.Send(new MSGS2C_WING_COMPOSE { nResult = (byte)(made ? 1 : 0) });
        }
    }
}
