using Xunit;

/// <summary>Chat, friends, mail and invitation codes between two players in the world (jobs 42-45).</summary>
public class SocialTests : IClassFixture<SocialTests.Two>
{
    /// <summary>Arden (a one-slot bag, two mails carrying potions, and Cara, on a third account, long offline, as a friend) and Bryn, both in the map.</summary>
    public class Two : World
    {
        public readonly GameSession.PlayerRun Other;

        public Two() : base(HeroWith("\"BagSize\":1,\"Friends\":[100003],\"Mails\":[{\"Id\":1,\"From\":\"System\",\"Title\":\"Welcome\",\"Text\":\"Take these.\","
            + "\"SendTime\":\"2026-12-13 09:00\",\"Item\":{\"Id\":900001,\"Name\":\"hp_potion\",\"Amount\":5}},{\"Id\":2,\"From\":\"System\",\"Title\":\"More\","
            + "\"Text\":\"And these.\",\"SendTime\":\"2026-12-13 10:00\",\"Item\":{\"Id\":900002,\"Name\":\"hp_potion\",\"Amount\":3}}]}]},"
            + "{\"Id\":1003,\"Name\":\"cara1\",\"Password\":\"pw3\",\"Roles\":[{\"CharId\":100003,\"Name\":\"Cara\",\"Occupation\":1,\"Level\":1,\"ZoneId\":1,\"MapId\":1,\"LeftAt\":1700000000,\"Friends\":[100001]"))
        {
            Other = Second();
        }
    }

    const string Social = "_UIRoot/Center/UISocialMail";
    readonly Two world;

    public SocialTests(Two world)
    {
        this.world = world;
    }

    [Fact]
    public void AWorldLineReachesTheOtherPlayer_AndAnEmptyLineIsRefused()
    {
        string mine = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick btnChat\nwait 1\ncall _UIRoot/Center/UIChat UIChat _OnClick Send\n"
            + "dump _UIRoot/Center/UINormalTip\ntype _UIRoot/Center/UIChat/bg1/Input Hello from Arden\ncall _UIRoot/Center/UIChat UIChat _OnClick Send\nwait 2\n"
            + "call _UIRoot/Center/UIChat UIChat Hide\n");
        string theirs = world.Other.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick btnChat\nwait 2\ndump _UIRoot/Center/UIChat/ChatList\n"
            + "call _UIRoot/Center/UIChat UIChat Hide\n");

        Assert.Contains("Enter something to say first.", mine);
        Assert.Contains("[u]Arden[/u]: [ff9900]Hello from Arden", theirs);
        Assert.DoesNotContain("EXCEPTION", mine + theirs);
    }

    [Fact]
    public void AFriendRequestAcceptedListsEachOnTheOthersList_AndAnOfflineFriendShowsWhenLastOn()
    {
        world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 1\ncall " + Social + " UISocialMail _OnClick T_AddF\nwait 2\n"
            + "call " + Social + "/PAddF UISocialAdd _OnClick btnDoAll\nwait 2\ncall " + Social + " UISocialMail _OnClick btnClose\n");
        string theirs = world.Other.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick BtnChat\nwait 1\n"
            + "call _UIRoot/Center/UISocialAsk UISocialAsk _OnClick btnYesAll\nwait 2\n"
            + "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 2\ndump " + Social + "/PSocial/RoleList\n"
            + "call " + Social + " UISocialMail _OnClick btnClose\n");
        string mine = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 2\ndump " + Social + "/PSocial/RoleList\n"
            + "call " + Social + " UISocialMail _OnClick btnClose\n");

        Assert.Contains("labName  [label \"Arden\"]", theirs);
        Assert.Matches(@"labName  \[label ""Cara""\][^I]*labTime  \[label ""3 days ago""\]", mine);
        Assert.Contains("'Bryn' and 'Arden' are friends", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", theirs);
    }

    [Fact]
    public void ReadingAMailMarksItRead_AndItsAttachmentGoesToTheBag_NotIntoAFullOne()
    {
        string output = world.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_Mail\nwait 2\n"
            + "call " + Social + "/PMail UIMailPanel _OnMailInfo " + Social + "/PMail/MailList/ItemMail0\nwait 2\n"
            + "call " + Social + "/PMail UIMailPanel _OnClick btnGet\nwait 2\n"
            + "call " + Social + "/PMail UIMailPanel _OnMailInfo " + Social + "/PMail/MailList/ItemMail1\nwait 2\n"
            + "call " + Social + "/PMail UIMailPanel _OnClick btnGet\nwait 2\ndump " + Social + "/PMail/MailList/ItemMail1\ncall " + Social + " UISocialMail _OnClick btnClose\n"
            + "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 2\ndump _UIRoot/Center/UIRolePackage\n"
            + "call _UIRoot/Center/UIRolePackage UIRolePackage Hide\n");

        Assert.Contains("mail 1 'Welcome' read", world.Game.ServerLog);
        Assert.Contains("Item_Goods900001", output);
        Assert.Contains("mail 2: attachment kept, the bag of 'Arden' is full", world.Game.ServerLog);
        Assert.Matches(@"sprFujian\r?\n", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheInvitationWindowShowsTheOwnCodeAndTakesAnothers()
    {
        const string Invite = Social + "/UINewInviteF";
        string theirs = world.Other.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 1\n"
            + "call " + Social + " UISocialMail _OnClick T_NInviteFrd\nwait 2\ndump " + Invite + "\ncall " + Invite + " UINewInviteF _SendMsg\n"
            + "dump _UIRoot/Center/UINormalTip\ntype " + Invite + "/objInput/Input 100001\ncall " + Invite + " UINewInviteF _SendMsg\nwait 2\n"
            + "dump " + Invite + "\ncall " + Social + " UISocialMail _OnClick btnClose\n");

        Assert.Contains("Lab_mI  [label \"100002\"]", theirs);
        Assert.Contains("Enter an invitation code first.", theirs);
        Assert.Contains("Lab_N  [label \"Arden\"]", theirs);
        Assert.DoesNotContain("EXCEPTION", theirs);
    }
}
