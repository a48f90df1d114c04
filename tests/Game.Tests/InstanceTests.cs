/*
 * Runs the dungeon and activity windows against two worlds. Stocked's tests read windows, follow
 * bosses, raise seals and sweep; Matched's tests queue for and enter the Caves room, so room
 * entries never use up the entry Stocked's sweep needs. Queue and Leave hold the shared steps for
 * reaching the Caves from the calendar and leaving a room through its result window. Each fixture
 * is shared by its class, so tests that read the log first take its length and search only what
 * follows. DungeonVipTests does the same for a VIP role whose free entries are spent.
 */
using System;
using Xunit;

/// <summary>Dungeons, matchmaking, the sealed battlefield, the level seal and the world bosses; only the
/// matchmaking fixture's roles go into a room (and come back), since a room's entry would use up the Caves entry the sweep needs.</summary>
public class InstanceTests : IClassFixture<InstanceTests.Stocked>, IClassFixture<InstanceTests.Matched>
{
    /// <summary>Arden with seal stones and sweep tickets, and the Caves (room 501) cleared at grade A with one of today's two entries used;
    /// Bryn with two sweep tickets and the Caves cleared, both entries left.</summary>
    public class Stocked : World
    {
        /// <summary>
        /// Rooms.Day is today's date from GameSession.Clock, so the one seeded entry counts against
        /// today. The second Replace writes items and a Caves grade into the second role's save,
        /// relying on the "Name":"Bryn" text in what HeroWith builds.
        /// </summary>
        public Stocked() : base(HeroWith("\"Items\":[{\"Id\":1,\"Pos\":0,\"Name\":\"seal_stone\",\"Amount\":3},{\"Id\":2,\"Pos\":1,\"Name\":\"sweep_ticket\",\"Amount\":3}],"
            + "\"Rooms\":{\"Day\":" + GameSession.Clock.ToString("yyyyMMdd") + ",\"Entries\":{\"day_entercount_copy_1\":1},\"Grades\":{\"501\":4},\"Times\":{\"501\":40}}")
            .Replace("\"Name\":\"Bryn\",", "\"Name\":\"Bryn\",\"Items\":[{\"Id\":3,\"Pos\":0,\"Name\":\"sweep_ticket\",\"Amount\":2}],\"Rooms\":{\"Grades\":{\"501\":4}},")) { }
    }

    /// <summary>Arden with all of today's Caves entries, a sword and the hit points to outlast the Goblin King, and Bryn for a match.</summary>
    public class Matched : World
    {
        /// <summary>
        /// Each of the two Matched tests enters the Caves once, which together use both of the
        /// hero's entries for the day.
        /// </summary>
        public Matched() : base(HeroWith(CombatTests.Sword + ",\"Hp\":10000,\"MaxHp\":10000")) { }
    }

    const string Boss = "_UIRoot/Center/UIWorldBOSS";
    const string Sealed = "_UIRoot/Center/UIDevilSealed";
    const string Copy = "_UIRoot/Center/UIActiveCopy";
    /// <summary>The calendar's row of the Caves, whose go button opens the dungeon window.</summary>
    const string Row30 = "_UIRoot/Center/UIGameActive/UIDayTarget/ScrollView/Grid/30";
    const string Tip = "wait 0.3\ndump _UIRoot/Center/UINormalTip\n";
    /// <summary>Into the Caves' queue from the calendar; out of the room by its left panel, through the result window.</summary>
    const string Queue = "call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 1\ncall " + Row30 + " Item_DayTargetactive _OnClick btn_GetReward\nwait 1\n"
        + "call " + Copy + " UIActiveCopy _OnClick Btn_Enter\nwait 1\n";
    /// <summary>
    /// The left panel's room button asks to leave, and ButtonB confirms. The result window is
    /// dumped and SendLevelRoom returns to the map, whose name label is dumped last as proof of
    /// being out.
    /// </summary>
    const string Leave = "call _UIRoot/Left/UILeft UILeft_new OnClick Panel_Room\nwait 1\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 2\n"
        + "dump _UIRoot/Center/UINoCardResult\ncall _UIRoot/Center/UINoCardResult UINoCardResult SendLevelRoom\nwait 3\ndump _UIRoot/TopRight/UITopRight/UITRM/LabelName\n";
    readonly Stocked world;
    readonly Matched matched;

    public InstanceTests(Stocked world, Matched matched)
    {
        this.world = world;
        this.matched = matched;
    }

    [Fact]
    public void ABossIsFollowed_AndOneAboveTheRolesLevelGetsTheTip()
    {
        // The world boss window is reached through the beast gear bag's GoToYSKS. SetGZ follows
        // boss 1 and its message box is closed with ButtonA; GoThis on boss 7 must be refused for
        // level.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_SSsystem\nwait 1\n"
            + "call _UIRoot/Center/UIshenshou/UI_assist UISSInfo _OnClick Btn_bag\nwait 0.5\n"
            + "call _UIRoot/Center/UIshenshou/UI_assist/UIequipBag UISSEquipBag GoToYSKS\nwait 1\n"
            + "call " + Boss + " UIWorldBoss _OnClick btn_Boss_1\nwait 1\ncall " + Boss + " UIWorldBoss SetGZ\nwait 1\ndump " + Boss + "/ObjDetail/BtnGZ\n"
            + "dump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\n"
            + "call " + Boss + " UIWorldBoss _OnClick btn_Boss_7\nwait 1\ncall " + Boss + " UIWorldBoss GoThis\n" + Tip
            + "call " + Boss + " UIWorldBoss Hide\n");

        Assert.Contains("follows boss 1 (", world.Game.ServerLog);
        Assert.Contains("LabGZ  [label \"Following\"]", output);
        Assert.Contains("You follow this boss: you will be told before it refreshes.", output);
        Assert.Contains("Reach Lv.20 to challenge this boss", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheLevelSealShowsItsCapAndCountdown()
    {
        // Btn_FY opens the level seal window, whose dump must show the cap and the countdown.
        string output = world.Run("call _UIRoot/TopLeft/UITopLeft UITopLeft_New _OnClick Btn_FY\nwait 1\ndump _UIRoot/Center/UILevelF\n"
            + "call _UIRoot/Center/UILevelF UILevelF Hide\n");

        Assert.Contains("level seal: open", world.Game.ServerLog);
        Assert.Contains("Lab_State  [label \"Sealed at Lv.30", output);
        Assert.Contains("Lab_Time  [label \"The seal lifts in ", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AnOpenSealIsRaised_AndALockedOneGetsTheTip()
    {
        // Seal 2 is chosen first and its Btn_Active refused with the tip. Seal 1 is then raised to
        // level 2, which the dumped left panel shows.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_DevilSealed\nwait 1\n"
            + "call " + Sealed + " UIDevilSealed _OnClick Item_Sealed_2\nwait 0.5\ncall " + Sealed + " UIDevilSealed _OnClick Btn_Active\n" + Tip
            + "call " + Sealed + " UIDevilSealed _OnClick Item_Sealed_1\nwait 0.5\ncall " + Sealed + " UIDevilSealed _OnClick Btn_Active\nwait 1\n"
            + "dump " + Sealed + "/LeftPanel\ncall " + Sealed + " UIDevilSealed _OnClick Btn_Close\nwait 0.3\n");

        Assert.Contains("raises seal 1 to level 2", world.Game.ServerLog);
        Assert.Contains("level  [label \"Level 2\"]", output);
        Assert.Contains("This seal is not open yet: it cannot be raised", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheCavesAreSweptFromTheCalendar_AndUsedUpEntriesGetTheTip()
    {
        // The sweep uses the hero's second entry of the day, one being seeded as used, so Lab_Num
        // turns red at 2/2. Btn_Enter afterwards must get the no-entries tip.
        string output = world.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 1\n"
            + "call " + Row30 + " Item_DayTargetactive _OnClick btn_GetReward\nwait 1\ndump " + Copy + "\n"
            + "call " + Copy + " UIActiveCopy _OnClick Btn_Sweep\nwait 1\ncall _UIRoot/Center/UISweep UISweep _OnClick Btn_SD\nwait 1\n"
            + "call _UIRoot/Center/UISweep UISweep _OnClick ButtonConfirm\nwait 1\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 2\n"
            + "call _UIRoot/Center/UISweep UISweep _OnClick Btn_Close\nwait 1\ndump " + Copy + "/Lab_Num\n"
            + "call " + Copy + " UIActiveCopy Hide\nwait 0.5\ncall " + Row30 + " Item_DayTargetactive _OnClick btn_GetReward\nwait 1\n"
            + "call " + Copy + " UIActiveCopy _OnClick Btn_Enter\n" + Tip + "call " + Copy + " UIActiveCopy Hide\nwait 0.5\n"
            + "call _UIRoot/Center/UIGameActive UIGameActive Hide\nwait 0.3\n");

        Assert.Contains("sweeps room 501 (entry 2 today)", world.Game.ServerLog);
        Assert.Contains("Caves", output);
        Assert.Contains("Lab_Num  [label \"[FF0000]2/2[-]\"]", output);
        Assert.Contains("No entries left today", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheCavesAreSweptAgainInTheSameWindow_AfterTheRateTipWasConfirmed()
    {
        const string Sweep = "_UIRoot/Center/UISweep";
        GameSession.PlayerRun bryn = world.Second();
        // The log length is taken before the run, so only this test's lines are searched. The
        // second role's save leaves both entries, so a second Btn_SD in the same window must sweep
        // again after the first rate tip was confirmed.
        int from = world.Game.ServerLog.Length;
        string output = bryn.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 1\ncall " + Row30 + " Item_DayTargetactive _OnClick btn_GetReward\nwait 1\n"
            + "call " + Copy + " UIActiveCopy _OnClick Btn_Sweep\nwait 1\ncall " + Sweep + " UISweep _OnClick Btn_SD\nwait 1\n"
            + "call " + Sweep + " UISweep _OnClick ButtonConfirm\nwait 1\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 2\n"
            + "call " + Sweep + " UISweep _OnClick Btn_SD\nwait 1\ncall " + Sweep + " UISweep _OnClick ButtonConfirm\nwait 2\n"
            + "call " + Sweep + " UISweep _OnClick Btn_Close\nwait 1\ndump " + Copy + "/Lab_Num\n"
            + "call " + Copy + " UIActiveCopy Hide\nwait 0.5\ncall _UIRoot/Center/UIGameActive UIGameActive Hide\nwait 0.3\n");
        string log = world.Game.ServerLog.Substring(from);

        Assert.Contains("sweeps room 501 (entry 1 today)", log);
        Assert.Contains("sweeps room 501 (entry 2 today)", log);
        Assert.Contains("Lab_Num  [label \"[FF0000]2/2[-]\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TwoRolesQueueForTheCaves_AgreeToTheMatch_EnterTogetherAndLeave()
    {
        const string Team = "_UIRoot/Center/UIMatchTeam";
        GameSession.PlayerRun bryn = matched.Second();
        int from = matched.Game.ServerLog.Length;
        // The hero queues first and hides the match window, then dumps the chat buttons. The
        // second role queues, which makes the match; both press Btn_Yes, the second dumping its P2
        // slot to see the first's agreement; then each leaves the room.
        string output = matched.Run(Queue + "dump _UIRoot/Center/UIRoomMatch\ncall _UIRoot/Center/UIRoomMatch UIRoomMatch _OnClick btn_Hide\nwait 0.3\n"
            + "dump _UIRoot/Bottom/UIBottom/UIChat/BtnList\n");
        output += bryn.Run(Queue + "dump " + Team + "\n");
        output += matched.Run("wait 1\ncall " + Team + " UIMatchTeam _OnClick Btn_Yes\nwait 1\n");
        output += bryn.Run("wait 1\ndump " + Team + "/P2\ncall " + Team + " UIMatchTeam _OnClick Btn_Yes\nwait 3\ndump _UIRoot/Left/UILeft/Panel_Room\n" + Leave);
        output += matched.Run("wait 3\n" + Leave);
        string log = matched.Game.ServerLog.Substring(from);

        Assert.Contains("match for room 501: Arden, Bryn", log);
        // Both roles must enter, counted only in this test's log slice.
        Assert.Equal(2, GameSession.Count(log, "enters room 501"));
        Assert.Matches("(?m)^UIRoomMatch\\s*$", output);
        Assert.Contains("Lab_Name  [label \"Goblin Cave\"]", output);
        Assert.Contains("Btn_Battle", output);
        Assert.Contains("Label_Name  [label \"Arden\"]", output);
        Assert.Contains("Label_Name  [label \"Bryn\"]", output);
        Assert.Contains("state  [sprite agree_btn_00]", output);
        Assert.Contains("Lab_Top  [label \"Leave the dungeon\"]", output);
        // Each Leave ends by dumping the map name, so two Novice Village labels mean both roles
        // got out.
        Assert.Equal(2, GameSession.Count(output, "LabelName  [label \"Novice Village\"]"));
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheCavesEnteredAloneAndClearedByCombat_ShowTheGradeAndRewards()
    {
        const string Attack = "call _UIRoot/BottomRight/UIBottomRight UIBottomRight _OnClick btn_ChangeTarget\nwait 1\n" + CombatTests.Skill0;
        int from = matched.Game.ServerLog.Length;
        // wait 84 lets the queue run out to the go-alone prompt, which ButtonB accepts. The first
        // attack must leave 1 of 2 monsters defeated; a second attack and a long wait come before
        // leaving, and the log must show the room cleared with a grade and two rewards.
        string output = matched.Run(Queue + "wait 84\ndump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 3\n"
            + "dump _UIRoot/Top/UITop/RoomCountdown\n" + Attack + "wait 8\ndump _UIRoot/Left/UILeft/Panel_Room\n" + Attack + "wait 100\n" + Leave);
        string log = matched.Game.ServerLog.Substring(from);

        Assert.Contains("No one else is waiting: go in alone?", output);
        Assert.Matches("Lab  \\[label \"Time left: 9min\\d+ s\"\\]", output);
        Assert.Contains("Monsters defeated: 1/2", output);
        Assert.Matches("room 501 ends after \\d+ s: cleared, grade \\d, 2 reward", log);
        Assert.Matches("(?m)^  win\\s*$", output);
        Assert.Contains("SprIcon  [sprite Goods_20001]", output);
        Assert.Contains("LabelName  [label \"Novice Village\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>A VIP's dungeon extras: the Caves' daily reward, a bought entry and the cooldown, for a role whose free entries are used.</summary>
public class DungeonVipTests : IClassFixture<DungeonVipTests.Vip>, IClassFixture<DungeonVipTests.Spent>
{
    /// <summary>Arden at VIP 1 (one entry to buy a day) with 200 gems, both free Caves entries used, a clear today and the
    /// cooldown the last run started.</summary>
    public class Vip : World
    {
        /// <summary>
        /// Appends to EntriesUsed and closes it. The result runs from "day_entercount_copy_1":2
        /// through "day_joinreward_copy_1":1} and then "Cooldowns":{"cooldown_copy_1":t}}, where t
        /// is five minutes after the clock, so the cooldown is still running.
        /// </summary>
        public Vip() : base(HeroWith(EntriesUsed + ",\"day_joinreward_copy_1\":1},"
            + "\"Cooldowns\":{\"cooldown_copy_1\":" + GameSession.Clock.AddMinutes(5).ToUnixTimeSeconds() + "}}")) { }
    }

    /// <summary>Arden at VIP 1 with 200 gems and both free Caves entries used, the last run's cooldown over.</summary>
    public class Spent : World
    {
        /// <summary>
        /// The "}}" closes Entries and then Rooms, leaving no cooldown and no daily reward claimed.
        /// </summary>
        public Spent() : base(HeroWith(EntriesUsed + "}}")) { }
    }

    /// <summary>Both fixtures' fields: VIP 1 with 200 gems and both of today's free Caves entries used, its entries record left open.</summary>
    static readonly string EntriesUsed = "\"Vip\":100,\"VipTime\":" + GameSession.Clock.AddDays(30).ToUnixTimeSeconds() + ",\"Gem\":200,"
        + "\"Rooms\":{\"Day\":" + GameSession.Clock.ToString("yyyyMMdd") + ",\"Entries\":{\"day_entercount_copy_1\":2";

    const string Copy = "_UIRoot/Center/UIActiveCopy";
    /// <summary>
    /// Opens the calendar and the Caves row's button, which shows the dungeon window.
    /// </summary>
    const string Open = "call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 1\n"
        + "call _UIRoot/Center/UIGameActive/UIDayTarget/ScrollView/Grid/30 Item_DayTargetactive _OnClick btn_GetReward\nwait 1\n";
    readonly Vip world;
    readonly Spent spent;

    public DungeonVipTests(Vip world, Spent spent)
    {
        this.world = world;
        this.spent = spent;
    }

    [Fact]
    public void TheDailyRewardIsClaimedOnce_AnEntryIsBought_AndTheCooldownCleared()
    {
        // JoinReward is pressed twice, the second getting the claimed tip. Btn_AddNum shows the
        // buy panel, dumped at 0/1 before btn_buy. The window is reopened to show 2/3, and Btn_CDT
        // clears the cooldown once ButtonB confirms.
        string output = world.Run(Open + "call " + Copy + " UIActiveCopy _OnClick JoinReward\nwait 1\ncall " + Copy + " UIActiveCopy _OnClick JoinReward\n"
            + "wait 0.3\ndump _UIRoot/Center/UINormalTip\ncall " + Copy + " UIActiveCopy _OnClick Btn_AddNum\nwait 0.5\ndump " + Copy + "/BuyInfo\n"
            + "call " + Copy + "/BuyInfo UICopyRoomVipBuy _OnClick btn_buy\nwait 1\ncall " + Copy + " UIActiveCopy Hide\nwait 0.5\n" + Open
            + "dump " + Copy + "\ncall " + Copy + " UIActiveCopy _OnClick Btn_CDT\nwait 0.5\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\n"
            + "wait 1\ndump " + Copy + "\ncall " + Copy + " UIActiveCopy Hide\nwait 0.5\ncall _UIRoot/Center/UIGameActive UIGameActive Hide\nwait 0.3\n");

        Assert.Contains("daily reward of room 501: 5 x 10001, 2 x 20001", world.Game.ServerLog);
        Assert.Contains("Today's reward has been claimed.", output);
        Assert.Contains("Entries bought today at VIP 1: [55ff55]0/1[-]", output);
        Assert.Contains("buys extra entry 1 of room 501 for 20", world.Game.ServerLog);
        Assert.Contains("Lab_Num  [label \"[55ff55]2/3[-]\"]", output);
        Assert.Contains("LabDes  [label \"Next run in ", output);
        Assert.Contains("clears the cooldown of room 501 for 50", world.Game.ServerLog);
        Assert.Contains("objAlready", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AnEntryBoughtWithTheWindowOpen_LetsTheRoleEnterAtOnce()
    {
        // The entry is bought and entered without closing the window, so no no-entries tip may
        // show. The log's entry 3 is the bought one, and after wait 84 ButtonB accepts going in
        // alone.
        string output = spent.Run(Open + "call " + Copy + " UIActiveCopy _OnClick Btn_AddNum\nwait 0.5\ncall " + Copy + "/BuyInfo UICopyRoomVipBuy _OnClick btn_buy\n"
            + "wait 1\ncall " + Copy + " UIActiveCopy _OnClick Btn_Enter\nwait 0.3\ndump _UIRoot/Center/UINormalTip\n"
            + "wait 84\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 3\n");

        Assert.Contains("buys extra entry 1 of room 501 for 20", spent.Game.ServerLog);
        Assert.DoesNotContain("No entries left today", output);
        Assert.Contains("enters room 501 (entry 3 today)", spent.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

