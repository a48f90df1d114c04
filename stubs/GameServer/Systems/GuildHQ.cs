// Stand-in for the game's server: the guild headquarters (FAMILY, 21/9): the guild's level, the guild skills, the offerings, the depot, the dice.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class GuildHQ : GameSystem
    {
        // MSGS2C_FAMILY_PRAYINFO.mType 1 opens the offering window's data (UITradeSacrifice.bOpen).
        private const byte PrayOpen = 1;
        // mType 2 redraws it after an offering (UITradeSacrifice.bRefresh).
        private const byte PrayDone = 2;
        // MSGC2S_FAMILY_UPGRADEBUILD.type 1 is the guild's own level (UITradeLevelUp.TryToUp).
        private const byte GuildLevel = 1;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_FAMILY_GETSKILLLIST>();
                yield return Of<MSGC2S_FAMILY_UPGRADESKILL>();
                yield return Of<MSGC2S_FAMILY_UPGRADEBUILD>();
                yield return Of<MSGC2S_FAMILY_QUESTPRAYINFO>();
                yield return Of<MSGC2S_FAMILY_PRAY>();
                yield return Of<MSGC2S_FAMILY_QUESTDEPOTLIST>();
                yield return Of<MSGC2S_FAMILY_DONATEDEPOTGOODS>();
                yield return Of<MSGC2S_FAMILY_EXCHANGEDEPOTGOODS>();
                yield return Of<MSGC2S_FAMILY_DELETEDEPOTLIST>();
                yield return Of<MSGC2S_FAMILY_DICE>();
                yield return Of<MSGC2S_FAMILY_DICE_REWARD>();
                yield return Of<MSGC2S_FAMILY_GETDAYREWARD>();
                yield return Of<MSGC2S_FAMILY_UPPER_FOODS>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (c.Store.Guilds)
            {
                GuildRecord g = Guild.Of(c);
                switch (type)
                {
                    case 0x1c:
                        SendSkills(c, g);
                        break;
                    case 0x1d:
                        LearnSkill(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_UPGRADESKILL>(body).skillid);
                        break;
                    case 0x17:
                        Upgrade(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_UPGRADEBUILD>(body).type);
                        break;
                    case 0x19:
                        SendPray(c, g, PrayOpen);
                        break;
                    case 0x1a:
                        Pray(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_PRAY>(body).prayType);
                        break;
                    case 100:
                        SendDepot(c, g);
                        break;
                    case 101:
                        Donate(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_DONATEDEPOTGOODS>(body).goodsid);
                        break;
                    case 102:
                        Exchange(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_EXCHANGEDEPOTGOODS>(body));
                        break;
                    case 103:
                        Clear(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_DELETEDEPOTLIST>(body).goodsIndex);
                        break;
                    case 0x20:
                        Roll(c, g, MySerializer.Deserialize<MSGC2S_FAMILY_DICE>(body).nType);
                        break;
                    case 0x21:
                        TakeDice(c, g);
                        break;
                    case 0x25:
                        DayReward(c, g);
                        break;
                    case 0x31:
                        Foods(c, g);
                        break;
                }
            }
        }

        /// <summary>On entering a map: the role's guild contribution (a money record the player data does not carry).</summary>
        public override void Entered(Client c)
        {
            Wallet.Gain(c, EMoneyList.EML_FAMILYCONT, 0);
            Wallet.Gain(c, EMoneyList.EML_FAMILYDEPOT, 0);
            lock (c.Store.Guilds)
            {
                GuildRecord g = Guild.Of(c);
                if (g != null)
                    SendDiceVars(c, Today(g.Member(c.Role.CharId)));
            }
            Rewards.ScriptVar(c, "familydayrewardstate", c.Role.FamilyRewardDay == Clock.Day ? 1 : 0);
        }

        /// <summary>
        /// The guild's daily reward, once a day (UTC) a member: the guild contribution of its level's FamilyBase
        /// daycostres (the one amount a day the table gives; the client shows none), the script value
        /// familydayrewardstate 1 and the reward's message (20/10 type 33), which redraws the HQ's red tip.
        /// </summary>
        private static void DayReward(Client c, GuildRecord g)
        {
            if (g == null || c.Role.FamilyRewardDay == Clock.Day)
            {
                Log.Info(c.Name, "guild daily reward: " + (g == null ? "no guild" : "taken today"));
                return;
            }
            XElement row = Guild.LevelRow(c, g.Level);
            uint cont = row == null ? 0 : (uint)Tables.Int(row, "daycostres");
            c.Role.FamilyRewardDay = Clock.Day;
            Wallet.Gain(c, EMoneyList.EML_FAMILYCONT, cont);
            c.Save();
            Rewards.ScriptVar(c, "familydayrewardstate", 1);
            c.Send(new MSGS2C_FAMILY(33));
            Log.Info(c.Name, "guild daily reward: " + cont + " contribution, " + c.Role.FamilyCont + " now");
        }

        /// <summary>The hunt's supplies (HuntBoss costfoodid goods) the role holds go into the guild's stores, one each; REFRESHINFO (foodscount) to the members online.</summary>
        private static void Foods(Client c, GuildRecord g)
        {
            XElement hunt = Guild.Config(c).Element("HuntBoss");
            XElement food = hunt == null ? null : Bag.RowByIndex(c, Tables.Int(hunt, "costfoodid"));
            int n = food == null ? 0 : Bag.Count(c, (string)food.Attribute("OrigName"));
            if (g == null || n == 0 || !Bag.TakeByName(c, (string)food.Attribute("OrigName"), n))
            {
                Log.Info(c.Name, "guild supplies: none handed in");
                return;
            }
            g.Foods += (uint)n;
            c.Save();
            foreach (Client o in Guild.OnlineMembers(g))
                Guild.SendInfo(o, g);
            Log.Info(c.Name, "guild supplies: " + n + " handed in, guild " + g.Id + " holds " + g.Foods);
        }

        private static TradeServerskill Skill(int id, int level)
        {
            TradeServerskill s = new TradeServerskill();
            s.skillID = id;
            s.SkillLV = level;
            return s;
        }

        /// <summary>The guild skills the role has learned (none without a guild).</summary>
        private static void SendSkills(Client c, GuildRecord g)
        {
            MSGS2C_FAMILY_SKILLLIST list = new MSGS2C_FAMILY_SKILLLIST();
            list.data = g == null ? new TradeServerskill[0] : g.Member(c.Role.CharId).Skills.Select(s => Skill(s.Key, s.Value)).ToArray();
            list.num = list.data.Length;
            c.Send(list);
        }

        /// <summary>
        /// One level more of a guild skill (FamilySkill in TradeConfig): the role's level reaches LearnLv,
        /// the skill is below MaxLevel, and the contribution pays the UpExp of the current level's row,
        /// as UITradeSkill.ShowSkillDetail prices it.
        /// </summary>
        private static void LearnSkill(Client c, GuildRecord g, int skillId)
        {
            XElement skill = Guild.Config(c).Elements("FamilySkill").Elements("Skill").FirstOrDefault(e => Tables.Int(e, "Skillid") == skillId);
            if (g == null || skill == null)
                return;
            GuildMember m = g.Member(c.Role.CharId);
            int level;
            m.Skills.TryGetValue(skillId, out level);
            XElement row = skill.Elements("Level").FirstOrDefault(e => Tables.Int(e, "LV") == level);
            uint cost = row == null ? 0 : (uint)Tables.Int(row, "UpExp");
            if (level >= Tables.Int(skill, "MaxLevel") || c.Role.Level < Tables.Int(skill, "LearnLv") || c.Role.FamilyCont < cost)
            {
                Log.Info(c.Name, "guild skill " + skillId + " level " + level + ": refused");
                return;
            }
            Wallet.Pay(c, EMoneyList.EML_FAMILYCONT, cost);
            m.Skills[skillId] = level + 1;
            c.Save();
            MSGS2C_FAMILY_UPDATESKILL up = new MSGS2C_FAMILY_UPDATESKILL();
            up.upSkill = Skill(skillId, level + 1);
            c.Send(up);
            Log.Info(c.Name, "guild skill " + skillId + " learned to level " + (level + 1) + " for " + cost + " contribution, " + c.Role.FamilyCont + " left");
        }

        /// <summary>
        /// The guild's next level (UITradeLevelUp): an officer asks, the guild's funds pay the level's
        /// UpNeedres (FamilyBase in TradeConfig, 0 at the top level); the members online get the guild again.
        /// </summary>
        private static void Upgrade(Client c, GuildRecord g, byte buildType)
        {
            if (g == null || buildType != GuildLevel || g.Member(c.Role.CharId).Job < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT)
                return;
            XElement row = Guild.LevelRow(c, g.Level);
            uint need = row == null ? 0 : (uint)Tables.Int(row, "UpNeedres");
            if (need == 0 || g.Money < need)
            {
                Log.Info(c.Name, "guild " + g.Id + " level " + g.Level + " upgrade: refused (funds " + g.Money + "/" + need + ")");
                return;
            }
            g.Money -= need;
            g.Level++;
            Guild.AddLog(g, Guild.LogLevel, c.Role.Name, g.Level.ToString());
            c.Save();
            MSGS2C_FAMILY_BUILDLEVELCHANGE change = new MSGS2C_FAMILY_BUILDLEVELCHANGE();
            change.bInfo = new TradeBuildInfo();
            change.bInfo.type = buildType;
            change.bInfo.level = (byte)g.Level;
            foreach (Client o in Guild.OnlineMembers(g))
            {
                Guild.SendInfo(o, g);
                Guild.SendSync(o, g);
                o.Send(change);
            }
            Log.Info(c.Name, "guild " + g.Id + " upgraded to level " + g.Level + " for " + need + ", funds left " + g.Money);
        }

        /// <summary>The altar's score and the role's offerings today (MSGS2C_FAMILY_PRAYINFO), and their count as the window reads it (the Pray row's NumScript).</summary>
        private static void SendPray(Client c, GuildRecord g, byte mType)
        {
            if (g == null)
                return;
            GuildMember m = PrayToday(g.Member(c.Role.CharId));
            XElement pray = Guild.Config(c).Element("Pray") ?? new XElement("Pray");
            Rewards.ScriptVar(c, (string)pray.Attribute("NumScript") ?? string.Empty, m.PrayGold + m.PrayGem);
            MSGS2C_FAMILY_PRAYINFO info = new MSGS2C_FAMILY_PRAYINFO();
            info.prayscore = g.PrayScore;
            info.goldcount = (uint)m.PrayGold;
            info.gemcount = (uint)m.PrayGem;
            info.mType = mType;
            c.Send(info);
        }

        /// <summary>The member's offering record, its daily offerings started afresh on a new day.</summary>
        private static GuildMember PrayToday(GuildMember m)
        {
            int day = Clock.Day;
            if (m.PrayDay != day)
            {
                m.PrayDay = day;
                m.PrayGold = 0;
                m.PrayGem = 0;
            }
            return m;
        }

        /// <summary>
        /// An offering (the Pray row's PGood of that Index): within the row's MaxBuyNum a day, its
        /// Price in its PriceType paid; one point on the guild's altar (the tables give an offering no
        /// score of its own).
        /// </summary>
        private static void Pray(Client c, GuildRecord g, byte index)
        {
            if (g == null)
                return;
            GuildMember m = PrayToday(g.Member(c.Role.CharId));
            XElement pray = Guild.Config(c).Element("Pray") ?? new XElement("Pray");
            XElement good = pray.Elements("PrayGood").Elements("PGood").FirstOrDefault(e => Tables.Int(e, "Index") == index);
            EMoneyList type = (EMoneyList)Rewards.Int(good, "PriceType");
            if (good == null || m.PrayGold + m.PrayGem >= Tables.Int(pray, "MaxBuyNum") || !Wallet.Pay(c, type, (uint)Tables.Int(good, "Price")))
            {
                Log.Info(c.Name, "offering " + index + " refused (" + (m.PrayGold + m.PrayGem) + " today)");
                return;
            }
            if (type == EMoneyList.EML_GEM)
                m.PrayGem++;
            else
                m.PrayGold++;
            g.PrayScore++;
            c.Save();
            SendPray(c, g, PrayDone);
            Log.Info(c.Name, "offering " + index + " for " + Tables.Int(good, "Price") + " " + type + ": " + (m.PrayGold + m.PrayGem) + " today, altar score " + g.PrayScore);
        }

        // ---- the depot (UITradeDepot, UITradeDepotGoods) ----

        /// <summary>Goods.StepValue: an equipment piece's donation value by its step, rated by its quality (Goods.GetDonorValue).</summary>
        private static readonly int[] StepValue = { 0, 0, 0, 0, 640, 990, 1490, 2170, 3090, 4300, 5880, 7860, 9410, 11510, 13740, 17400 };
        /// <summary>The depot's built-in entry (UITradeDepot.TheFirstIndex) and its price in depot points a unit (AskDH).</summary>
        private const int CrateIndex = 100074;
        private const uint CratePrice = 2000;
        // TDepotLog.type: donated, exchanged, cleared.
        private const int LogDonated = 0, LogExchanged = 1, LogCleared = 2;

        /// <summary>The guild depot (UITradeDepot.SetData): its goods (base index, goods index, base index, the item) and its log.</summary>
        private static void SendDepot(Client c, GuildRecord g)
        {
            RecordWriter w = new RecordWriter();
            List<DepotGoods> goods = g == null ? new List<DepotGoods>() : g.Depot;
            w.Int(goods.Count);
            foreach (DepotGoods d in goods)
            {
                w.UInt(d.Base);
                w.UInt(GoodsIndex(c, d.Item));
                w.UInt(d.Base);
                w.Bytes(Bag.GoodsBytes(d.Item));
            }
            List<DepotLog> log = g == null ? new List<DepotLog>() : g.DepotLog;
            w.Int(log.Count);
            foreach (DepotLog l in log)
            {
                w.Int(l.Type);
                w.UInt(l.Time);
                w.UInt(l.Goods);
                w.String(l.User);
            }
            MSGS2C_FAMILY_SENDDEPOTLIST list = new MSGS2C_FAMILY_SENDDEPOTLIST();
            list.data = w.ToArray();
            list.num = list.data.Length;
            c.Send(list);
        }

        /// <summary>
        /// A bag equipment piece that qualifies (Goods.CanDonor: not bound, not upgraded; quality and step at
        /// least 4, a star unless a type 5, 9 or 10) goes into the depot; its donation value in depot
        /// points (EML_FAMILYDEPOT) to the role; UPDATEDEPOTGOODS {added} to the members online.
        /// </summary>
        private static void Donate(Client c, GuildRecord g, uint id)
        {
            ItemRecord item = c.Role.Items.FirstOrDefault(i => i.Id == id);
            int value = item == null || Bag.Prop(item, EGOODS_ADDON_PRO.EGAP_BIND_STATE) != 0 || Bag.Prop(item, EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0 ? 0 : DonorValue(Bag.Row(c, item.Name));
            if (g == null || value == 0)
            {
                Log.Info(c.Name, "depot donation of item " + id + ": " + (g == null ? "no guild" : "not donatable"));
                return;
            }
            c.Role.Items.Remove(item);
            Bag.Remove(c, item, PLAYER_EXTEND_ID.PEI_PACKET);
            DepotGoods d = new DepotGoods { Base = g.Depot.Select(e => e.Base).DefaultIfEmpty(0u).Max() + 1, Item = item };
            g.Depot.Add(d);
            Wallet.Gain(c, EMoneyList.EML_FAMILYDEPOT, (uint)value);
            DepotChanged(c, g, d, LogDonated);
            c.Save();
            Log.Info(c.Name, "depot donation: " + item.Name + " for " + value + " depot points, " + Wallet.Have(c.Role, EMoneyList.EML_FAMILYDEPOT) + " now");
        }

        /// <summary>
        /// nType 1: a depot piece for its donation value in depot points (the value its tip shows) into the bag,
        /// UPDATEDEPOTGOODS {removed} to the members online; nType 0: num of the built-in entry
        /// (goods 100074) for 2000 points each. Too few points: the client's tip 97863.
        /// </summary>
        private static void Exchange(Client c, GuildRecord g, MSGC2S_FAMILY_EXCHANGEDEPOTGOODS m)
        {
            DepotGoods d = g == null || m.nType != 1 ? null : g.Depot.FirstOrDefault(e => e.Base == m.baseindex);
            uint price = d == null ? CratePrice * (uint)Math.Max(0, m.num) : (uint)DonorValue(Bag.Row(c, d.Item.Name));
            if (g == null || price == 0 || (d == null ? !Bag.Takes(c, new ItemRecord { Name = CrateName(c), Amount = m.num }) : !Bag.Takes(c, d.Item)))
            {
                Log.Info(c.Name, "depot exchange " + m.nType + "/" + m.baseindex + " x " + m.num + ": no guild, no such goods or no room");
                return;
            }
            if (!Wallet.Pay(c, EMoneyList.EML_FAMILYDEPOT, price))
            {
                Notice.Tip(c, 97863, TIPS_TYPE._System);
                return;
            }
            if (d == null)
                Bag.Give(c, CrateName(c), m.num);
            else
            {
                g.Depot.Remove(d);
                d.Item.Id = Bag.NewId(c.Role);
                Bag.Put(c, d.Item);
                DepotChanged(c, g, d, LogExchanged);
            }
            c.Save();
            Log.Info(c.Name, "depot exchange: " + (d == null ? m.num + " x " + CrateName(c) : d.Item.Name) + " for " + price + " depot points");
        }

        /// <summary>An officer (job at least adjutant, as Btn_BatchClean asks) clears the checked depot goods: UPDATEDEPOTGOODS {removed} each.</summary>
        private static void Clear(Client c, GuildRecord g, uint[] bases)
        {
            List<DepotGoods> gone = g == null || g.Member(c.Role.CharId).Job < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT ? new List<DepotGoods>()
                : g.Depot.Where(e => (bases ?? new uint[0]).Contains(e.Base)).ToList();
            foreach (DepotGoods d in gone)
            {
                g.Depot.Remove(d);
                DepotChanged(c, g, d, LogCleared);
            }
            c.Save();
            Log.Info(c.Name, "depot clear: " + gone.Count + " of " + (bases ?? new uint[0]).Length + " goods cleared");
        }

        /// <summary>A depot entry added (donated) or gone, with its log line, to the members online (UITradeDepot.SetDataUpdate).</summary>
        private static void DepotChanged(Client c, GuildRecord g, DepotGoods d, int type)
        {
            DepotLog l = new DepotLog { Type = type, Time = Guild.Now(), Goods = GoodsIndex(c, d.Item), User = c.Role.Name };
            g.DepotLog.Add(l);
            MSGS2C_FAMILY_UPDATEDEPOTGOODS u = new MSGS2C_FAMILY_UPDATEDEPOTGOODS();
            u.nType = type == LogDonated ? 0 : 1;
            u.baseindex = d.Base;
            u.nLogType = type;
            u.strUserName = l.User;
            u.flog_time = l.Time;
            u.goodsindex = l.Goods;
            u.data = type == LogDonated ? Bag.GoodsBytes(d.Item) : new byte[0];
            u.num = u.data.Length;
            foreach (Client o in Guild.OnlineMembers(g))
                o.Send(u);
        }

        /// <summary>Goods.GetDonorValue of a goods row: 0 below quality or step 4, or without a star (types 5, 9, 10 need none).</summary>
        private static int DonorValue(XElement row)
        {
            int quality = row == null || Tables.Int(row, "Type") != (int)GOODS_TYPE.GT_EQUIPMENT ? 0 : Tables.Int(row, "Quality");
            int step = row == null ? 0 : Tables.Int(row, "StepLv");
            int type = row == null ? 0 : Tables.Int(row, "EquipType");
            if (quality < 4 || quality > 6 || step < 4 || step >= StepValue.Length || Tables.Int(row, "StarLv") < 1 && type != 5 && type != 9 && type != 10)
                return 0;
            float rate = quality == 4 ? 1 : quality == 5 ? 5.657f : 11.352f;
            return (int)(rate * StepValue[step]) / 10 * 10;
        }

        private static uint GoodsIndex(Client c, ItemRecord item)
        {
            return (uint)Tables.Int(Bag.Row(c, item.Name) ?? new XElement("none"), "Index");
        }

        private static string CrateName(Client c)
        {
            return (string)Bag.RowByIndex(c, CrateIndex).Attribute("OrigName");
        }

        // ---- the dice (UITradeDice, DiceList in TradeConfig) ----

        private static XElement Dice(Client c)
        {
            return Guild.Config(c).Element("DiceList") ?? new XElement("DiceList");
        }

        /// <summary>The member's dice record, its daily rolls started afresh on a new day.</summary>
        private static GuildMember Today(GuildMember m)
        {
            int day = Clock.Day;
            if (m.DiceDay != day)
            {
                m.DiceDay = day;
                m.DiceRolls = 0;
            }
            return m;
        }

        /// <summary>The script values the dice window reads (Player.GetIntData), as MSGS2C_UPDATESCRIPTVAR.</summary>
        private static void SendDiceVars(Client c, GuildMember m)
        {
            Rewards.ScriptVar(c, "family_dice_normal", m.DiceRolls);
            Rewards.ScriptVar(c, "family_dice_randnum", m.DiceRoll);
            Rewards.ScriptVar(c, "family_dice_reward", m.DiceRule);
            Rewards.ScriptVar(c, "family_dice_replay", m.DiceReplays);
            Rewards.ScriptVar(c, "DiceLuckValue", m.DiceScore);
        }

        /// <summary>
        /// A roll (type 0: a daily roll, priced by CostInfo for that roll's number in bound gems, i.e.
        /// coupons) or a re-roll of the pending roll (type 1: priced by Misc Replay in gems). Five dice;
        /// the rule is the size of the largest group of equal dice (rule 1: all differ ... 5: all equal).
        /// </summary>
        private static void Roll(Client c, GuildRecord g, uint rollType)
        {
            if (g == null)
                return;
            GuildMember m = Today(g.Member(c.Role.CharId));
            XElement dice = Dice(c);
            uint cost;
            if (rollType == 0)
            {
                XElement misc = dice.Element("Misc");
                int max = misc == null ? 1 : Tables.Int(misc, "daiylycount");
                XElement row = dice.Elements("CostInfo").Elements("Cost").FirstOrDefault(e => Tables.Int(e, "count") == m.DiceRolls + 1);
                cost = row == null ? 0 : (uint)Tables.Int(row, "costbindgem");
                if (m.DiceRoll != 0 || m.DiceRolls >= max || !Wallet.Pay(c, EMoneyList.EML_COUPONS, cost))
                {
                    Log.Info(c.Name, "dice roll refused (" + m.DiceRolls + "/" + max + " rolls, pending " + m.DiceRoll + ")");
                    return;
                }
                m.DiceRolls++;
                m.DiceReplays = 0;
            }
            else
            {
                cost = ReplayCost(dice, m.DiceReplays + 1);
                if (m.DiceRoll == 0 || c.Role.Gem < cost)
                    return;
                Wallet.Pay(c, EMoneyList.EML_GEM, cost);
                m.DiceReplays++;
            }
            Random rnd = new Random();
            int[] faces = Enumerable.Range(0, 5).Select(i => rnd.Next(1, 7)).ToArray();
            m.DiceRoll = faces.Aggregate(0, (n, f) => n * 10 + f);
            m.DiceRule = faces.GroupBy(f => f).Max(grp => grp.Count());
            c.Save();
            SendDiceVars(c, m);
            MSGS2C_FAMILY_DICE r = new MSGS2C_FAMILY_DICE();
            r.nRandNumber = m.DiceRoll;
            r.nReplayGem = (int)ReplayCost(dice, m.DiceReplays + 1);
            r.nRewardType = m.DiceRule;
            c.Send(r);
            Log.Info(c.Name, "dice " + m.DiceRoll + " (rule " + m.DiceRule + ") for " + cost + ", roll " + m.DiceRolls + " today");
        }

        /// <summary>The gems of a re-roll (TradeManager.GetDiceGem: the last Replay row past the table).</summary>
        private static uint ReplayCost(XElement dice, int replay)
        {
            List<XElement> rows = dice.Elements("Misc").Elements("Replay").ToList();
            if (rows.Count == 0)
                return 0;
            XElement row = replay >= rows.Count ? rows[rows.Count - 1] : rows.FirstOrDefault(e => Tables.Int(e, "index") == replay);
            return row == null ? 0 : (uint)Tables.Int(row, "gem");
        }

        /// <summary>Takes the pending roll's reward: the rule's gold and luck score (List Info of the rule's type).</summary>
        private static void TakeDice(Client c, GuildRecord g)
        {
            if (g == null)
                return;
            GuildMember m = Today(g.Member(c.Role.CharId));
            XElement rule = Dice(c).Elements("List").Elements("Info").ElementAtOrDefault(m.DiceRule - 1);
            if (m.DiceRoll == 0 || rule == null)
                return;
            Wallet.Gain(c, EMoneyList.EML_GOLD, (uint)Tables.Int(rule, "gold"));
            m.DiceScore += Tables.Int(rule, "score");
            m.DiceRoll = 0;
            m.DiceRule = 0;
            m.DiceReplays = 0;
            c.Save();
            SendDiceVars(c, m);
            MSG_LOGIC2C_FAMILYDICE_SCOREINFO score = new MSG_LOGIC2C_FAMILYDICE_SCOREINFO();
            score.selfscore = m.DiceScore;
            c.Send(score);
            Log.Info(c.Name, "dice reward: gold " + c.Role.Gold + ", luck " + m.DiceScore);
        }
    }
}
