// Stand-in for the game's server: the escort: the escort window the cart NPC opens, a cart's grade refresh, starting an escort (its quest and its cart), finding the cart, the pay at the end and the way back to the escort's NPC.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The escort, from the client's carriage table. The role's cart grade and cart go in the player
    /// data (ECB_CARRIAGE: grade, cart temp id); its escorts and refreshes used are the script values
    /// CarriageCount and CarriageRefCount (MSGS2C_UPDATESCRIPTVAR) that UICarriage reads. The escort
    /// quest's giving NPC opens the window (Quests: its script choice → MSGS2C_SCRIPT_OPEN_INTERFACE,
    /// UI 91 UICarriage). A refresh (MSGC2S_MISC_CARRIAGE_REFRESH) costs the RefreshCount row of the
    /// next refresh (else the level's Quest row) in coupons (53) or gems (52) and raises the grade by
    /// one (the real server's roll is not in the client: the plainest rule), answering
    /// MSGS2C_MISC_CARRIAGE_REFRESH {grade}. Starting (MSGC2S_MISC_CARRIAGE_START {insurance}) while
    /// escorts are left (Misc TotalCount) takes the escort quest (QUESTADD), the insurance's gems, and
    /// makes the cart (a SupplyCart shape where the role stands: add-shape, then
    /// MSGS2C_MISC_CARRIAGE {role, cart} → BtnCarriage). BtnCarriage asks for the cart
    /// (MSGC2S_MISC_CARRIAGE_TRANS) → MSGS2C_MISC_CARRIAGE_PATHWAY {its map and place}; the transfer
    /// prompt after a hand-in (MSGC2S_MISC_CARRIAGE_TRANSBACK) the same way to the escort quest's
    /// giving NPC (on the role's map, else the first map that has it). Handing the
    /// escort in (Quests) pays the grade's ExpRatio x the level's BaseExp in experience and GoldRatio x
    /// BaseGold in bound gold (coupons), as DataManager.GetCarriageExp shows them, resets the grade to 1
    /// (MSGS2C_MISC_CARRIAGE_REFRESH) and takes the cart off (MSGS2C_RGNDELSHAPE, MSGS2C_MISC_CARRIAGE_DEL). Carts live in memory while the server runs;
    /// the stand-in moves no cart (the role's walk is not followed on the server).
    /// </summary>
    public class Carriage : GameSystem
    {
        private const string CartName = "SupplyCart";
        /// <summary>The client's "No escorts left today." (UICarriage's own tip for a refresh with none left).</summary>
        private const int NoEscortLeft = 150573;
        /// <summary>The carts on the maps, by role id.</summary>
        private static readonly Dictionary<uint, Shape> carts = new Dictionary<uint, Shape>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_CARRIAGE_REFRESH>();
                yield return Of<MSGC2S_MISC_CARRIAGE_START>();
                yield return Of<MSGC2S_MISC_CARRIAGE_TRANS>();
                yield return Of<MSGC2S_MISC_CARRIAGE_TRANSBACK>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(role.CarriageType);
            w.UInt(Cart(role)?.TempId ?? 0);
            yield return (ECBINARYDATAWITHCLIENT.ECB_CARRIAGE, w.ToArray());
        }

        public override void Entered(Client c)
        {
            ScriptVar(c, "CarriageCount", Today(c.Role).CarriageCount);
            ScriptVar(c, "CarriageRefCount", c.Role.CarriageRefCount);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            Today(c.Role);
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_MISC_CARRIAGE_REFRESH>())
                Refresh(c);
            else if (m == Of<MSGC2S_MISC_CARRIAGE_START>())
                Start(c, MySerializer.Deserialize<MSGC2S_MISC_CARRIAGE_START>(body).ins != 0);
            else if (m == Of<MSGC2S_MISC_CARRIAGE_TRANS>())
                Pathway(c, Cart(c.Role), "find cart");
            else
            {
                string giver = (string)c.Tables.Rows("quest", "Quest").FirstOrDefault(q => Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_CARRIAGE)?.Attribute("GetNpc");
                Shape npc = new[] { c.Role.MapId }.Concat(c.Tables.Rows("mapconfig", "MAP_ITEM").Select(e => Tables.Int(e, "MAPID")))
                    .Select(id => MapShapes.Of(c.Tables, id).FirstOrDefault(s => s.Name == giver)).FirstOrDefault(s => s != null);
                Pathway(c, npc, "back to escort NPC " + giver);
            }
        }

        /// <summary>Sends the role on its way to the shape (MSGS2C_MISC_CARRIAGE_PATHWAY → Player.FindCarriage); none: logged, no answer.</summary>
        private static void Pathway(Client c, Shape to, string what)
        {
            if (to == null)
            {
                Log.Info(c.Name, what + ": '" + c.Role.Name + "' has none to go to");
                return;
            }
            MSGS2C_MISC_CARRIAGE_PATHWAY r = new MSGS2C_MISC_CARRIAGE_PATHWAY();
            r.nMapID = to.MapId;
            r.fTitleX = to.X;
            r.fTitleZ = to.Z;
            c.Send(r);
            Log.Info(c.Name, what + " " + to.TempId + ": map " + to.MapId + " at " + to.X + "," + to.Z);
        }

        private static void Refresh(Client c)
        {
            RoleRecord role = c.Role;
            XElement table = c.Tables.Get("carriage");
            List<XElement> prices = c.Tables.Rows("carriage", "Count").ToList();
            XElement price = role.CarriageRefCount < prices.Count ? prices[role.CarriageRefCount]
                : c.Tables.Rows("carriage", "Quest").FirstOrDefault(g => Tables.Int(g, "MinLv") <= role.Level && role.Level <= Tables.Int(g, "MaxLv"));
            int cost = price == null ? 0 : Tables.Int(price, role.CarriageRefCount < prices.Count ? "cost" : "RefreshGem");
            int currency = price == null ? 0 : Tables.Int(price, role.CarriageRefCount < prices.Count ? "type" : "RefreshType");
            if (table == null || Left(c) <= 0 || role.CarriageType >= 4 || cost > 0 && !Wallet.Pay(c, (EMoneyList)currency, (uint)cost))
            {
                Log.Info(c.Name, "cart refresh refused (grade " + role.CarriageType + ", " + Left(c) + " escort(s) left, price " + cost + " of currency " + currency + ")");
                return;
            }
            role.CarriageType++;
            role.CarriageRefCount++;
            c.Save();
            ScriptVar(c, "CarriageRefCount", role.CarriageRefCount);
            SendGrade(c);
            Log.Info(c.Name, "cart refreshed to grade " + role.CarriageType + " for " + cost + " of currency " + currency);
        }

        private static void Start(Client c, bool insured)
        {
            RoleRecord role = c.Role;
            XElement quest = Quests.Offer(c, EQuestType.QUESTTYPE_CARRIAGE);
            XElement misc = c.Tables.Rows("carriage", "Misc").FirstOrDefault();
            if (quest == null || misc == null || Left(c) <= 0 || Quests.RunningOf(c, EQuestType.QUESTTYPE_CARRIAGE) != null
                || insured && !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(misc, "InsCost")))
            {
                if (Left(c) <= 0)
                    Notice.Tip(c, NoEscortLeft, TIPS_TYPE._System);
                Log.Info(c.Name, "escort start refused (" + Left(c) + " escort(s) left)");
                return;
            }
            role.CarriageCount++;
            ScriptVar(c, "CarriageCount", role.CarriageCount);
            Quests.Take(c, quest);
            Shape cart = MapShapes.Spawn(c.Tables, CartName, role.MapId, role.X, role.Z);
            if (cart != null)
            {
                lock (carts)
                    carts[role.CharId] = cart;
                c.Send(MapSystem.AddShape(cart));
                MSGS2C_MISC_CARRIAGE r = new MSGS2C_MISC_CARRIAGE();
                r.nRoleID = role.CharId;
                r.nTargetID = cart.TempId;
                c.Send(r);
            }
            c.Save();
            Log.Info(c.Name, "'" + role.Name + "' starts an escort with a grade " + role.CarriageType + " cart" + (cart == null ? " (no cart row in the monster table)" : " " + cart.TempId) + (insured ? ", insured" : ""));
        }

        /// <summary>The escort's pay (called when its quest is handed in); takes the cart off. Returns what it paid, for the log.</summary>
        public static string Finish(Client c)
        {
            RoleRecord role = c.Role;
            XElement grade = c.Tables.Rows("carriage", "Carriage").LastOrDefault(e => Tables.Int(e, "Type") == role.CarriageType);
            XElement level = c.Tables.Rows("carriage", "Level").FirstOrDefault(e => Tables.Int(e, "Level") == role.Level);
            ulong exp = grade == null || level == null ? 0 : (ulong)(Ratio(grade, "ExpRatio") * Tables.Int(level, "BaseExp"));
            uint gold = grade == null || level == null ? 0 : (uint)(Ratio(grade, "GoldRatio") * Tables.Int(level, "BaseGold"));
            string paid = exp > 0 ? Quests.AddExp(c, exp) : "no exp";
            Wallet.Gain(c, EMoneyList.EML_COUPONS, gold);
            role.CarriageType = 1;
            SendGrade(c);
            Shape cart;
            lock (carts)
                if (carts.TryGetValue(role.CharId, out cart))
                    carts.Remove(role.CharId);
            if (cart != null)
            {
                MapShapes.Remove(cart.TempId);
                MSGS2C_RGNDELSHAPE del = new MSGS2C_RGNDELSHAPE();
                del.nTargetID = (int)cart.TempId;
                del.nTargType = (int)ObjectType.NTYPE_MONSTER;
                c.Send(del);
            }
            MSGS2C_MISC_CARRIAGE_DEL gone = new MSGS2C_MISC_CARRIAGE_DEL();
            gone.RoleID = role.CharId;
            c.Send(gone);
            return paid + ", " + gold + " bound gold";
        }

        /// <summary>The role's cart grade (MSGS2C_MISC_CARRIAGE_REFRESH), the only message that sets it on the client after entering.</summary>
        private static void SendGrade(Client c)
        {
            MSGS2C_MISC_CARRIAGE_REFRESH r = new MSGS2C_MISC_CARRIAGE_REFRESH();
            r.nCarriageType = c.Role.CarriageType;
            c.Send(r);
        }

        private static Shape Cart(RoleRecord role)
        {
            Shape cart;
            lock (carts)
                return carts.TryGetValue(role.CharId, out cart) ? cart : null;
        }

        /// <summary>The role, its escorts and refreshes used started afresh on a new day.</summary>
        private static RoleRecord Today(RoleRecord r)
        {
            int day = Clock.Day;
            if (r.CarriageDay != day)
            {
                r.CarriageDay = day;
                r.CarriageCount = r.CarriageRefCount = 0;
            }
            return r;
        }

        /// <summary>The escorts left: the table's TotalCount less the role's.</summary>
        private static int Left(Client c)
        {
            XElement misc = c.Tables.Rows("carriage", "Misc").FirstOrDefault();
            return (misc == null ? 0 : Tables.Int(misc, "TotalCount")) - c.Role.CarriageCount;
        }

        /// <summary>A number attribute of a table row (a ratio), 0 when it has none.</summary>
        public static float Ratio(XElement e, string attr)
        {
            float f;
            return float.TryParse((string)e.Attribute(attr), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : 0f;
        }

        /// <summary>One of the role's script values on the client (MSGS2C_UPDATESCRIPTVAR → Player.ChangeDataValue): its name and value as strings.</summary>
        public static void ScriptVar(Client c, string name, int value)
        {
            RecordWriter w = new RecordWriter();
            w.String(name);
            w.String(value.ToString());
            MSGS2C_UPDATESCRIPTVAR r = new MSGS2C_UPDATESCRIPTVAR();
            r.data = w.ToArray();
            r.num = r.data.Length;
            c.Send(r);
        }
    }
}
