// Stand-in for the game's server: the ranked arena (NEWARENA, 21/95): ranks, challenges, the fight's result; and the PvP maps a role enters and leaves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A role's arena fight as its record list keeps it (ArenaRecord).</summary>
    public class ArenaFight
    {
        public uint RoleId { get; set; }
        public string Name { get; set; } = string.Empty;
        public byte Occupation { get; set; }
        public byte Head { get; set; }
        public bool Won { get; set; }
        public int Score { get; set; }
        public int Change { get; set; }
        public uint Time { get; set; }
    }

    /// <summary>Where a role stood before it entered a PvP map (RoleRecord.PvpBack).</summary>
    public class PvpPlace
    {
        public int MapId { get; set; }
        public int MapResId { get; set; }
        public int RegionId { get; set; }
        public float X { get; set; }
        public float Z { get; set; }
    }

    /// <summary>
    /// The PvP maps: a mapconfig row each, whose REGIONAI is the scene's usage (ServerSceneType). Entering
    /// one keeps the role's place (RoleRecord.PvpBack); leaving (MSGC2S_LEAVECOPYROOM, answered by CopyRoom, the result windows'
    /// close) takes it back. Both send the region-enter message and run every system's Entered, as
    /// entering the world does.
    /// </summary>
    public static class PvpMap
    {
        public static bool Enter(Client c, int mapId)
        {
            XElement map = c.Tables.Row("mapconfig", "MAP_ITEM", "MAPID", mapId);
            XElement region = map?.Element("MAP_REGION_LIST")?.Element("REGION");
            if (region == null)
            {
                Log.Info(c.Name, "no PvP map " + mapId + " in mapconfig");
                return false;
            }
            RoleRecord r = c.Role;
            if (r.PvpBack == null)
                r.PvpBack = new PvpPlace { MapId = r.MapId, MapResId = r.MapResId, RegionId = r.RegionId, X = r.X, Z = r.Z };
            Place(c, mapId, Tables.Int(map, "MAPRESOURCE"), Tables.Int(region, "RXLEN") / 2f, Tables.Int(region, "RZLEN") / 2f, (uint)Tables.Int(region, "REGIONAI"));
            return true;
        }

        public static bool Leave(Client c)
        {
            PvpPlace b = c.Role.PvpBack;
            if (b == null)
                return false;
            c.Role.PvpBack = null;
            XElement region = c.Tables.Row("mapconfig", "MAP_ITEM", "MAPID", b.MapId)?.Element("MAP_REGION_LIST")?.Element("REGION");
            Place(c, b.MapId, b.MapResId, b.X, b.Z, region == null ? 0 : (uint)Tables.Int(region, "REGIONAI"));
            return true;
        }

        private static void Place(Client c, int mapId, int resId, float x, float z, uint usage)
        {
            RoleRecord r = c.Role;
            r.MapId = mapId;
            r.MapResId = resId;
            r.RegionId = mapId;
            r.X = x;
            r.Z = z;
            c.Save();
            MSGS2C_RGNENTER m = new MSGS2C_RGNENTER();
            m.nMapID = mapId;
            m.nMapResID = resId;
            m.nRegionID = mapId;
            m.nRegionResID = resId;
            m.fX = x;
            m.fZ = z;
            m.usage = usage;
            m.occupationcountry = r.Country;
            m.dir = (int)r.Dir;
            c.Send(m);
            Log.Info(c.Name, "role " + r.CharId + " enters map " + mapId + " (resource " + resId + ", usage " + usage + ") at " + x + "," + z);
            Systems.Entered(c);
        }
    }

    /// <summary>
    /// The ranked arena. A role's rank is its place among all stored roles by arena score (then
    /// experience, then id, as the rankings order). Challenges left today are the currency
    /// EML_ARENACOUNT (UIArena shows 10 minus it as the challenges made, and its red dot while it is not
    /// 0), refilled to UIArena's 10 on a role's first arena message of a day. A challenge matches the
    /// other role nearest in score, enters the arena map (usage 102); after the arena's countdown the
    /// client asks to fight and the higher fight power wins (a tie goes to the challenger): +20 score
    /// for a win, -10 for a loss (not below 0); the client's tables give no such numbers.
    /// </summary>
    public class Arena : GameSystem
    {
        private const int ChallengesADay = 10;
        private const int WinScore = 20;
        private const int LossScore = 10;
        private const int ArenaMap = 701;
        private const int ListedRoles = 5;
        private const int KeptFights = 5;
        private const byte Won = 1, Lost = 2;
        /// <summary>The tip for no challenge left: the client's code names none, the stand-in's text.</summary>
        private const int NoChallengeLeft = 950110;

        /// <summary>The role each challenger was matched against, until the fight.</summary>
        private static readonly Dictionary<uint, uint> foes = new Dictionary<uint, uint>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_NEWARENA_QUERYINFO>();
                yield return Of<MSGC2S_NEWARENA_BEGINMATCH>();
                yield return Of<MSGC2S_NEWARENA_QUERYSUFFERINFO>();
                yield return Of<MSGC2S_NEWARENA_BEGIN>();
                yield return Of<MSGC2S_NEWARENA_QUERYRECORD>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            Today(c);
            switch ((eNewArenaTowerParam)type)
            {
                case eNewArenaTowerParam.eNewArenaTowerParam_Query_Info: SendRanks(c); break;
                case eNewArenaTowerParam.eNewArenaTowerParam_Begin_Match: Match(c); break;
                case eNewArenaTowerParam.eNewARenaTowerParam_Suffer_Info: SendFoe(c); break;
                case eNewArenaTowerParam.eNewArenaTowerParam_Challenge: Fight(c); break;
                case eNewArenaTowerParam.eNewArenaTowerParam_Query_Record: SendFights(c); break;
            }
        }

        private static void Today(Client c)
        {
            int day = Clock.Day;
            if (c.Role.ArenaDay == day)
                return;
            c.Role.ArenaDay = day;
            Wallet.Gain(c, EMoneyList.EML_ARENACOUNT, ChallengesADay - Wallet.Have(c.Role, EMoneyList.EML_ARENACOUNT));
            c.Save();
        }

        private static List<RoleRecord> Ranked(Client c)
        {
            return c.Store.AllRoles().OrderByDescending(r => r.ArenaScore).ThenByDescending(r => r.Exp).ThenBy(r => r.CharId).ToList();
        }

        private static int RankOf(List<RoleRecord> ranked, uint id)
        {
            return ranked.FindIndex(r => r.CharId == id) + 1;
        }

        /// <summary>RANKLIST: the role's rank, score and wins, and the first five roles of the rank.</summary>
        private static void SendRanks(Client c)
        {
            List<RoleRecord> ranked = Ranked(c);
            MSGS2C_NEWARENA_RANKLIST m = new MSGS2C_NEWARENA_RANKLIST();
            m.rank = RankOf(ranked, c.Role.CharId);
            m.score = c.Role.ArenaScore;
            m.wincount = c.Role.ArenaWins;
            m.data = ranked.Take(ListedRoles).Select((r, i) => new ArenaRankInfo { rank = i + 1, roleid = r.CharId, name = r.Name, occ = r.Occupation, headpic = r.Head, score = r.ArenaScore }).ToArray();
            m.num = (uint)m.data.Length;
            c.Send(m);
            Log.Info(c.Name, "arena: " + c.Role.Name + " ranks " + m.rank + " of " + ranked.Count + " with " + m.score + ", " + m.num + " listed");
        }

        /// <summary>
        /// BEGINMATCH: with a challenge left, the other role nearest in score (the higher ranked of two
        /// as near) is the foe (MATCHRESULT), one challenge is used and the role enters the arena.
        /// </summary>
        private static void Match(Client c)
        {
            if (Wallet.Have(c.Role, EMoneyList.EML_ARENACOUNT) == 0)
            {
                Notice.Tip(c, NoChallengeLeft, TIPS_TYPE._System);
                return;
            }
            List<RoleRecord> ranked = Ranked(c);
            RoleRecord foe = ranked.Where(r => r.CharId != c.Role.CharId).OrderBy(r => Math.Abs(r.ArenaScore - c.Role.ArenaScore)).FirstOrDefault();
            if (foe == null)
            {
                Log.Info(c.Name, "arena: no other role to match");
                return;
            }
            lock (foes)
                foes[c.Role.CharId] = foe.CharId;
            MSGS2C_NEWARENA_MATCHRESULT m = new MSGS2C_NEWARENA_MATCHRESULT();
            m.name = foe.Name;
            m.occ = foe.Occupation;
            m.score = foe.ArenaScore;
            m.fightpower = foe.Power;
            m.rank = RankOf(ranked, foe.CharId);
            c.Send(m);
            Wallet.Pay(c, EMoneyList.EML_ARENACOUNT, 1);
            Log.Info(c.Name, "arena: " + c.Role.Name + " matched against " + foe.Name + " (rank " + m.rank + ")");
            PvpMap.Enter(c, ArenaMap);
        }

        private static RoleRecord Foe(Client c)
        {
            uint id;
            lock (foes)
                if (!foes.TryGetValue(c.Role.CharId, out id))
                    return null;
            return c.Store.FindRole(r => r.CharId == id);
        }

        /// <summary>SUFFERINFO (asked in the arena after loading): the foe, for the arena's top bar.</summary>
        private static void SendFoe(Client c)
        {
            RoleRecord foe = Foe(c);
            if (foe == null)
                return;
            MSGS2C_NEWARENA_SUFFERINFO m = new MSGS2C_NEWARENA_SUFFERINFO();
            m.lvl = foe.Level;
            m.name = foe.Name;
            m.occ = foe.Occupation;
            m.headpic = foe.Head;
            m.score = foe.ArenaScore;
            m.fightpower = foe.Power;
            m.rank = RankOf(Ranked(c), foe.CharId);
            c.Send(m);
            Log.Info(c.Name, "arena: the foe " + foe.Name + " (score " + foe.ArenaScore + ", power " + foe.Power + ")");
        }

        /// <summary>The fight (sent after the countdown): the result by fight power, kept on the role; WARRESULT.</summary>
        private static void Fight(Client c)
        {
            RoleRecord foe = Foe(c);
            if (foe == null)
                return;
            lock (foes)
                foes.Remove(c.Role.CharId);
            RoleRecord r = c.Role;
            bool won = r.Power >= foe.Power;
            int change = won ? WinScore : -Math.Min(LossScore, r.ArenaScore);
            r.ArenaScore += change;
            if (won)
                r.ArenaWins++;
            r.ArenaFights.Insert(0, new ArenaFight { RoleId = foe.CharId, Name = foe.Name, Occupation = foe.Occupation, Head = foe.Head, Won = won, Score = r.ArenaScore, Change = change, Time = (uint)Clock.Unix.ToUnixTimeSeconds() });
            if (r.ArenaFights.Count > KeptFights)
                r.ArenaFights.RemoveRange(KeptFights, r.ArenaFights.Count - KeptFights);
            c.Save();
            MSGS2C_NEWARENA_WARRESULT m = new MSGS2C_NEWARENA_WARRESULT();
            m.win = won ? Won : Lost;
            m.score = r.ArenaScore;
            m.scorechange = change;
            m.winCount = r.ArenaWins;
            c.Send(m);
            Log.Info(c.Name, "arena: " + r.Name + " (power " + r.Power + ") " + (won ? "beats " : "loses to ") + foe.Name + " (power " + foe.Power + "): score " + r.ArenaScore + " (" + change + "), rank " + RankOf(Ranked(c), r.CharId));
        }

        /// <summary>RECORDLIST: the role's last fights.</summary>
        private static void SendFights(Client c)
        {
            MSGS2C_NEWARENA_RECORDLIST m = new MSGS2C_NEWARENA_RECORDLIST();
            m.data = c.Role.ArenaFights.Select(f => new ArenaRecord { roleid = f.RoleId, name = f.Name, occ = f.Occupation, headpic = f.Head, win = f.Won ? Won : Lost, score = f.Score, changescore = f.Change, time = f.Time }).ToArray();
            m.num = (uint)m.data.Length;
            c.Send(m);
        }
    }
}
