/*
 * Each test types a script of UI commands (call, click, type, wait, dump) into one entered world
 * shared by the class. It then checks what the player printed and what the server logged. The
 * Newcomer fixture seeds Arden's record and starts the server clock at At, so the date-dependent
 * answers (gift day, online day, calendar) follow from that one time. State that one test leaves
 * behind, such as a sign-in or a claimed reward, stays in the shared world for the tests that run
 * after it. VitalityEntryTests uses only the client's DataManager singleton.
 */
using System;
using Xunit;

/// <summary>The welfare hub, the newbie events and the activity calendar, with the server's clock at
/// 15:00 UTC of the fixture's day, outside the quiz's times (12:00 and 20:00 UTC for 30 minutes; the quiz and the timed world events at
/// their times are in TimedEventTests).</summary>
public class WelfareTests : IClassFixture<WelfareTests.Newcomer>
{
    /// <summary>Arden, created yesterday (day 2 of the new-server gift), with two of today's online rewards
    /// claimed: 20 vitality points today, which reach the first vitality step without a sign-in; 10 gems, and a day
    /// played long ago whose daily activities were left undone (retrievable today).</summary>
    public class Newcomer : World
    {
        /// <summary>
        /// CreateTime is At less one day in Unix seconds, which makes today day 2 of the gift.
        /// OnlineDay is At's local calendar date as yyyyMMdd, so the two claimed online rewards
        /// count as today's. The clock goes in as At in the sortable "s" format, which drops the
        /// offset.
        /// </summary>
        public Newcomer() : base(HeroWith("\"CreateTime\":" + At.AddDays(-1).ToUnixTimeSeconds()
            + ",\"Welfare\":{\"OnlineDay\":" + At.ToLocalTime().ToString("yyyyMMdd") + ",\"OnlineSeconds\":600,\"OnlineRewards\":[60,600]},"
            + "\"Gem\":10,\"Activity\":{\"VitalityDay\":20260101}"), At.ToString("s")) { }

        /// <summary>The server's clock at start: 15:00 UTC of the fixture's day.</summary>
        static readonly DateTimeOffset At = GameSession.Clock.AddHours(12);
    }

    /// <summary>
    /// A static field initializer runs before any instance constructor, so At already holds its
    /// value when the base call above reads it.
    /// </summary>
    const string Welfare = "_UIRoot/Center/UIWelfare";
    const string Sign = Welfare + "/UIDayWelfare";
    const string Gift = Welfare + "/UIGiftWelfare";
    const string Begin = "_UIRoot/Center/UIBeginActive";
    const string Active = "_UIRoot/Center/UIGameActive";
    /// <summary>
    /// A command prefix that ends in a space; the tests append the button's name and a newline.
    /// </summary>
    const string TopRight = "call _UIRoot/TopRight/UITopRight/UITRB UITopRight_Btn _OnClick ";
    /// <summary>
    /// The short wait gives the tip time to appear before the dump prints it.
    /// </summary>
    const string Tip = "wait 0.3\ndump _UIRoot/Center/UINormalTip\n";
    readonly Newcomer world;

    public WelfareTests(Newcomer world)
    {
        this.world = world;
    }

    [Fact]
    public void TodayIsSignedInOnce_AndAGiftCodeSendsItsGift()
    {
        // Btn_QD is clicked twice: the first click signs in, and the second should be refused with
        // the tip dumped just after it. The gift window is then reached through its toggle, and
        // the message box is dismissed with ButtonA before the hub closes.
        string output = world.Run(TopRight + "Btn_Welfare\nwait 1\ncall " + Sign + " UIDayWelfare _OnClick Btn_QD\nwait 1\n"
            + "call " + Sign + " UIDayWelfare _OnClick Btn_QD\n" + Tip + "dump " + Sign + "/Lab_CumulativeSign\n"
            + "call " + Welfare + " UIWelfare _OnClick Toggle_ActivationCode\nwait 0.5\ntype " + Gift + "/Input WELCOME2024\n"
            + "call " + Gift + " UIGiftWelfare _OnClick Btn_DH\nwait 1\ndump _UIRoot/Center/UIMessageTip\n"
            + "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\ncall " + Welfare + " UIWelfare _OnClick Btn_Close\n");

        // The server log should hold a single sign-in for month type 1, even though the button was
        // pressed twice.
        Assert.Contains("month sign-in type 1: 1 signed", world.Game.ServerLog);
        Assert.Contains("You have already signed in today", output);
        Assert.Contains("Signed in 1 days this month", output);
        Assert.Contains("gift code 'WELCOME2024': answer 102901", world.Game.ServerLog);
        Assert.Contains("Lab_Tip  [label \"The gift has been sent to you\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheNewServerGiftListsItsDays_AndTodaysIsClaimed()
    {
        // The gift panel is dumped before the claim to list its days; the slider is dumped after
        // the claim to read the progress.
        string output = world.Run(TopRight + "Btn_BeginActive\nwait 1\ncall " + Begin + " UIBeginActive _OnClick btn_Gift\nwait 0.5\ndump " + Begin + "/UIBeginGift/Panel_Info\n"
            + "call " + Begin + "/UIBeginGift UIBeginGift _OnClick Btn_Get\nwait 1\ndump " + Begin + "/UIBeginGift/Slider\n"
            + "call " + Begin + " UIBeginActive _OnClick btn_Close\n");

        Assert.Contains("Lab_day  [label \"Day 1\"]", output);
        Assert.Contains("Lab_day  [label \"Day 3\"]", output);
        Assert.Contains("new-server gift day 2 claimed", world.Game.ServerLog);
        // One of three days claimed, read from the slider's label after today's day-2 claim.
        Assert.Contains("Reduced_value  [label \"1/3\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheEndedLevelRaceRewardsItsFirst_AndALaterRaceIsLocked_LeavingThePartyTabOnTheOpenRace()
    {
        const string Party = Begin + "/UIPartyActive/Panel_Achieve/Item_Party1";
        // After the first race's reward is claimed, SecondPartyBtn_6 selects a race that is still
        // locked, and the tip is dumped.
        string output = world.Run(TopRight + "Btn_BeginActive\nwait 1\ncall " + Party + " Item_PartyActive _OnClick Btn_Get\nwait 1\ndump " + Party + "\n"
            + "call " + Begin + " UIBeginActive _OnClick SecondPartyBtn_6\n" + Tip);
        // The log's current length marks where this test's second script begins, so the substring
        // below holds only what the gift and party tabs asked afterwards.
        int from = world.Game.ServerLog.Length;
        output += world.Run("call " + Begin + " UIBeginActive _OnClick btn_Gift\nwait 0.5\ncall " + Begin + " UIBeginActive _OnClick btn_Party\nwait 1\n"
            + "call " + Begin + " UIBeginActive _OnClick btn_Close\n");
        string log = world.Game.ServerLog.Substring(from);

        Assert.Contains("party race 1: rank 1, rows 1=1,3=0,10=0", world.Game.ServerLog);
        Assert.Contains("party race 1 reward 1 claimed", world.Game.ServerLog);
        Assert.Contains("YesReward", output);
        Assert.Contains("This race opens on day 7 of the server.", output);
        // The party tab again asks for the open race, not the locked one.
        Assert.Contains("party race 1: rank 1", log);
        Assert.DoesNotContain("party race 6", log);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AMissedSignInIsRetrievedForGems()
    {
        const string Back = Active + "/UIBackSystem/Panel/";
        // The old undone day in the fixture fills Item_ActBack2. Its Btn_Get opens the slider
        // window, SendBackMsg sends the retrieval, and ButtonB answers the confirm box; the item
        // is dumped again to see the button turned off.
        string output = world.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 1\ncall " + Active + " UIGameActive _OnClick btn_Back\n"
            + "wait 1\ndump " + Back + "Item_ActBack2\nclick " + Back + "Item_ActBack2/Btn_Get\nwait 0.5\ndump _UIRoot/Center/UISendBackSlider\n"
            + "call _UIRoot/Center/UISendBackSlider UISendBackSlider SendBackMsg\nwait 0.5\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\n"
            + "wait 1\ndump " + Back + "Item_ActBack2\ncall " + Active + " UIGameActive _OnClick btn_CloseActive\n");

        Assert.Contains("Lab_Name  [label \"Daily sign-in (1 times to retrieve)\"]", output);
        // One missed sign-in at 2 gems a time costs 2, within the seeded 10 gems.
        Assert.Contains("Lab_Cost  [label \"Cost: 2 gems (2 a time)\"]", output);
        Assert.Contains("retrieval of activity 1 x1 for gems, 0 left", world.Game.ServerLog);
        Assert.Contains("Btn_Get  [button disabled]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheCalendarListsTheDaysActivities_AVitalityStepIsClaimed_AndTheQuizIsClosedOutsideItsTime()
    {
        // Row 13 is the quiz's row in the calendar grid; at 15:00 UTC its go button should give
        // the closed tip.
        string output = world.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 1\ndump " + Active + "/UIDayTarget\n"
            + "call " + Active + " UIGameActive _OnClick Btn_jieduan\nwait 0.5\nclick " + Active + "/UINextVitality/Reward1\nwait 1\n"
            + "call " + Active + " UIGameActive _OnClick btn_TimeActive\nwait 0.5\n"
            + "call " + Active + "/UIDayTarget/ScrollView/Grid/13 Item_DayTargetactive _OnClick btn_GetReward\n" + Tip
            + "call " + Active + " UIGameActive _OnClick btn_CloseActive\n");

        Assert.Contains("Lab_Name  [label \"Daily sign-in\"]", output);
        Assert.Contains("Lab_Name  [label \"Online rewards\"]", output);
        Assert.Contains("vitality step 1 claimed", world.Game.ServerLog);
        Assert.Contains("This activity is not open now", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The day's vitality entries as the client keeps them, with no world.</summary>
public class VitalityEntryTests
{
    [Fact]
    public void AnEntryFirstHeardOfWhenReachedKeepsItsCount()
    {
        // Updates entry 9001 before the client has any record of it; the asserts read back 3 as
        // curval and 1 as state.
        DataManager data = UnitySingleton<DataManager>.Instance;
        data.UpdateVitality(9001, 1, 3);

        Assert.Equal(3, data.GetMyDayActiveInfo(9001).curval);
        Assert.Equal(1, data.GetMyDayActiveInfo(9001).state);
    }
}
