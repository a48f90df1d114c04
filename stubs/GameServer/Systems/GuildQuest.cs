// Stand-in for the game's server: the guild quests (FAMILY, 21/9): their daily counts, the turntable reward, the quick finish; the guild's grounds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class GuildQuest : GameSystem
    {
        // The quick finish's price (UIQuest.FlashGet, "Spend {0} gems?"); coupons when the gems fall short, as the client allows.
        private const uint FlashGet = 10;
        // The guild's grounds' scene usage (ServerSceneType.REGIONAI_TYPE_FAMILY).
        private const int FamilyUsage = 106;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_FAMILY_TURNTABLEQUEST>();
                yield return Of<MSGC2S_FAMILY_QFINSHQUEST>();
                yield return Of<MSGC2S_FAMILY_ENTERREGION>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (c.Store.Guilds)
            {
                if (type == 50)
                    Turntable(c);
                else if (type == 30)
                    EnterGrounds(c);
                else
                    QuickFinish(c);
            }
        }

        /// <summary>On entering a map: today's guild quests handed in and turntable rewards taken (familyDQ, familyTQ).</summary>
        public override void Entered(Client c)
        {
            SendCounts(c, Today(c.Role));
        }

        /// <summary>
        /// A guild quest handed in (Quests.HandOver): its PAY_TYPE_FAMILY rewards as guild contribution; a
        /// type 4 counts towards familyDQ and every TradeConfig QuestCount of them gives the turntable
        /// quest (type 7), a type 7 counts towards familyTQ. Returns what it did, for the log.
        /// </summary>
        public static string Finish(Client c, XElement q)
        {
            RoleRecord r = Today(c.Role);
            uint cont = (uint)Contribution(q);
            Wallet.Gain(c, EMoneyList.EML_FAMILYCONT, cont);
            if (Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_FAMILYTTable)
                r.FamilyTurns++;
            else
                r.FamilyQuests++;
            SendCounts(c, r);
            XElement turn = r.FamilyQuests % QuestCount(c) == 0 ? Quests.Offer(c, EQuestType.QUESTTYPE_FAMILYTTable) : null;
            if (turn != null && Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_FAMILY)
                Quests.Take(c, turn);
            return cont + " guild contribution, " + r.FamilyQuests + " guild quests, " + r.FamilyTurns + " turntables today";
        }

        /// <summary>A guild quest (type 4) is offered to a member below today's TradeConfig QuestCount, as the client's NPC list offers it.</summary>
        public static bool Allows(Client c, XElement q)
        {
            return Tables.Int(q, "Type") != (int)EQuestType.QUESTTYPE_FAMILY || Guild.Of(c) != null && Today(c.Role).FamilyQuests < QuestCount(c);
        }

        /// <summary>The turntable (Btn_GetReward): the running type-7 quest handed in; TURNTABLEQUEST {its contribution}, which the chest shows.</summary>
        private static void Turntable(Client c)
        {
            QuestRecord run = Quests.RunningOf(c, EQuestType.QUESTTYPE_FAMILYTTable);
            if (run == null || Guild.Of(c) == null)
            {
                Log.Info(c.Name, "guild turntable: " + (run == null ? "no turntable quest" : "no guild"));
                return;
            }
            XElement q = Quests.Row(c, run);
            Quests.HandOver(c, q, run);
            MSGS2C_FAMILY_TURNTABLEQUEST r = new MSGS2C_FAMILY_TURNTABLEQUEST();
            r.nFamilyExp = (uint)Contribution(q);
            c.Send(r);
        }

        /// <summary>The quick finish (Btn_Flash): FlashGet gems (else coupons) for the running type-4 quest's goals, then it is handed in; QFINSHQUEST.</summary>
        private static void QuickFinish(Client c)
        {
            QuestRecord run = Quests.RunningOf(c, EQuestType.QUESTTYPE_FAMILY);
            EMoneyList money = Wallet.Have(c.Role, EMoneyList.EML_GEM) >= FlashGet ? EMoneyList.EML_GEM : EMoneyList.EML_COUPONS;
            if (run == null || !Wallet.Pay(c, money, FlashGet))
            {
                Log.Info(c.Name, "guild quest quick finish: " + (run == null ? "no guild quest" : "too few gems and coupons"));
                return;
            }
            Quests.Complete(c, run);
            Quests.HandOver(c, Quests.Row(c, run), run);
            c.Send(new MSGS2C_FAMILY_QFINSHQUEST());
        }

        /// <summary>The grounds building's prompt (UITradeActive, building type 7): a member goes to the guild's grounds, the mapconfig map of the family scene (it leaves as from a room).</summary>
        private static void EnterGrounds(Client c)
        {
            int map = Regions.OfUsage(c.Tables, FamilyUsage);
            if (Guild.Of(c) == null || map == 0 || c.Role.MapId == map)
            {
                Log.Info(c.Name, "guild grounds refused: no guild, no grounds map or there already");
                return;
            }
            Regions.Enter(c, map);
            c.Save();
            Log.Info(c.Name, "enters the guild grounds (map " + map + ")");
        }

        private static int Contribution(XElement q)
        {
            XElement pay = q.Element("Pay");
            return pay == null ? 0 : pay.Elements("Reward").Where(e => Tables.Int(e, "Type") == (int)PayType.PAY_TYPE_FAMILY).Sum(e => Tables.Int(e, "Value"));
        }

        private static int QuestCount(Client c)
        {
            return Math.Max(1, Tables.Int(Guild.Config(c), "QuestCount"));
        }

        /// <summary>The role's guild quest counts, started afresh on a new day.</summary>
        private static RoleRecord Today(RoleRecord r)
        {
            if (r.FamilyQuestDay != Clock.Day)
            {
                r.FamilyQuestDay = Clock.Day;
                r.FamilyQuests = 0;
                r.FamilyTurns = 0;
            }
            return r;
        }

        private static void SendCounts(Client c, RoleRecord r)
        {
            Rewards.ScriptVar(c, "familyDQ", r.FamilyQuests);
            Rewards.ScriptVar(c, "familyTQ", r.FamilyTurns);
        }
    }
}
