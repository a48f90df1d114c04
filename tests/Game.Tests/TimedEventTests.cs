using Xunit;

/// <summary>The quiz at its time: the server's clock (its --clock) at 12:05 UTC, five minutes into the quiz's
/// 12:00 run (activities.xml activity 13).</summary>
public class QuizTests : IClassFixture<QuizTests.AtNoon>
{
    public class AtNoon : World
    {
        public AtNoon() : base(HeroState, "12:05") { }
    }

    readonly AtNoon world;

    public QuizTests(AtNoon world)
    {
        this.world = world;
    }

    [Fact]
    public void TheQuizButtonOpensTheQuiz_ARightAnswerEarnsGold_AWrongOneNone()
    {
        const string QA = "_UIRoot/Center/UIQA";
        // Right after entering: the HUD's quiz button, shown by the client's activity check on entering the map against the game time.
        string hud = world.Run("dump _UIRoot/TopRight/UITopRight/UITRB/Btn_Function/Btn_QA\n");
        string output = world.Run("call _UIRoot/TopRight/UITopRight/UITRB/Btn_Function/Btn_QA UIQABtn _OnClick\nwait 2\ndump " + QA + "/o1/labQ\n"
            + "call " + QA + " UIQA _OnAnswer 2\nwait 3\ncall " + QA + " UIQA _OnAnswer 1\nwait 3\ndump " + QA + "\ncall " + QA + " UIQA _OnClose\n");

        Assert.Matches("Btn_QA\\s+lab  \\[label \"00:[12]\\d:\\d\\d\"\\]", hud);
        Assert.Contains("labQ  [label \"How many days does the month sign-in reward at most?\"]", output);
        Assert.Contains("quiz answer 2 to 1: right, 1/1, 100 gold", world.Game.ServerLog);
        Assert.Contains("quiz answer 1 to 2: wrong, 1/2, 100 gold", world.Game.ServerLog);
        Assert.Contains("labGold  [label \"Gold 100\"]", output);
        Assert.Contains("labQnum  [label \"Question 3\"]", output);
        Assert.Contains("SprIcon  [sprite Goods_35039]", output);
        Assert.Contains("SprIcon  [sprite Goods_35040]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The magic portal at its time: the server's clock at Wednesday 16 December 2026, 19:00:30 UTC, in
/// the portal's Wednesday 19:00 run (activities.xml activity 21).</summary>
public class MagicPortalTests : IClassFixture<MagicPortalTests.OnWednesday>
{
    public class OnWednesday : World
    {
        public OnWednesday() : base(HeroState, "2026-12-16T19:00:30") { }
    }

    readonly OnWednesday world;

    public MagicPortalTests(OnWednesday world)
    {
        this.world = world;
    }

    [Fact]
    public void ThePortalsWindowOpensWhileItRuns()
    {
        // The server opens a running event's window on its 5-second ticks, once the map has loaded.
        string output = world.Run("wait 16\ndump _UIRoot/Center/UIMagicTip\ncall _UIRoot/Center/UIMagicTip UIMagicTip Hide\n");

        Assert.Contains("timed event 21 runs since", world.Game.ServerLog);
        Assert.Contains("LabName  [label \"Bronze portal\"]", output);
        Assert.Matches("LabTime  \\[label \"Ends in [12]\\dmin", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The guild league in its week: the server's clock at Tuesday 15 December 2026, 10:00 UTC, in its
/// sign-up days (leaguewar.xml). Arden, level 10, leads the Lions; Bryn leads the Wolves.</summary>
public class GuildLeagueTests : IClassFixture<GuildLeagueTests.OnTuesday>
{
    public class OnTuesday : World
    {
        public OnTuesday() : base(HeroWith("\"Level\":10").Replace("{\"NextAccountId\"", "{\"Guilds\":["
            + "{\"Id\":1,\"Name\":\"Lions\",\"Level\":1,\"LeaderId\":100001,\"Notice\":\"\",\"Members\":[{\"RoleId\":100001,\"Name\":\"Arden\",\"Level\":10,\"Occupation\":1,\"Job\":3}]},"
            + "{\"Id\":2,\"Name\":\"Wolves\",\"Level\":1,\"LeaderId\":100002,\"Notice\":\"\",\"Members\":[{\"RoleId\":100002,\"Name\":\"Bryn\",\"Level\":1,\"Occupation\":2,\"Job\":3}]}],"
            + "\"NextAccountId\""), "2026-12-15T10:00:00") { }
    }

    readonly OnTuesday world;

    public GuildLeagueTests(OnTuesday world)
    {
        this.world = world;
    }

    [Fact]
    public void TheLeagueListsTheOtherGuilds_AndItsInvitationOpensInItsWeek()
    {
        const string Manage = "_UIRoot/Center/UITrade/UITradeManage";
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Trade\nwait 2\ncall " + Manage + " UIMyTrade _OnClick Btn_TradeJM\n"
            + "wait 2\ndump " + Manage + "/UIKFjiemeng\ncall " + Manage + " UIMyTrade _OnClick Btn_Invite\nwait 1\ndump " + Manage + "/UIKFInvite\n"
            + "call _UIRoot/Center/UITrade UITrade Hide\n");

        Assert.Contains("LabName  [label \"[ffffff]Wolves(Bronze league)[-]\"]", output);
        Assert.Contains("LabSever  [label \"[ffffff]Local[-]\"]", output);
        Assert.Contains("bg  [sprite button_24]", output);
        Assert.Contains("UIKFInvite", output.Substring(output.IndexOf("_OnClick Btn_Invite")));
        Assert.DoesNotContain("The league's sign-up is over.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
