// Stand-in for the game's server: crafting: composing goods from the compose table's recipes, splitting a piece into its split table's goods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Crafting. Compose (MSGC2S_GOODSFREECOMPOSE, 21/1 type 61, from UIHeCheng) makes a recipe of
    /// the client's goodscompose table and answers with MSGS2C_GOODSFREECOMPOSERESULT (20/1 type 67,
    /// NetManager.OnHeCheng); the split of a piece (MSGC2S_EQUIP_SPLIT, 21/14 type 2, from
    /// UIUnrealColor) gives the goods of its equipsplit row, as a decompose does (Bag); the foundry
    /// (MSGC2S_MISC_EQUIP_FOUNDRY, 21/77 type 76, from UIEquFoundry) forges a recipe of the
    /// equipfoundry table and answers with MSGS2C_MISC_EQUIP_FOUNDRY (20/77 type 103).
    /// </summary>
    public class Craft : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_GOODSFREECOMPOSE>();
                yield return Of<MSGC2S_EQUIP_SPLIT>();
                yield return Of<MSGC2S_MISC_EQUIP_FOUNDRY>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_EQUIP_SPLIT>())
                Bag.Decompose(c, MySerializer.Deserialize<MSGC2S_EQUIP_SPLIT>(body).nGoodsID);
            else if ((param, type) == Of<MSGC2S_MISC_EQUIP_FOUNDRY>())
                Forge(c, MySerializer.Deserialize<MSGC2S_MISC_EQUIP_FOUNDRY>(body));
            else
                Compose(c, MySerializer.Deserialize<MSGC2S_GOODSFREECOMPOSE>(body));
            c.Save();
        }

        /// <summary>
        /// Compose targetnum times while the bag holds the recipe's materials and the role its cost
        /// (cost_type2, cost_value2): each time the materials and the cost are taken and one target
        /// given. The success odds are the table's (10000 = always, the only odds the table shows).
        /// </summary>
        private static void Compose(Client c, MSGC2S_GOODSFREECOMPOSE m)
        {
            XElement recipe = c.Tables.Rows("goodscompose", "ComposeList").FirstOrDefault(e => Tables.Int(e, "listid") == m.listid);
            MSGS2C_GOODSFREECOMPOSERESULT result = new MSGS2C_GOODSFREECOMPOSERESULT();
            result.listid = m.listid;
            result.targetnum = m.targetnum;
            if (recipe == null)
            {
                c.Send(result);
                Log.Info(c.Name, "compose list " + m.listid + ": no such recipe");
                return;
            }
            result.targetindex = (uint)Tables.Int(recipe, "targetgoodsindex");
            XElement target = Bag.RowByIndex(c, (int)result.targetindex);
            EMoneyList currency = (EMoneyList)Tables.Int(recipe, "cost_type2");
            uint cost = (uint)Tables.Int(recipe, "cost_value2");
            for (uint i = 0; i < m.targetnum; i++)
            {
                uint have = Wallet.Have(c.Role, currency);
                bool enough = target != null && have >= cost && recipe.Elements("Material").All(e => Bag.Count(c, (string)e.Attribute("goodsname")) >= Tables.Int(e, "goodsnum"));
                if (!enough || Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0 && Bag.Count(c, (string)target.Attribute("OrigName")) == 0)
                    break;
                foreach (XElement e in recipe.Elements("Material"))
                    Bag.TakeByName(c, (string)e.Attribute("goodsname"), Tables.Int(e, "goodsnum"));
                if (cost > 0)
                    Wallet.Pay(c, currency, cost);
                Bag.Give(c, (string)target.Attribute("OrigName"), 1);
                result.succnum++;
            }
            c.Send(result);
            Log.Info(c.Name, "composed " + result.succnum + " of " + m.targetnum + " '" + (string)recipe.Attribute("targetgoodsname") + "' (list " + m.listid + ")");
        }
    

        /// <summary>
        /// Foundry: the recipe whose ComposeList gives the result asked for takes its goods
        /// (goodsindex x goodsnum, the blueprint) and the gear put in (equipCount pieces), and gives
        /// the result. Its success Property is the table's (10000 = always). The answer's nResult
        /// is 1 when forged (the client plays the forge effect on 1) and 0 when refused (its
        /// failure tip).
        /// </summary>
        private static void Forge(Client c, MSGC2S_MISC_EQUIP_FOUNDRY m)
        {
            XElement recipe = c.Tables.Rows("equipfoundry", "ComposeList").FirstOrDefault(e => Tables.Int(e, "ResultItems") == m.resultItemID);
            XElement result = Bag.RowByIndex(c, (int)m.resultItemID);
            XElement stuff = recipe == null ? null : Bag.RowByIndex(c, Tables.Int(recipe, "goodsindex"));
            List<ItemRecord> gear = (m.nEquipID ?? new uint[0]).Take((int)m.num).Select(id => c.Role.Items.FirstOrDefault(i => i.Id == id)).ToList();
            MSGS2C_MISC_EQUIP_FOUNDRY answer = new MSGS2C_MISC_EQUIP_FOUNDRY();
            bool enough = recipe != null && result != null && gear.Count == Tables.Int(recipe.Parent, "equipCount") && gear.All(i => i != null)
                && (stuff == null || Bag.Count(c, (string)stuff.Attribute("OrigName")) >= Tables.Int(recipe, "goodsnum"));
            if (!enough || Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0 && gear.Count == 0)
            {
                c.Send(answer);
                Log.Info(c.Name, "forge goods " + m.resultItemID + ": no recipe, its blueprint or gear missing, or no room");
                return;
            }
            if (stuff != null)
                Bag.TakeByName(c, (string)stuff.Attribute("OrigName"), Tables.Int(recipe, "goodsnum"));
            foreach (ItemRecord i in gear)
                Bag.Take(c, i, i.Amount);
            Bag.Give(c, (string)result.Attribute("OrigName"), 1);
            answer.nResult = 1;
            c.Send(answer);
            Log.Info(c.Name, "forged '" + (string)result.Attribute("OrigName") + "' from " + (stuff == null ? "no blueprint" : "'" + (string)stuff.Attribute("OrigName") + "'") + " and " + gear.Count + " pieces of gear");
        }
    }
}
