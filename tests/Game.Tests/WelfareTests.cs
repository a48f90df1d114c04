using System;
using Xunit;

/// <summary>The welfare hub, the newbie events and the activity calendar (jobs 58-60). The quiz (61) and the timed
/// world events (62) run only at their times of the activities table (the quiz 12:00 and 20:00 UTC, the magic portal
/// Wednesdays 19:00, the gold island Saturdays 21:00, each for 30 minutes) on the server's real clock: no test can
/// reach them without changing those times, so they have none.</summary>
public class WelfareTests : IClassFixture<WelfareTests.Newcomer>
{
    /// <summary>Arden, created yesterday (day 2 of the new-server gift), with two of today's online rewards
    /// claimed: 20 vitality points today, which reach the first vitality step without a sign-in.</summary>
    public class Newcomer : World
    {
        public Newcomer() : base(HeroWith("\"CreateTime\":" + DateTimeOffset.UtcNow.AddDays(-1).ToUnixTimeSeconds()
            + ",\"Welfare\":{\"OnlineDay\":" + DateTime.Now.ToString("yyyyMMdd") + ",\"OnlineSeconds\":600,\"OnlineRewards\":[60,600]}")) { }
    }

    const string Welfare = "_UIRoot/Center/UIWelfare";
    const string Sign = Welfare + "/UIDayWelfare";
    const string Gift = Welfare + "/UIGiftWelfare";
    const string Begin = "_UIRoot/Center/UIBeginActive";
    const string Active = "_UIRoot/Center/UIGameActive";
    const string TopRight = "call _UIRoot/TopRight/UITopRight/UITRB UITopRight_Btn _OnClick ";
    const string Tip = "wait 0.3\ndump _UIRoot/Center/UINormalTip\n";
    readonly Newcomer world;

    public WelfareTests(Newcomer world)
    {
        this.world = world;
    }

    [Fact]
    public void TodayIsSignedInOnce_AndAGiftCodeSendsItsGift()
    {
        string output = world.Run(TopRight + "Btn_Welfare\nwait 1\ncall " + Sign + " UIDayWelfare _OnClick Btn_QD\nwait 1\n"
            + "call " + Sign + " UIDayWelfare _OnClick Btn_QD\n" + Tip + "dump " + Sign + "/Lab_CumulativeSign\n"
            + "call " + Welfare + " UIWelfare _OnClick Toggle_ActivationCode\nwait 0.5\ntype " + Gift + "/Input WELCOME2024\n"
            + "call " + Gift + " UIGiftWelfare _OnClick Btn_DH\nwait 1\ndump _UIRoot/Center/UIMessageTip\n"
            + "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\ncall " + Welfare + " UIWelfare _OnClick Btn_Close\n");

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
        string output = world.Run(TopRight + "Btn_BeginActive\nwait 1\ndump " + Begin + "/UIBeginGift/Panel_Info\n"
            + "call " + Begin + "/UIBeginGift UIBeginGift _OnClick Btn_Get\nwait 1\ndump " + Begin + "/UIBeginGift/Slider\n"
            + "call " + Begin + " UIBeginActive _OnClick btn_Close\n");

        Assert.Contains("Lab_day  [label \"Day 1\"]", output);
        Assert.Contains("Lab_day  [label \"Day 3\"]", output);
        Assert.Contains("new-server gift day 2 claimed", world.Game.ServerLog);
        Assert.Contains("Reduced_value  [label \"1/3\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheCalendarListsTheDaysActivities_AVitalityStepIsClaimed_AndTheQuizIsClosedOutsideItsTime()
    {
        // The quiz runs 12:00-12:30 and 20:00-20:30 UTC (activities.xml activity 13): only outside those times
        // (with a margin for the test's own run) is joining it the mistake the client refuses.
        DateTime now = DateTime.UtcNow;
        bool quizMayRun = (now.Hour == 12 || now.Hour == 20) && now.Minute < 33 || (now.Hour == 11 || now.Hour == 19) && now.Minute >= 58;
        string output = world.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 1\ndump " + Active + "/UIDayTarget\n"
            + "call " + Active + " UIGameActive _OnClick Btn_jieduan\nwait 0.5\nclick " + Active + "/UINextVitality/Reward1\nwait 1\n"
            + "call " + Active + " UIGameActive _OnClick btn_TimeActive\nwait 0.5\n"
            + (quizMayRun ? "" : "call " + Active + "/UIDayTarget/ScrollView/Grid/13 Item_DayTargetactive _OnClick btn_GetReward\n" + Tip)
            + "call " + Active + " UIGameActive _OnClick btn_CloseActive\n");

        Assert.Contains("Lab_Name  [label \"Daily sign-in\"]", output);
        Assert.Contains("Lab_Name  [label \"Online rewards\"]", output);
        Assert.Contains("vitality step 1 claimed", world.Game.ServerLog);
        if (!quizMayRun)
            Assert.Contains("This activity is not open now", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
