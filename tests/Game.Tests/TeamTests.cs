/*
 * Drives two logged-in players who are friends on both sides through team scripts, and checks both
 * the dumped panels and the server log. Each test sends script lines to one player's Run ("call"
 * path, component, method and argument; "wait" in seconds; "dump" of a path) and gets back that
 * player's output. The "wait" steps let a server answer reach the other player before the next
 * step. Tests hand over between players in a fixed order: one acts, the other waits and answers.
 */
using Xunit;

/// <summary>A team between two friends: made, an invitation accepted, both in the panel, one leaves; joined through the
/// recommended list; and the friend menu's power comparison.</summary>
public class TeamTests : IClassFixture<TeamTests.Friends>
{
    /// <summary>Arden and Bryn, friends, both in the map.</summary>
    public class Friends : World
    {
        /// <summary>
        /// The second player, scripted apart from the hero; its Run output holds only that player's
        /// dumps.
        /// </summary>
        public readonly GameSession.PlayerRun Other;

        /// <summary>
        /// The first role gets a Friends list naming 100002. The Replace puts a Friends list naming
        /// 100001 before the closing brackets that follow the last "MaxMp":100, so the friendship
        /// exists from both sides.
        /// </summary>
        public Friends() : base(HeroWith("\"Friends\":[100002]").Replace("\"MaxMp\":100}]}]}", "\"MaxMp\":100,\"Friends\":[100001]}]}]}"))
        {
            Other = Second();
        }
    }

    /// <summary>
    /// One fixture serves all three tests in turn, so a team made in one test is still there in the
    /// next unless a test leaves it.
    /// </summary>
    readonly Friends world;

    public TeamTests(Friends world)
    {
        this.world = world;
    }

    [Fact]
    public void AnInvitedFriendJoinsTheTeam_AndLeaves()
    {
        const string Panel = "_UIRoot/Left/UILeft/Panel_Team";
        // The hero opens the team panel, taps the empty slot, creates a team, opens the friend
        // invite list and invites the friend in its first row.
        world.Run("call _UIRoot/Left/UILeft UILeft_new ShowTeam\nwait 1\ncall _UIRoot/Left/UILeft UILeft_new OnClick Item_No\nwait 1\n"
            + "call _UIRoot/Center/UITeamAdmin UITeamAdmin _OnClick btn_CreateTeam\nwait 2\n"
            + "call _UIRoot/Center/UITeamAdmin UITeamAdmin _OnClick btnInvite\ncall _UIRoot/Center/UITeamAdmin UITeamAdmin _OnClick btnInvFriend\nwait 1\n"
            + "call _UIRoot/Center/UITeamAdmin/OtherInformation/PanelInvite/Grid/Item_TeamInfo(Clone) Team_InviteTeammate SendYaoQing\nwait 2\n");
        // The first wait gives the invitation time to reach the other player before the team
        // button shows the tip it is accepted from. The panel is dumped only after ShowTeam
        // refreshes it.
        string joined = world.Other.Run("wait 2\ncall _UIRoot/Bottom/UIBottom UIBottom_new _OnClick BtnTeam\nwait 1\n"
            + "call _UIRoot/Center/UITeamTip UITeamApplyTip SayYesJoin\nwait 2\ncall _UIRoot/Left/UILeft UILeft_new ShowTeam\nwait 1\ndump " + Panel + "\n");
        // The invited player leaves, so the hero's panel, dumped next, should lose that row.
        world.Other.Run("call _UIRoot/Left/UILeft UILeft_new OnClick Btn_LikiDuiwu\nwait 2\n");
        string left = world.Run("wait 2\ndump " + Panel + "\n");

        Assert.Contains("Item_Team100001", joined);
        Assert.Contains("Item_Team100002", joined);
        Assert.DoesNotContain("Item_Team100002", left);
        // The server records the departure, so the leave is checked on both sides.
        Assert.Contains("leaves", world.Game.ServerLog);
        // The dumps are checked for any exception raised by the scripted calls.
        Assert.DoesNotContain("EXCEPTION", joined + left);
    }

    [Fact]
    public void ARoleJoinsThroughTheRecommendedList_AndItsLeaderAccepts()
    {
        const string Panel = "_UIRoot/Left/UILeft/Panel_Team", Admin = "_UIRoot/Center/UITeamAdmin";
        const string Open = "call _UIRoot/Left/UILeft UILeft_new ShowTeam\nwait 1\ncall _UIRoot/Left/UILeft UILeft_new OnClick Item_No\nwait 1\n";
        // The hero first leaves any team left over from an earlier test; an applicant who is
        // already in a team could not show up in the other player's apply list.
        world.Run("call _UIRoot/Left/UILeft UILeft_new OnClick Btn_LikiDuiwu\nwait 2\n");
        world.Other.Run(Open + "call " + Admin + " UITeamAdmin _OnClick btn_CreateTeam\nwait 2\n");
        // Only the first row of the recommended list gets an application. The dump just before it
        // records which team that row belongs to.
        string list = world.Run(Open + "call " + Admin + " UITeamAdmin _OnClick btn_ConveniTeam\nwait 2\ndump " + Admin + "/ApplyForTeam/PanelInfo\n"
            + "call " + Admin + "/ApplyForTeam/PanelInfo/Grid/Item_TeamInfo(Clone) Item_AppTInfo SendShengQing\nwait 2\n");
        // The other player, as leader, opens the apply list and accepts its first row, which is
        // the hero's application.
        string leader = world.Other.Run("wait 2\ncall " + Admin + " UITeamAdmin _OnClick btnAskList\nwait 1\n"
            + "call " + Admin + "/OtherInformation/UIApply/PanelApply/Grid/Item_TeamInfo(Clone) Item_ApplyPlayer _OnClick btn_yes\nwait 2\ndump " + Panel + "\n");
        // The hero leaves right after the dump, and the next line makes the leader leave too, so
        // the fixture ends with no team.
        string joined = world.Run("wait 2\ndump " + Panel + "\ncall _UIRoot/Left/UILeft UILeft_new OnClick Btn_LikiDuiwu\nwait 2\n");
        world.Other.Run("call _UIRoot/Left/UILeft UILeft_new OnClick Btn_LikiDuiwu\nwait 2\n");

        // Two spaces before each bracket follow the dump's own layout. The match ties the
        // recommended row to the friend's name.
        Assert.Matches(@"Item_TeamInfo\(Clone\)\s+Label_Name  \[label ""Bryn""\]", list);
        Assert.Contains("Item_Team100001", leader);
        Assert.Contains("Item_Team100001", joined);
        Assert.Contains("Item_Team100002", joined);
        Assert.DoesNotContain("EXCEPTION", list + leader + joined);
    }

    [Fact]
    public void TheFriendMenusCompareOpensTheComparisonWithTheFriendsPower()
    {
        const string Social = "_UIRoot/Center/UISocialMail";
        // The friend rows are drawn when a tab is shown; the first showing can come before the list's rows are set up, so tap the friends tab again.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 1\ncall " + Social + "/PSocial UISocialNew _OnClick T_CR\nwait 1\n"
            + "call " + Social + "/PSocial UISocialNew _OnClick T_HY\nwait 1\n"
            + "call " + Social + "/PSocial UISocialNew _OnCheckRoleInfo " + Social + "/PSocial/RoleList/Wrap/ItemRole0\n"
            + "call " + Social + "/PSocial UISocialNew _OnClick p_compareFinghting\nwait 2\ndump _UIRoot/Center/UICompareFP\n"
            + "call _UIRoot/Center/UICompareFP UICompareZL Hide\n");

        // Neither role has gained any power, so 0 is the expected value on both the server and the
        // panel.
        Assert.Contains("compare with 100002 (Bryn): power 0", world.Game.ServerLog);
        Assert.Matches(@"lab_friendName  \[label ""Bryn""\]\s+lab_allZL  \[label ""Total power: 0""\]", output);
        // The label keeps its colour markup around the current count, so the whole text is matched
        // as it stands.
        Assert.Contains("lab_ZLState  [label \"Strengthen gear to +5([ff0000]0[-]/5)\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
