// Stand-in for the game's server: the tutorial's guide ranges asked for on entering a map and the coming features a role claims (tutorial and feature unlock).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Tutorial and feature unlock. The guide list (MSGC2S_GUIDELIST, 21/1 type 35, on each map) is
    /// answered with MSGS2C_GUIDELISTANSWER (20/1 type 189, NetManager.OnGuideRangeList →
    /// DataManager.SetGuideRangeData): the map spots where a guide starts (Setup/guide.xml Range), but
    /// those of guides the role has had (RoleRecord.Guides). When the role stands in one with its
    /// quest in the spot's state, the client asks for its guide (MSGC2S_MISC_GUIDEACTIVE, 21/77 type
    /// 36 {guide}); the server keeps it as had and answers MSGLOGIC2C_PLAYER_GUIDE (20/1 type 186
    /// {guide} → NetManager.OnGuide: the guide shows and its spot leaves the list). The coming features the role has claimed go in the player data (ECB_NEWFUNC,
    /// Player.DeserializeNewFunction: count, ids), from which the client previews the next one
    /// (newFunction table). Claiming one (MSGC2S_MISC_NEWFUNC_ACHIEVE {id}, from UINewFunction or the
    /// preview) once it is reached (FinishType 1: the role's level ≥ openLvl) and not claimed before
    /// stores it, puts its reward goods (GoodIndex, the goods table's Index) in the bag and answers
    /// MSGS2C_MISC_NEWFUNC_ACHIEVE {id} (NetManager.NewFMsg), which moves the preview on.
    /// </summary>
    public class Guide : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_GUIDELIST>();
                yield return Of<MSGC2S_MISC_NEWFUNC_ACHIEVE>();
                yield return Of<MSGC2S_MISC_GUIDEACTIVE>();
            }
        }

        private static readonly XElement[] ranges = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Setup", "guide.xml")).Root.Elements("Range").ToArray();

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(role.NewFunctions.Count);
            foreach (int id in role.NewFunctions)
                w.Int(id);
            yield return (ECBINARYDATAWITHCLIENT.ECB_NEWFUNC, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_MISC_NEWFUNC_ACHIEVE>())
            {
                Claim(c, (int)MySerializer.Deserialize<MSGC2S_MISC_NEWFUNC_ACHIEVE>(body).nID);
                return;
            }
            if ((param, type) == Of<MSGC2S_MISC_GUIDEACTIVE>())
            {
                Activate(c, MySerializer.Deserialize<MSGC2S_MISC_GUIDEACTIVE>(body).index);
                return;
            }
            MSGS2C_GUIDELISTANSWER r = new MSGS2C_GUIDELISTANSWER();
            r.data = ranges.Where(g => !c.Role.Guides.Contains(Tables.Int(g, "Guide"))).Select(g => new GuideRangeInfo
            {
                mapid = Tables.Int(g, "Map"), guideid = Tables.Int(g, "Guide"), posx = Tables.Int(g, "X"), posz = Tables.Int(g, "Z"),
                range = Tables.Int(g, "Radius"), groupid = Tables.Int(g, "Group"), questid = Tables.Int(g, "Quest"), condstatus = Tables.Int(g, "Status"),
            }).ToArray();
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "guide list: " + r.num + " ranges");
        }

        /// <summary>A guide of a spot on the role's map, not had before, whose quest runs (Status 1) or is not taken (2) as the spot asks.</summary>
        private static void Activate(Client c, int id)
        {
            XElement g = ranges.FirstOrDefault(x => Tables.Int(x, "Guide") == id && Tables.Int(x, "Map") == c.Role.MapId);
            bool running = g != null && c.Role.Quests.Any(q => q.Group == Tables.Int(g, "Group") && q.Id == Tables.Int(g, "Quest"));
            if (g == null || c.Role.Guides.Contains(id) || (Tables.Int(g, "Status") == 1) != running)
            {
                Log.Info(c.Name, "guide " + id + " not started: no such spot here, had before or its quest not as the spot asks");
                return;
            }
            c.Role.Guides.Add(id);
            c.Save();
            MSGLOGIC2C_PLAYER_GUIDE m = new MSGLOGIC2C_PLAYER_GUIDE();
            m.id = id;
            c.Send(m);
            Log.Info(c.Name, "guide " + id + " starts at its spot on map " + c.Role.MapId);
        }

        private static void Claim(Client c, int id)
        {
            RoleRecord role = c.Role;
            XElement f = c.Tables.Rows("newFunction", "Function").FirstOrDefault(e => Tables.Int(e, "ID") == id);
            if (f == null || role.NewFunctions.Contains(id) || Tables.Int(f, "FinishType") != 1 || role.Level < Tables.Int(f, "openLvl"))
            {
                Log.Info(c.Name, "feature " + id + " not claimed: " + (f == null ? "not in the table" : role.NewFunctions.Contains(id) ? "claimed before" : "not reached"));
                return;
            }
            role.NewFunctions.Add(id);
            string goods = Treasure.GoodsName(c, Tables.Int(f, "GoodIndex"));
            if (goods != null)
                Rewards.ToBag(c, new ItemRecord { Name = goods });
            c.Save();
            MSGS2C_MISC_NEWFUNC_ACHIEVE r = new MSGS2C_MISC_NEWFUNC_ACHIEVE();
            r.nID = (uint)id;
            c.Send(r);
            Log.Info(c.Name, "'" + role.Name + "' claims feature " + id + (goods == null ? "" : ": " + goods + " to the bag"));
        }
    }
}
