/*
 * Plays guild flows across several roles sharing one server. One role makes or leads a guild while
 * another applies, joins, leaves or watches, and each step is checked in the shared server log and
 * in each role's own dumps. GuildTests builds its guild from nothing, so it only needs level and
 * gold. GuildHallTests seeds two guilds into the save by string replacement, then tours the hall's
 * buildings; each test reopens the guild window from the bottom bar, and most close what they
 * opened so the next test starts from the map.
 */
using Xunit;

/// <summary>The guild between two players: made, applied to, accepted, its notice changed, disbanded.</summary>
public class GuildTests : IClassFixture<GuildTests.Two>
{
    /// <summary>Arden at level 10 with the gold a guild costs, and Bryn, both in the map.</summary>
    public class Two : World
    {
        /// <summary>
        /// The second role is made once in the fixture's constructor, so it is in the map before
        /// any test runs and stays the same role for the class.
        /// </summary>
        public readonly GameSession.PlayerRun Other;

        public Two() : base(HeroWith("\"Level\":10,\"Gold\":100000"))
        {
            Other = Second();
        }
    }

    const string Trade = "_UIRoot/Center/UITrade";
    /// <summary>
    /// The panel shown once the role belongs to a guild; if a dump of the guild window lacks it,
    /// the window has gone back to the guild list.
    /// </summary>
    const string Manage = Trade + "/UITradeManage";
    readonly Two world;

    public GuildTests(Two world)
    {
        this.world = world;
    }

    [Fact]
    public void AGuildIsMade_AnApplicantAccepted_ItsNoticeChanged_AndItIsDisbanded()
    {
        // The first TryToCreate is sent with the name box empty. The message box asking for a name
        // is dumped and closed with ButtonA; only then is the name typed and the create sent
        // again.
        const string Create = Trade + "/UITradeList/UICreate";
        // A level-10 role enters with the new-feature guide up, which holds message boxes back: tap it as it asks.
        string mine = world.Run("click _UIRoot/Center/UIGuide/Guide/Btn_NewFunction\nwait 1\n"
            + "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Trade\nwait 2\n"
            + "call " + Trade + "/UITradeList UITradeList _OnClick btn_CreateTrade\nwait 1\ncall " + Create + " UICreateTrade TryToCreate\nwait 1\n"
            + "dump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\n"
            + "type " + Create + "/Input_CreateName Lions\ncall " + Create + " UICreateTrade TryToCreate\nwait 3\n");
        // The second role applies while the guild exists. Its output is not kept: the request is
        // seen only through the leader's censor list and the log.
        world.Other.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Trade\nwait 2\ncall " + Trade + "/UITradeList UITradeList _OnClick btn_SendRequest\nwait 2\n");
        // mine gathers all of the leader's output, so the refused empty name and the join notice
        // are checked in one string. Agree on the first censor row accepts the only applicant; the
        // notice is then typed and set, and the guild log is dumped.
        mine += world.Run("call " + Manage + " UIMyTrade _OnClick Btn_TradeCensor\nwait 2\n"
            + "call " + Manage + "/objTradeCensor/PanelCensor/ItemMember_1 Item_TradeCensor _OnClick Btn_Agree\nwait 3\n"
            + "call " + Manage + " UIMyTrade _OnClick Btn_TradeInfo\nwait 2\ncall " + Manage + "/objTradeInfo UITradeMembers _OnClick Input_Notice\n"
            + "type " + Manage + "/objTradeInfo/Input_Notice Welcome to the Lions\ncall " + Manage + "/objTradeInfo UITradeMembers _OnClick btnSetNotice\nwait 3\n"
            + "call " + Manage + " UIMyTrade _OnClick Btn_TradeLog\nwait 2\ndump " + Manage + "/UITradeLog\n");
        // The member opens its own info panel after a wait, so the notice it dumps is the one the
        // leader set.
        string theirs = world.Other.Run("wait 2\ncall " + Manage + " UIMyTrade _OnClick Btn_TradeInfo\nwait 3\ndump " + Manage + "/objTradeInfo\n");
        // The leader disbands the guild: both guild windows go back to the guild list.
        string disband = world.Run("call " + Manage + " UIMyTrade _OnClick Btn_TradeInfo\nwait 1\ncall " + Manage + "/objTradeInfo UITradeMembers _OnClick Btn_Dissolve\nwait 0.5\n"
            + "dump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 3\ndump " + Trade + "\n");
        // The member's window is dumped only after the leader's disband, so a missing manage panel
        // shows the disband reached the member too.
        string theirsAfter = world.Other.Run("wait 1\ndump " + Trade + "\n");

        Assert.Contains("Enter a guild name.", mine);
        Assert.Contains("create guild 'Lions': result 1", world.Game.ServerLog);
        Assert.Contains("Bryn joins guild 1 'Lions' (2 members)", world.Game.ServerLog);
        Assert.Contains("Bryn joined the guild", mine);
        Assert.Contains("Welcome to the Lions", theirs);
        Assert.Contains("Lab_Tip  [label \"Disband the guild?\"]", disband);
        Assert.Contains("'Arden' disbands guild 1 'Lions' (2 members)", world.Game.ServerLog);
        // Only the text after the final dump of the guild window is searched, so the list must be
        // present after the disband. If that dump line were missing, IndexOf would return -1 and
        // Substring would throw, failing the test.
        Assert.Contains("UITradeList", disband.Substring(disband.IndexOf("dump " + Trade)));
        Assert.DoesNotContain("UITradeManage", theirsAfter);
        Assert.DoesNotContain("EXCEPTION", mine + theirs + disband + theirsAfter);
    }
}

/// <summary>The guild's HQ, offerings, boss and war windows on a seeded guild.</summary>
public class GuildHallTests : IClassFixture<GuildHallTests.Seeded>
{
    /// <summary>Arden, with a sword and a guild blade (for the depot) in the bag, leads the Lions (funds 1500, one territory, boss scores, 160 of them in the guild's last boss fight, on a past day, unclaimed) with 150 contribution; Cato, of no account, leads the Wolves, which take everyone; Bryn has no guild.</summary>
    public class Seeded : World
    {
        /// <summary>
        /// Replace puts a Guilds array just before the NextAccountId key of the save HeroWith
        /// builds; if that text were absent, nothing would change and no guild would be seeded.
        /// Role 100001 is the Lions' leader with Job 3. Two members at boss score 1000 outrank the
        /// leader's 150. BossDay, a past day with 160 scored, is the unclaimed last fight that the
        /// reward test reads. The Wolves' AutoJoin is the guild quick join can place a guildless
        /// role in.
        /// </summary>
        public Seeded() : base(HeroWith("\"Level\":10,\"Gold\":50000,\"FamilyCont\":150,\"Items\":[{\"Id\":501,\"Pos\":20,\"Name\":\"guild_blade\"}]," + CombatTests.Sword).Replace("{\"NextAccountId\"", "{\"Guilds\":["
            + "{\"Id\":1,\"Name\":\"Lions\",\"Level\":1,\"LeaderId\":100001,\"Notice\":\"Welcome\",\"Money\":1500,\"Tokens\":120,\"Territories\":[1],"
            + "\"OccupyCount\":1,\"Members\":[{\"RoleId\":100001,\"Name\":\"Arden\",\"Level\":10,\"Occupation\":1,\"Job\":3,\"BossScore\":150,\"BossDay\":20200101,\"BossEnters\":1,\"BossDayScore\":160},"
            + "{\"RoleId\":100006,\"Name\":\"Dara\",\"Level\":1,\"Occupation\":2,\"Job\":0,\"BossScore\":1000},{\"RoleId\":100007,\"Name\":\"Eda\",\"Level\":1,\"Occupation\":2,\"Job\":0,\"BossScore\":1000}]},"
            + "{\"Id\":2,\"Name\":\"Wolves\",\"Level\":1,\"LeaderId\":100005,\"Notice\":\"\",\"AutoJoin\":1,\"Tokens\":80,"
            + "\"Members\":[{\"RoleId\":100005,\"Name\":\"Cato\",\"Level\":1,\"Occupation\":2,\"Job\":3,\"BossScore\":40}]}],\"NextAccountId\"")) { }
    }

    const string Build = "_UIRoot/Center/UITrade/UITradeManage/UITradeBuild";
    /// <summary>
    /// The hero leads a guild, so this click shows the manage panel whose Item_BuildN buttons every
    /// test here clicks next.
    /// </summary>
    const string Open = "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Trade\nwait 2\n";
    const string Tip = "wait 0.3\ndump _UIRoot/Center/UINormalTip\n";
    readonly Seeded world;

    public GuildHallTests(Seeded world)
    {
        this.world = world;
    }

    [Fact]
    public void AGuildSkillIsLearnedWithContribution_UntilItRunsOut()
    {
        // Item_Build3 opens the skill panel. With 150 contribution the first TryToUp learns level
        // 1, and the second is refused for contribution.
        string output = world.Run(Open + "click " + Build + "/TradeBuild/textureBg/Item_Build3\nwait 1\n"
            + "call " + Build + "/UISkillUp UITradeSkill TryToUp\nwait 1\ncall " + Build + "/UISkillUp UITradeSkill TryToUp\n" + Tip
            + "call " + Build + "/UISkillUp UITradeSkill HIde\n");

        Assert.Contains("learned to level 1", world.Game.ServerLog);
        Assert.Contains("Your guild contribution is too low.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheGuildBossWindowRanksTheMembers_AndTheHuntWantsSupplies()
    {
        // TryToGo on the hunt panel is refused for supplies. Item_Build7 then opens the boss
        // window, which is dumped before it is hidden.
        string output = world.Run(Open + "click " + Build + "/TradeBuild/textureBg/Item_Build8\nwait 1\n"
            + "call " + Build + "/UITradeBoss UITradeHuntBoss TryToGo\n" + Tip + "call " + Build + "/UITradeBoss UITradeHuntBoss Hide\n"
            + "click " + Build + "/TradeBuild/textureBg/Item_Build7\nwait 1\ndump _UIRoot/Center/UITradeBoss\n"
            + "call _UIRoot/Center/UITradeBoss UITradeBoss Hide\n");

        Assert.Contains("The guild's supplies are too low.", output);
        // Only text after the boss window's dump is searched, so the leader's name must appear in
        // that window and not merely in the script's echo.
        Assert.Contains("Arden", output.Substring(output.IndexOf("dump _UIRoot/Center/UITradeBoss")));
        Assert.Contains("guild boss rank", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheGuildBossRankGivesTiedTopScoresTheSameRank()
    {
        // Dara and Eda tie on top, above what Arden's fights reach (650): both their rows carry the first-place badge.
        const string Rank = "_UIRoot/Center/UITradeBoss/UIRank";
        string output = world.Run(Open + "click " + Build + "/TradeBuild/textureBg/Item_Build7\nwait 1\ndump " + Rank + "\n"
            + "call _UIRoot/Center/UITradeBoss UITradeBoss Hide\n");

        // Competition ranking: 1000, 1000, 150 rank 1, 1, 3.
        Assert.Matches(@"Item_Rank2\r?\n\s+SprRank  \[sprite fst_font\]", output);
        Assert.Matches(@"Item_Rank3\r?\n\s+SprRank  \[sprite tth_font\]", output);
        Assert.Contains("Label_T1  [label \"My rank: 3\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void OfferingsAreMadeUpToTheDaysCount_ThenRefusedWithTheTip()
    {
        const string Altar = "_UIRoot/Center/UITradeSacrifice";
        const string Offer = "call " + Altar + "/Item_Drink1 Item_TradeSacrifice Buy\nwait 1\n";
        // Three offerings use up today's three, so the altar dump reads 3/3 and 3/100. A fourth
        // Buy must be refused with the tip, and the altar is closed with its own button.
        string output = world.Run(Open + "click " + Build + "/TradeBuild/textureBg/Item_Build4\nwait 2\n" + Offer + Offer + Offer
            + "dump " + Altar + "\ncall " + Altar + "/Item_Drink1 Item_TradeSacrifice Buy\n" + Tip + "call " + Altar + " UITradeSacrifice _OnClick btnClose\n");

        Assert.Contains("Offerings today: 3/3", output);
        Assert.Contains("Lab_Exp  [label \"3/100\"]", output);
        Assert.Contains("No offerings left today.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheGuildBossIsFoughtInItsRoom_ItsDamageRanked_ItsKillEndsTheFight_AndItIsEnteredAgainTheSameDay()
    {
        // A fight in the room, its kill's tip, and the map again with the quest tracker; leaving the room opens the boss window again.
        const string Fight = "call _UIRoot/Center/UITradeBoss UITradeBoss _OnClick btn_Attack\nwait 4\ncall _UIRoot UIManager HasThisUI UITradeBossHurt\n"
            + CombatTests.BottomRight + "btn_ChangeTarget\nwait 1\n" + CombatTests.Skill0 + "wait 8\ndump _UIRoot/Center/UITradeBossHurt\n"
            + "dump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\nwait 3\ndump " + QuestPaths.Tracker + "\n";
        // This tracker label shows only on the map. Finding it in both runs means each left the
        // boss room and got back to the map.
        const string Tracked = "Label_TypeLvName  [label \"[Main] [Lv.1] A Word with the Smith[-]\"]";
        // The same fight is run twice on one fixture. Each kill adds 250, so the total goes 150,
        // 400, 650 and today's score goes 250, 500; the second entry of the day is the paid one.
        string output = world.Run(Open + "click " + Build + "/TradeBuild/textureBg/Item_Build7\nwait 1\n" + Fight);
        string again = world.Run(Fight);

        Assert.Contains("role 100001 enters map 801 (resource 1501, usage 108)", world.Game.ServerLog);
        // The boss's 250 hit points, in hits of 20, add 250 to the 150 before; today's score starts again from them.
        Assert.Contains("guild boss killed in guild 1's room: score 400, today 250", world.Game.ServerLog);
        // The room shows today's score, its next stage's chest (500) at half; the first stage's (100) was given on the way.
        Assert.Matches(@"Item_BossHurt1\s+Label_Name  \[label ""Arden""\]\s+Label_Hurt  \[label ""250""\]", output);
        Assert.Matches(@"sliReward  \[slider 0.5\]\r?\n  ObjReward\r?\n    sprIcon  \[sprite box_2\]", output);
        Assert.Matches(@"guild boss stage 1 reached \(today's score \d+\): 1 x gift_box to the bag", world.Game.ServerLog);
        Assert.Contains("The guild boss is down! Your damage score 400, today 250;", output);
        Assert.Matches(@"role 100001 enters map 1 \(resource 1001, usage 0\)", world.Game.ServerLog);
        Assert.Contains(Tracked, output);
        // The second entry of the day costs its 1000 gold; the damage window opens again, and the tracker is back after it.
        Assert.Contains("enters guild 1's boss room (entry 2 today, 1000 paid)", world.Game.ServerLog);
        // HasThisUI is evaluated after the second entry, and its printed True shows the damage
        // window is open in the room again.
        Assert.Matches(@"HasThisUI UITradeBossHurt\r?\n= True", again);
        Assert.Contains("The guild boss is down! Your damage score 650, today 500;", again);
        Assert.Contains(Tracked, again);
        Assert.DoesNotContain("EXCEPTION", output + again);
    }

    [Fact]
    public void TheGuildBossRewardOfTheLastFightIsClaimedOnce()
    {
        const string Boss = "_UIRoot/Center/UITradeBoss";
        const string Bag = "_UIRoot/Center/UIRolePackage";
        string output = world.Run(Open + "click " + Build + "/TradeBuild/textureBg/Item_Build7\nwait 1\ndump " + Boss + "/ObjGetReward\n"
            + "call " + Boss + " UITradeBoss _OnClick btn_GetReward\nwait 2\ncall " + Boss + " UITradeBoss _OnClick btn_GetReward\n" + Tip
            + "call " + Boss + " UITradeBoss Hide\ncall _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 1\n");
        // The bag is dumped in its own Run, so its text is checked apart from the reward window's.
        string bag = world.Run("dump " + Bag + "/UIPackage/ItemsInPackage\ncall " + Bag + " UIRolePackage Hide\n");

        // The rank of the guild's score in its last fight: B (100-499) for the seeded fight (160) or the room's first (250), A (500 on) after its second.
        string goods = world.Game.ServerLog.Contains("today 500") ? "Goods_20103" : "Goods_20102";
        // Only text after the reward panel's dump is searched, so the expected icon must be in
        // that panel.
        Assert.Contains("SprIcon  [sprite " + goods + "]", output.Substring(output.IndexOf("dump " + Boss + "/ObjGetReward")));
        Assert.Matches(@"guild boss reward of fight \d+ \(guild score \d+, rank [AB]\): 1 x ruby_[23] to the bag", world.Game.ServerLog);
        // btn_GetReward is pressed twice, yet the whole log may hold only one claim and the bag
        // only one icon of the reward; the second press raises the tip instead.
        Assert.Equal(1, GameSession.Count(world.Game.ServerLog, "guild boss reward of fight"));
        Assert.Equal(1, GameSession.Count(bag, goods));
        // After the reward's icon, indented lines are skipped lazily up to its Lab_BR label, which
        // must be empty.
        Assert.Matches(@"SprIcon  \[sprite " + goods + @"\]\r?\n(?:    .*\r?\n)*?    Lab_BR  \[label """"\]", bag);
        Assert.DoesNotContain("EXCEPTION", output + bag);
    }

    [Fact]
    public void TheDailyRewardIsPaidOnce_ThenRefusedWithTheTip()
    {
        // Btn_QD is dumped before and after the claim. Before, its first child line is sprRedTip;
        // after, the dump's next line is no longer that child.
        string output = world.Run(Open + "dump " + Build + "/Btn_QD\ncall " + Build + " UITradeActive GetDailyReward\nwait 2\ndump " + Build + "/Btn_QD\n"
            + "call " + Build + " UITradeActive GetDailyReward\n" + Tip);

        Assert.Matches(@"Btn_QD\r?\n  sprRedTip", output);
        Assert.Contains("guild daily reward: 100 contribution", world.Game.ServerLog);
        Assert.Matches(@"Btn_QD\r?\n>", output);
        Assert.Contains("You have taken today's guild reward.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AGuildIsJoinedByQuickJoin_ThenLeft()
    {
        const string Manage = "_UIRoot/Center/UITrade/UITradeManage";
        // Quick join places the guildless role in guild 2, the guild with AutoJoin. The
        // other-guild list's button then asks to leave, and ButtonB accepts.
        GameSession.PlayerRun bryn = world.Second();
        string joined = bryn.Run(Open + "call _UIRoot/Center/UITrade/UITradeList UITradeList _OnClick btn_QuickJoin\nwait 3\ncall " + Manage + " UIMyTrade _OnClick Btn_TradeInfo\nwait 2\n"
            + "dump " + Manage + "/objTradeInfo\ncall " + Manage + " UIMyTrade _OnClick Btn_TradeList\nwait 2\n"
            + "call " + Manage + "/UIOtherTradeList UITradeSocialInfo OnClick Btn_OireTrade\nwait 1\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 3\n");
        // Dumping the guild window after leaving must show the list and no manage panel.
        string left = bryn.Run("dump _UIRoot/Center/UITrade\n");

        Assert.Contains("Bryn joins guild 2 'Wolves' (2 members)", world.Game.ServerLog);
        Assert.Contains("Cato", joined);
        Assert.Contains("'Bryn' leaves guild 2 'Wolves' (1 left)", world.Game.ServerLog);
        Assert.Contains("UITradeList", left);
        Assert.DoesNotContain("UITradeManage", left);
        Assert.DoesNotContain("EXCEPTION", joined + left);
    }

    [Fact]
    public void AnEquipmentPieceIsDonatedToTheDepot_ForItsDepotPoints()
    {
        const string Depot = Build + "/TradeDepot";
        // Item_Build2 opens the depot, and Btn_JX lists what can be donated. The first entry is
        // donated from its tip; the score label and the depot log are then dumped to show the 640
        // points and the donation line.
        string output = world.Run(Open + "click " + Build + "/TradeBuild/textureBg/Item_Build2\nwait 1\ncall " + Depot + " UITradeDepot _OnClick Btn_JX\nwait 1\n"
            + "click " + Depot + "/UIDonate/ItemsDonate/Item_De_1\nwait 1\ncall _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_JX\nwait 1\n"
            + "dump " + Depot + "/Obj0\ndump " + Depot + "/PanelLog\ncall " + Depot + " UITradeDepot _OnClick BtnClose\n");

        Assert.Contains("depot donation: guild_blade for 640 depot points", world.Game.ServerLog);
        Assert.Contains("LabCurScore  [label \"640\"]", output);
        Assert.Contains("Arden: Donate [cc66ff]Guild Blade", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheTerritoryWindowShowsItsOwners_AndJoiningBeforeTheWarGetsTheTip()
    {
        // Item_Build6 opens the territory window, which must name the seeded owner. OnJoin is
        // refused because the war has not begun.
        string output = world.Run(Open + "click " + Build + "/TradeBuild/textureBg/Item_Build6\nwait 1\ndump _UIRoot/Center/UITradeOccupied\n"
            + "call _UIRoot/Center/UITradeOccupied UITradeOccupied OnJoin\n" + Tip + "call _UIRoot/Center/UITradeOccupied UITradeOccupied Hide\n");

        Assert.Contains("Lions", output);
        Assert.Contains("The territory war has not begun.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
