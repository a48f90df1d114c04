using System;
using System.Linq;
using Xunit;

/// <summary>The ranked arena: its rank from the store, a fight against the other role, the day's last challenge.</summary>
public class PvpArenaTests : IClassFixture<PvpArenaTests.Armed>
{
    /// <summary>Arden (power 500) with a worn sword and one challenge left today; Bryn (power 300, score 10) in the store.</summary>
    public class Armed : World
    {
        public Armed() : base(HeroWith("\"Power\":500,\"Equips\":[{\"Id\":9,\"Pos\":1,\"Name\":\"sword_1\"}],\"Currencies\":{\"5\":1},"
            + "\"ArenaDay\":" + GameSession.Clock.ToString("yyyyMMdd")).Replace("\"Name\":\"Bryn\",", "\"Name\":\"Bryn\",\"Power\":300,\"ArenaScore\":10,")) { }
    }

    const string Arena = "_UIRoot/Center/UIArena";
    const string Open = "call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 2\n"
        + "call _UIRoot/Center/UIGameActive/UIDayTarget/ScrollView/Grid/5 Item_DayTargetactive _OnClick btn_GetReward\nwait 3\n";
    readonly Armed world;

    public PvpArenaTests(Armed world)
    {
        this.world = world;
    }

    [Fact]
    public void TheArenaShowsTheRank_BeatsTheOtherRole_AndThenHasNoChallengeLeft()
    {
        string output = world.Run(Open + "dump " + Arena + "\ncall " + Arena + " UIArena _OnClick Btn_Enter\nwait 5\ndump _UIRoot/Top/UIArena_Top\nwait 10\n"
            + "call _UIRoot/Center/UIArenaResult UIArenaResult Hide\nwait 6\ndump " + Arena + "/Function\n"
            + "call " + Arena + " UIArena _OnClick Btn_Enter\nwait 0.5\ndump _UIRoot/Center/UINormalTip\ncall " + Arena + " UIArena Hide\n");

        Assert.Contains("arena: Arden ranks 2 of 2 with 0", world.Game.ServerLog);
        Assert.Contains("arena: Arden matched against Bryn", world.Game.ServerLog);
        Assert.Contains("arena: Arden (power 500) beats Bryn (power 300): score 20", world.Game.ServerLog);
        Assert.Contains("Labe_Name  [label \"Bryn\"]", output);
        Assert.Contains("Lab_Rank  [label \"1 (rank)\"]", output);
        Assert.Contains("No challenges left today.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The cross-server battlefield's honour rewards: the seeded honour, a reward into the bag, one with no room.</summary>
public class PvpHonourTests : IClassFixture<PvpHonourTests.Honoured>
{
    /// <summary>Arden with 350 honour (both targets reached) and 39 wolf fangs in the 40-slot bag (the first reward's potions take the last slot).</summary>
    public class Honoured : World
    {
        public Honoured() : base(HeroWith("\"KfHonour\":350,\"Items\":["
            + string.Join(",", Enumerable.Range(0, 39).Select(i => "{\"Id\":" + (i + 1) + ",\"Pos\":" + i + ",\"Name\":\"wolf_fang\",\"Amount\":1}")) + "]")) { }
    }

    const string Kf = "_UIRoot/Center/UIKFBattleField";
    const string Panel = Kf + "/UIKfbf_JL/Panel";
    readonly Honoured world;

    public PvpHonourTests(Honoured world)
    {
        this.world = world;
    }

    [Fact]
    public void TheHonourTabShowsTheHonour_AndAClaimFillsTheBag()
    {
        string output = world.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 2\n"
            + "call _UIRoot/Center/UIGameActive/UIDayTarget/ScrollView/Grid/951 Item_DayTargetactive _OnClick btn_GetReward\nwait 3\n"
            + "call " + Kf + " UIKfzcSystem _OnClick Btn_JL\nwait 1\ndump " + Kf + "/UIKfbf_JL/Lab_GloryNum\n"
            + "call " + Panel + "/Item_JLGlory1 Item_JLGlory _OnClick Btn_Get\nwait 1\ndump " + Panel + "/Item_JLGlory1\n"
            + "call " + Panel + "/Item_JLGlory2 Item_JLGlory _OnClick Btn_Get\nwait 0.3\ndump _UIRoot/Center/UINormalTip\n"
            + "call " + Kf + " UIKfzcSystem Hide\n");

        Assert.Contains("Honour: 350", output);
        Assert.Contains("honour reward 1 of season", world.Game.ServerLog);
        Assert.Contains("YesReward", output);
        Assert.Contains("Not enough room in the bag.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The battlefield between two players: both sign up for the duel field, enter, and the stronger wins.</summary>
public class PvpBattlefieldTests : IClassFixture<PvpBattlefieldTests.Two>
{
    /// <summary>Arden (power 500) and Bryn (power 300), both in the map.</summary>
    public class Two : World
    {
        public readonly GameSession.PlayerRun Other;

        public Two() : base(HeroWith("\"Power\":500").Replace("\"Name\":\"Bryn\",", "\"Name\":\"Bryn\",\"Power\":300,"))
        {
            Other = Second();
        }
    }

    const string Open = "call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 2\n"
        + "call _UIRoot/Center/UIGameActive/UIDayTarget/ScrollView/Grid/952 Item_DayTargetactive _OnClick btn_GetReward\nwait 3\n"
        + "call _UIRoot/Center/UIBattle UIBattle _OnClick Btn_Match\nwait 1\n";
    const string Enter = "call _UIRoot/Center/UIBattleMatchTip UIBattleMatchTip EnterSelect Btn_OK\n";
    readonly Two world;

    public PvpBattlefieldTests(Two world)
    {
        this.world = world;
    }

    [Fact]
    public void TwoSignUp_EnterTheDuelField_AndTheStrongerWins()
    {
        string mine = world.Run(Open + Open + "dump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\n");
        string theirs = world.Other.Run(Open + "wait 1\n" + Enter);
        mine += world.Run("wait 1\ndump _UIRoot/Center/UIBattleMatchTip\n" + Enter + "wait 30\ndump _UIRoot/Center/UIBAttle_Result/Function\n"
            + "call _UIRoot/Center/UIBAttle_Result UIBattleResult Leave\nwait 6\n");
        theirs += world.Other.Run("call _UIRoot/Center/UIBAttle_Result UIBattleResult Leave\nwait 6\n");

        Assert.Contains("You are already signed up for a match.", mine);
        Assert.Contains("battlefield 702: Bryn signs up, 2/2", world.Game.ServerLog);
        Assert.Contains("battlefield 702: side 1 of Arden wins", world.Game.ServerLog);
        Assert.Contains("Victory", mine);
        Assert.DoesNotContain("EXCEPTION", mine + theirs);
    }
}

/// <summary>The team arena: both sign up, the match info window, both enter the arena's map, the stronger side wins.</summary>
public class PvpTeamArenaTests : IClassFixture<PvpTeamArenaTests.Two>
{
    /// <summary>Arden (power 500) and Bryn (power 300), both in the map.</summary>
    public class Two : World
    {
        public readonly GameSession.PlayerRun Other;

        public Two() : base(HeroWith("\"Power\":500").Replace("\"Name\":\"Bryn\",", "\"Name\":\"Bryn\",\"Power\":300,"))
        {
            Other = Second();
        }
    }

    const string Page = "_UIRoot/Center/UIArenaPVP";
    const string Open = "call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 2\n"
        + "call _UIRoot/Center/UIGameActive/UIDayTarget/ScrollView/Grid/953 Item_DayTargetactive _OnClick btn_GetReward\nwait 3\n";
    const string SignUp = "call " + Page + " UIArena_PVP _OnClick Btn_Enter\nwait 1\n";
    const string Enter = "wait 1\ncall _UIRoot/Center/UIArenaPVPMatchTip UIArenaMatchTip EnterSelect Btn_OK\nwait 1\n";
    readonly Two world;

    public PvpTeamArenaTests(Two world)
    {
        this.world = world;
    }

    /// <summary>The fight lasts the pvparena table's lasttime, 10 s from Bryn's entering (the server's clock: 20 game
    /// seconds); the result window then shows 10 game seconds and takes the role back.</summary>
    [Fact]
    public void TwoSignUp_SeeTheMatchInfo_EnterTheArena_AndThePageCountsTheWin()
    {
        string mine = world.Run(Open + SignUp);
        string theirs = world.Other.Run(Open + SignUp);
        mine += world.Run(Enter + "dump _UIRoot/Center/UIArenaPVPMatchInfo\n" + Open + SignUp + "dump _UIRoot/Center/UIMessageTip\n"
            + "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\n");
        theirs += world.Other.Run(Enter);
        mine += world.Run("wait 21\ndump _UIRoot/Center/UIArenaPVPResult/Function\nwait 12\n" + Open + "dump " + Page + "/Function\ncall " + Page + " UIArena_PVP Hide\n");
        theirs += world.Other.Run("wait 14\n");

        Assert.Contains("team arena: Bryn sign up, 1 against 1", world.Game.ServerLog);
        Assert.Contains("Lab_Name  [label \"Bryn\"]", mine);
        Assert.Contains("You are already signed up for a match.", mine);
        Assert.Contains("role 100002 enters map 704", world.Game.ServerLog);
        Assert.Contains("team arena: side 1 of Arden wins (500 to 300)", world.Game.ServerLog);
        Assert.Contains("Lab_Result1  [label \"Victory\"]", mine);
        Assert.Contains("Lab_DayWin  [label \"1\"]", mine);
        Assert.DoesNotContain("EXCEPTION", mine + theirs);
    }
}

/// <summary>The cross-server battlefield's battle between two players: both ask for a match, fight on its map, and the stronger wins.</summary>
public class PvpKfBattleTests : IClassFixture<PvpKfBattleTests.Two>
{
    /// <summary>Arden (power 500) and Bryn (power 300), both in the map.</summary>
    public class Two : World
    {
        public readonly GameSession.PlayerRun Other;

        public Two() : base(HeroWith("\"Power\":500").Replace("\"Name\":\"Bryn\",", "\"Name\":\"Bryn\",\"Power\":300,"))
        {
            Other = Second();
        }
    }

    const string Kf = "_UIRoot/Center/UIKFBattleField";
    const string Page = Kf + "/UIKfbf_ZC";
    /// <summary>The daily goals; opening it closes the battlefield's window (gameuiset OpenType 4).</summary>
    const string Quest = "_UIRoot/Center/UIKfZcQuest";
    const string Open = "call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 2\n"
        + "call _UIRoot/Center/UIGameActive/UIDayTarget/ScrollView/Grid/951 Item_DayTargetactive _OnClick btn_GetReward\nwait 3\n";
    const string Match = "call " + Page + " UIKfbf_ZC _OnClick Btn_Match\nwait 1\n";
    readonly Two world;

    public PvpKfBattleTests(Two world)
    {
        this.world = world;
    }

    /// <summary>The round lasts 10 s from the match (the server's clock: 20 game seconds); the result then shows 10 game
    /// seconds and takes the role back, where the battle page opens again; the match reaches the first daily goal, claimed.</summary>
    [Fact]
    public void TwoAskForAMatch_FightOnItsMap_AndThePageShowsTheScore()
    {
        string mine = world.Run(Open + Match + "dump " + Page + "\n");
        string theirs = world.Other.Run(Open + Match + "wait 3\n");
        mine += world.Run("wait 3\ndump _UIRoot/Center/UIKfBattleField_Top\nwait 18\ndump _UIRoot/Center/UIKfBattleFResult\nwait 16\n"
            + "dump " + Page + "\ncall " + Page + " UIKfbf_ZC _OnClick Btn_Quest\nwait 1\ncall " + Quest + "/Panel/Item_ZcQuest1 Item_ZcQuest SendMsg\nwait 1\n"
            + "dump " + Quest + "/Panel/Item_ZcQuest1\ncall " + Quest + " UIKfZcQuest Hide\ndump " + Page + "\ncall " + Kf + " UIKfzcSystem Hide\n");
        theirs += world.Other.Run("wait 30\ncall " + Kf + " UIKfzcSystem Hide\n");

        Assert.Contains("Btn_Cancel", mine);
        Assert.Contains("cross-server battlefield: Arden against Bryn", world.Game.ServerLog);
        Assert.Contains("role 100002 enters map 705", world.Game.ServerLog);
        Assert.Contains("LabelName  [label \"[FF0000]Bryn[-]\"]", mine);
        Assert.Contains("cross-server battlefield: Arden wins (power 500 against 300): score 20, honour 20", world.Game.ServerLog);
        Assert.Contains("labHonour  [label \"20\"]", mine);
        Assert.Equal(2, GameSession.Count(mine, "Lab_Score  [label \"20\"]"));
        Assert.Contains("Lab_Count  [label \"4\"]", mine);
        Assert.Contains("daily goal 1 of the cross-server battlefield: 5 x hp_potion to the bag of 'Arden'", world.Game.ServerLog);
        Assert.Contains("yetGet", mine);
        Assert.DoesNotContain("EXCEPTION", mine + theirs);
    }
}
