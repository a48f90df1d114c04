// Stand-in for the game's server: the cross-server battlefield (MSERVERARENA, 21/123): honour, its season rewards and the season's world ranking.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The cross-server battlefield's window (UIKFBattleField, the class UIKfzcSystem). Its battle page
    /// in the client (UIKfbf_ZC) has no match button, so no match is ever asked for and the store keeps
    /// none: no score, no matches, an empty world ranking. What the role has is its honour
    /// (RoleRecord.KfHonour) and the honour rewards it took this season (KfHonours, of season KfSeason):
    /// the season is the client's own rule, the multiserverarena table's SeasonList whose SeasonTime is
    /// this month (year * 100 + month), and its HonorTarget rows are the rewards.
    /// </summary>
    public class KfBattle : GameSystem
    {
        /// <summary>The tip for a reward that finds no room in the bag: the stand-in's text.</summary>
        private const int NoRoom = 950120;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MSERVERARENA_GETHONORREWARD>();
                yield return Of<MSGC2S_MSERVERARENA_WORLDTOP100_LIST>();
            }
        }

        /// <summary>On entering a map: the role's honour (HONORSCORE) and the honour rewards it took this season (HONORREWARD_LIST).</summary>
        public override void Entered(Client c)
        {
            MSGS2C_MSERVERARENA_HONORSCORE h = new MSGS2C_MSERVERARENA_HONORSCORE();
            h.honor = c.Role.KfHonour;
            c.Send(h);
            MSGS2C_MSERVERARENA_HONORREWARD_LIST l = new MSGS2C_MSERVERARENA_HONORREWARD_LIST();
            l.data = Taken(c).ToArray();
            l.num = l.data.Length;
            c.Send(l);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if (type == Of<MSGC2S_MSERVERARENA_WORLDTOP100_LIST>().Type)
                SendRanking(c, MySerializer.Deserialize<MSGC2S_MSERVERARENA_WORLDTOP100_LIST>(body).seasonid);
            else
                TakeReward(c, MySerializer.Deserialize<MSGC2S_MSERVERARENA_GETHONORREWARD>(body).honortargetid);
        }

        private static int SeasonId(Client c)
        {
            DateTime now = DateTime.UtcNow;
            XElement season = c.Tables.Row("multiserverarena", "SeasonList", "SeasonTime", now.Year * 100 + now.Month);
            return season == null ? 0 : Tables.Int(season, "SeasonID");
        }

        /// <summary>The honour rewards taken this season (none once the season has changed).</summary>
        private static List<int> Taken(Client c)
        {
            int season = SeasonId(c);
            if (c.Role.KfSeason != season)
            {
                c.Role.KfSeason = season;
                c.Role.KfHonours.Clear();
            }
            return c.Role.KfHonours;
        }

        /// <summary>
        /// GETHONORREWARD: a target of this season the role's honour has reached and it has not taken:
        /// its goods into the bag (each a goods table row by Index), the target kept as taken; 20/123
        /// type 14 with the target. Goods that find no room in the bag: tip 950120, nothing taken.
        /// </summary>
        private static void TakeReward(Client c, int id)
        {
            XElement season = c.Tables.Row("multiserverarena", "SeasonList", "SeasonID", SeasonId(c));
            XElement target = Tables.Child(season?.Element("HonorReward"), "HonorTarget", "ID", id);
            List<int> taken = Taken(c);
            if (target == null || c.Role.KfHonour < Tables.Int(target, "Honor") || taken.Contains(id))
            {
                Log.Info(c.Name, "honour reward " + id + " refused: not reached or taken");
                return;
            }
            List<XElement> goods = target.Elements("Goods").ToList();
            if (c.Role.Items.Count + goods.Count > c.Role.BagSize)
            {
                Notice.Tip(c, NoRoom, TIPS_TYPE._System);
                return;
            }
            foreach (XElement g in goods)
            {
                XElement row = c.Tables.Row("goods", "GoodAttr", "Index", Tables.Int(g, "Index"));
                uint itemId = c.Role.Items.Select(i => i.Id).DefaultIfEmpty(0u).Max() + 1;
                Rewards.ToBag(c, new ItemRecord { Id = itemId, Name = (string)row.Attribute("OrigName"), Amount = Tables.Int(g, "Count") });
            }
            taken.Add(id);
            c.Save();
            MSGS2C_MSERVERARENA_GETHONORREWARD m = new MSGS2C_MSERVERARENA_GETHONORREWARD();
            m.honortargetid = id;
            c.Send(m);
            Log.Info(c.Name, "honour reward " + id + " of season " + c.Role.KfSeason + ": " + goods.Count + " goods to the bag of '" + c.Role.Name + "'");
        }

        /// <summary>WORLDTOP100_LIST: the season asked for, with no ranked role (no match is kept), the role unranked.</summary>
        private static void SendRanking(Client c, int season)
        {
            MSGS2C_MSERVERARENA_WORLDTOP100_LIST m = new MSGS2C_MSERVERARENA_WORLDTOP100_LIST();
            m.seasonid = season;
            m.data = new KFZCWORLDTOP100[0];
            c.Send(m);
            Log.Info(c.Name, "cross-server ranking of season " + season + ": no matches kept");
        }
    }
}
