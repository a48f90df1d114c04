/*
 * Tests the game's social features by driving clients of one shared world with script strings of
 * call, type, wait and dump commands, then checking the returned UI dumps and the server log. Each
 * class's fixture is built once and shared by all of its tests, so friendships, blocks, read or
 * deleted mail and gem counts carry from test to test. A test usually runs one client and then the
 * other, so that whatever the first sent has reached the server before the second looks. The
 * speaker gets its own fixture and so its own world.
 */
using Xunit;

/// <summary>Chat, friends, the block list, mail, invitation codes and red packets between two players in the world, and inspecting the other.</summary>
public class SocialTests : IClassFixture<SocialTests.Two>
{
    /// <summary>Arden (power 120, a one-slot bag, two mails carrying potions and one wolf fangs, and Cara, on a third account, long offline, as a friend) and Bryn (VIP time, 500 gems, a mail without attachment), both in the map and in the guild Lions.</summary>
    public class Two : World
    {
        /// <summary>
        /// The second player's run. Two tests assign a new login to it, and any test that runs
        /// after them uses that session.
        /// </summary>
        public GameSession.PlayerRun Other;

        /// <summary>
        /// Mail 1 carries 5 potions, mail 2 carries 3 more, and mail 3 carries 2 wolf fangs, while
        /// BagSize 1 leaves room for a single stack. If either Replace finds no exact match in the
        /// JSON that HeroWith returns, the text is left unchanged and the fixture lacks Bryn's
        /// gems, VIP status, mail or the guild, with no error.
        /// </summary>
        public Two() : base(HeroWith("\"Power\":120,\"BagSize\":1,\"Friends\":[100003],\"Mails\":[{\"Id\":1,\"From\":\"System\",\"Title\":\"Welcome\",\"Text\":\"Take these.\","
            + "\"SendTime\":\"2026-12-13 09:00\",\"Item\":{\"Id\":900001,\"Name\":\"hp_potion\",\"Amount\":5}},{\"Id\":2,\"From\":\"System\",\"Title\":\"More\","
            + "\"Text\":\"And these.\",\"SendTime\":\"2026-12-13 10:00\",\"Item\":{\"Id\":900002,\"Name\":\"hp_potion\",\"Amount\":3}},{\"Id\":3,\"From\":\"System\","
            + "\"Title\":\"Fangs\",\"Text\":\"Two fangs.\",\"SendTime\":\"2026-12-13 11:00\",\"Item\":{\"Id\":900003,\"Name\":\"wolf_fang\",\"Amount\":2}}]}]},"
            + "{\"Id\":1003,\"Name\":\"cara1\",\"Password\":\"pw3\",\"Roles\":[{\"CharId\":100003,\"Name\":\"Cara\",\"Occupation\":1,\"Level\":1,\"ZoneId\":1,\"MapId\":1,\"LeftAt\":1700000000,\"Friends\":[100001]")
            .Replace("\"MaxMp\":100}]}]}", "\"MaxMp\":100,\"Gem\":500,\"Vip\":3,\"VipTime\":4000000000,\"Mails\":[{\"Id\":1,\"From\":\"System\","
            + "\"Title\":\"Old news\",\"Text\":\"Nothing attached.\",\"SendTime\":\"2026-12-13 08:00\"}]}]}]}")
            .Replace("{\"NextAccountId\"", "{\"Guilds\":[{\"Id\":1,\"Name\":\"Lions\",\"LeaderId\":100001,"
            + "\"Members\":[{\"RoleId\":100001,\"Name\":\"Arden\",\"Job\":3},{\"RoleId\":100002,\"Name\":\"Bryn\",\"Job\":1}]}],\"NextAccountId\""))
        {
            // The second account logs in once, when the fixture is built.
            Other = Second();
        }
    }

    /// <summary>
    /// The social and mail window; the PSocial, PAddF, PMail and UINewInviteF panels sit under it.
    /// </summary>
    const string Social = "_UIRoot/Center/UISocialMail";
    /// <summary>
    /// A command prefix with a trailing space: appending a button name and a newline gives a
    /// complete click on the top bar.
    /// </summary>
    const string Top = "call _UIRoot/Top/UITop UITop _OnClick ";
    /// <summary>
    /// The same fixture instance for every test in this class.
    /// </summary>
    readonly Two world;

    public SocialTests(Two world)
    {
        this.world = world;
    }

    [Fact]
    public void AWorldLineReachesTheOtherPlayer_AndAnEmptyLineIsRefused()
    {
        // Send is clicked once with an empty input and the tip is dumped before any text is typed.
        // That yields the refusal, and then the real line is sent.
        string mine = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick btnChat\nwait 1\ncall _UIRoot/Center/UIChat UIChat _OnClick Send\n"
            + "dump _UIRoot/Center/UINormalTip\ntype _UIRoot/Center/UIChat/bg1/Input Hello from Arden\ncall _UIRoot/Center/UIChat UIChat _OnClick Send\nwait 2\n"
            + "call _UIRoot/Center/UIChat UIChat Hide\n");
        // This runs after Arden's script has finished, so the line has already been relayed when
        // the list is dumped.
        string theirs = world.Other.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick btnChat\nwait 2\ndump _UIRoot/Center/UIChat/ChatList\n"
            + "call _UIRoot/Center/UIChat UIChat Hide\n");

        Assert.Contains("Enter something to say first.", mine);
        // The expected text puts the sender's name underlined and the world line in its colour.
        Assert.Contains("[u]Arden[/u]: [ff9900]Hello from Arden", theirs);
        Assert.DoesNotContain("EXCEPTION", mine + theirs);
    }

    [Fact]
    public void AFriendRequestAcceptedListsEachOnTheOthersList_AndAnOfflineFriendShowsWhenLastOn()
    {
        // Sends friend requests from the add-friend panel with btnDoAll. Nothing is dumped here;
        // the result is read from Bryn's side and from the log.
        world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 1\ncall " + Social + " UISocialMail _OnClick T_AddF\nwait 2\n"
            + "call " + Social + "/PAddF UISocialAdd _OnClick btnDoAll\nwait 2\ncall " + Social + " UISocialMail _OnClick btnClose\n");
        // Bryn reaches the pending request through BtnChat and accepts all of them with btnYesAll.
        string theirs = world.Other.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick BtnChat\nwait 1\n"
            + "call _UIRoot/Center/UISocialAsk UISocialAsk _OnClick btnYesAll\nwait 2\n"
            + "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 2\ndump " + Social + "/PSocial/RoleList\n"
            + "call " + Social + " UISocialMail _OnClick btnClose\n");
        // Arden's list is dumped only after Bryn has accepted, so it shows both the new friend and
        // Cara.
        string mine = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 2\ndump " + Social + "/PSocial/RoleList\n"
            + "call " + Social + " UISocialMail _OnClick btnClose\n");

        Assert.Contains("labName  [label \"Arden\"]", theirs);
        // The pattern [^I]* lets the match cross anything except the letter I. This ties the label
        // to Cara's own entry rather than to a later one.
        Assert.Matches(@"labName  \[label ""Cara""\][^I]*labTime  \[label ""3 days ago""\]", mine);
        // The log names Bryn first because Bryn accepted the request.
        Assert.Contains("'Bryn' and 'Arden' are friends", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", theirs);
    }

    [Fact]
    public void ReadingAMailMarksItRead_AndItsAttachmentGoesToTheBag_OntoItsStack_NotIntoAFullOne()
    {
        // Trace: Unread 3/3 at first, and 2/3 after opening mail 1. Mail 1's 5 potions fill the
        // only bag slot, and mail 2's 3 potions join that stack to make 8. Mail 3's fangs need a
        // second slot, so they stay in the mail. The tip is dumped after the short wait that
        // follows the last btnGet, before the longer waits.
        string output = world.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_Mail\nwait 2\ndump " + Social + "/PMail/lab_count\n"
            + "call " + Social + "/PMail UIMailPanel _OnMailInfo " + Social + "/PMail/MailList/ItemMail0\nwait 2\ndump " + Social + "/PMail/lab_count\n"
            + "call " + Social + "/PMail UIMailPanel _OnClick btnGet\nwait 2\n"
            + "call " + Social + "/PMail UIMailPanel _OnMailInfo " + Social + "/PMail/MailList/ItemMail1\nwait 2\n"
            + "call " + Social + "/PMail UIMailPanel _OnClick btnGet\nwait 2\n"
            + "call " + Social + "/PMail UIMailPanel _OnMailInfo " + Social + "/PMail/MailList/ItemMail2\nwait 2\n"
            + "call " + Social + "/PMail UIMailPanel _OnClick btnGet\nwait 0.3\ndump _UIRoot/Center/UINormalTip\nwait 2\ndump " + Social + "/PMail/MailList/ItemMail2\ncall " + Social + " UISocialMail _OnClick btnClose\n"
            + "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 2\ndump _UIRoot/Center/UIRolePackage\n"
            + "call _UIRoot/Center/UIRolePackage UIRolePackage Hide\n");

        Assert.Contains("lab_count  [label \"Unread 3 / 3\"]", output);
        Assert.Contains("mail 1 'Welcome' read", world.Game.ServerLog);
        Assert.Contains("lab_count  [label \"Unread 2 / 3\"]", output);
        Assert.Contains("mail 2: 3 x hp_potion to the bag of 'Arden'", world.Game.ServerLog);
        // [^I]* keeps the count 8 within the same bag entry as that sprite.
        Assert.Matches(@"Goods_10001\][^I]*Lab_BR  \[label ""8""\]", output);
        Assert.Contains("mail 3: attachment kept, the bag of 'Arden' is full", world.Game.ServerLog);
        Assert.Contains("sysBase  [hud \"Your bag is full\"]", output);
        // The attachment marker still appears on mail 3's row; \r? accepts either line ending.
        Assert.Matches(@"sprFujian\r?\n", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheInvitationWindowShowsTheOwnCodeAndTakesAnothers()
    {
        // The invitation panel sits under the social window, so closing btnClose ends the test.
        const string Invite = Social + "/UINewInviteF";
        string theirs = world.Other.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 1\n"
            + "call " + Social + " UISocialMail _OnClick T_NInviteFrd\nwait 2\ndump " + Invite + "\ncall " + Invite + " UINewInviteF _SendMsg\n"
            + "dump _UIRoot/Center/UINormalTip\ntype " + Invite + "/objInput/Input 100001\ncall " + Invite + " UINewInviteF _SendMsg\nwait 2\n"
            + "dump " + Invite + "\ncall " + Social + " UISocialMail _OnClick btnClose\n");

        // Bryn's own code shown is Bryn's role id.
        Assert.Contains("Lab_mI  [label \"100002\"]", theirs);
        // The code is sent once with an empty input before the code is typed, to get this tip.
        Assert.Contains("Enter an invitation code first.", theirs);
        // Typing Arden's role id as the code brings up Arden's name.
        Assert.Contains("Lab_N  [label \"Arden\"]", theirs);
        Assert.DoesNotContain("EXCEPTION", theirs);
    }

    [Fact]
    public void ARedPacketFromAVipMemberIsGrabbedByAnother_AndOneWithoutVipGetsTheTip()
    {
        const string Packets = "_UIRoot/Center/UIHongBao";
        // Both players reach the red packet window through the guild window's member info. This
        // prefix opens it on either client.
        const string Open = "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Trade\nwait 2\ncall _UIRoot/Center/UITrade/UITradeManage UIMyTrade _OnClick Btn_TradeInfo\nwait 2\n"
            + "call _UIRoot/Center/UITrade/UITradeManage/objTradeInfo UITradeMembers _OnClick BtnHongBao\nwait 1\n";
        // Bryn, a VIP member with 500 gems, sends 50 gems in 2 shares. Each value is typed and
        // then its change handler is called, before send is clicked.
        world.Other.Run(Open + "call " + Packets + " UIHongBao _OnClick btnSend\nwait 1\ntype " + Packets + "/UISend/Item_Value/InputValue 50\n"
            + "call " + Packets + "/UISend UIHongBaoSend OnValueChange\ntype " + Packets + "/UISend/Item_Num/InputNum 2\ncall " + Packets + "/UISend UIHongBaoSend OnNumChange\n"
            + "call " + Packets + "/UISend UIHongBaoSend _OnClick " + Packets + "/UISend/btnSend\nwait 2\ncall " + Packets + " UIHongBao _OnClick btnClose\n");
        // Arden tries to send first and gets the VIP tip, then grabs the packet in the first grid
        // row.
        string mine = world.Run(Open + "call " + Packets + " UIHongBao _OnClick btnSend\nwait 0.3\ndump _UIRoot/Center/UINormalTip\n"
            + "call " + Packets + " UIHongBao _OnClickItem " + Packets + "/Panel/Grid/item0\nwait 2\ndump " + Packets + "\ncall " + Packets + " UIHongBao _OnClick btnClose\n");

        Assert.Contains("Only VIP members of a guild can send red packets.", mine);
        // 500 - 50 leaves 450.
        Assert.Contains("red packet 1 from 'Bryn': 50 gems in 2 shares, 'Good fortune to all!'; gems left 450", world.Game.ServerLog);
        // 50 gems / 2 shares gives 25 for each grab.
        Assert.Contains("labGet  [label \"25\"]", mine);
        Assert.Contains("labInfo  [label \"2 shares of 50 gems, 1 left\"]", mine);
        // One of the 2 shares is taken, so one is left, and Arden's gems reach 25.
        Assert.Contains("'Arden' grabs 25 gems of red packet 1 (1/2), gems now 25", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", mine);
    }

    [Fact]
    public void ATapOnTheOtherPlayerSelectsHim_AndItsLookButtonShowsHisLevelClassAndPower()
    {
        // TapOn selects the object named after Arden's role id. Normal and Btn_Look on the top bar
        // then ask the server for Arden's details.
        string theirs = world.Other.Run(World.TapOn(world.Other, "P_100001") + "wait 1\n" + Top + "Normal\n" + Top + "Btn_Look\nwait 3\n"
            + "dump _UIRoot/Top\ndump _UIRoot/Center/UIOtherInfo\ncall _UIRoot/Center/UIOtherInfo UIOtherInfo Hide\n");

        Assert.Contains("LabelName  [label \"Arden\"]", theirs);
        Assert.Contains("inspect 100001 (Arden)", world.Game.ServerLog);
        Assert.Contains("LabLvOcc  [label \"Lv.1  Warrior\"]", theirs);
        // The power set in the fixture.
        Assert.Contains("Label_FP  [label \"120\"]", theirs);
        Assert.DoesNotContain("EXCEPTION", theirs);
    }

    [Fact]
    public void TheBlockButtonOfTheTappedPlayerPutsHimOnTheBlockList_StillThereAfterLoggingInAgain()
    {
        // Opens the social window on the block-list tab and dumps that list. It is used both
        // before and after the second login.
        const string Blocked = "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 2\ncall " + Social + "/PSocial UISocialNew _OnClick T_HMD\n"
            + "wait 1\ndump " + Social + "/PSocial/RoleList\n";
        // Btn_Black asks for confirmation, and ButtonB confirms it.
        string theirs = world.Other.Run(World.TapOn(world.Other, "P_100001") + "wait 1\n" + Top + "Normal\n" + Top + "Btn_Black\nwait 0.5\n"
            + "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 2\n" + Blocked + "call " + Social + " UISocialMail _OnClick btnClose\n");
        // A fresh login of the second account. The dump that follows shows the block held across
        // it.
        world.Other = world.Second("persistent3");
        // Unblocked from the list again, as the other tests want Arden's lines to reach Bryn (UIChat.OnChat drops a blocked sender's).
        string again = world.Other.Run(Blocked + "call " + Social + "/PSocial UISocialNew _OnCheckRoleInfo " + Social + "/PSocial/RoleList/Wrap/ItemRole0\n"
            + "call " + Social + "/PSocial UISocialNew _OnClick p_del_hmd\nwait 2\ncall " + Social + " UISocialMail _OnClick btnClose\n");

        // The block is logged by name and the unblock by role id.
        Assert.Contains("'Bryn' blocks 'Arden'", world.Game.ServerLog);
        Assert.Contains("'Bryn' unblocks role 100001", world.Game.ServerLog);
        Assert.Contains("labName  [label \"Arden\"]", theirs);
        Assert.Contains("labName  [label \"Arden\"]", again);
        Assert.DoesNotContain("EXCEPTION", theirs + again);
    }

    [Fact]
    public void DeletingAnotherFriendKeepsTheChosenOne_SoALineStillGoesToHim()
    {
        const string Panel = Social + "/PSocial";
        // The same request flow as the friend test, repeated here so that Bryn is a friend in this
        // test.
        world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 1\ncall " + Social + " UISocialMail _OnClick T_AddF\nwait 2\n"
            + "call " + Social + "/PAddF UISocialAdd _OnClick btnDoAll\nwait 2\ncall " + Social + " UISocialMail _OnClick btnClose\n");
        // Bryn accepts and closes the ask window.
        world.Other.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick BtnChat\nwait 1\ncall _UIRoot/Center/UISocialAsk UISocialAsk _OnClick btnYesAll\nwait 2\n"
            + "call _UIRoot/Center/UISocialAsk UISocialAsk _OnClick btnClose\n");
        // The friends sorted, the one offline longest first: Cara in the second row, Bryn (online) in the first.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Social\nwait 1\ncall " + Panel + " UISocialNew _OnClick T_HY\nwait 1\n"
            + "call " + Panel + " UISocialNew _OnCheckRole " + Panel + "/RoleList/Wrap/ItemRole1\ncall " + Panel + " UISocialNew _OnCheckRoleInfo " + Panel + "/RoleList/Wrap/ItemRole0\n"
            + "call " + Panel + " UISocialNew _OnClick p_del_hy\nwait 0.5\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 2\n"
            + "type " + Panel + "/Input Are you there\ncall " + Panel + " UISocialNew _OnClick Send\nwait 0.2\ndump _UIRoot/Center/UINormalTip\nwait 1\n"
            + "call " + Social + " UISocialMail _OnClick btnClose\n");

        Assert.Contains("'Arden' and 'Bryn' are no longer friends", world.Game.ServerLog);
        Assert.Contains("private line to 'Cara', who is not online: not sent", world.Game.ServerLog);
        // The private line still had a chosen target, so the client did not refuse it locally. The
        // server then dropped it because Cara is offline.
        Assert.DoesNotContain("Choose someone to talk to first.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void ADeletedMailIsGone_AlsoAfterLoggingInAgain()
    {
        // Opening the mail list from the right-hand bar, with time for the list to load.
        const string Mail = "call _UIRoot/Right/UIRight UIRight _OnClick Btn_Mail\nwait 2\n";
        const string Close = "call " + Social + " UISocialMail _OnClick btnClose\n";
        // The first mail is opened before btnDel, so the delete acts on it. Bryn's only mail
        // leaves the count at 0 / 0.
        string theirs = world.Other.Run(Mail + "dump " + Social + "/PMail/MailList\ncall " + Social + "/PMail UIMailPanel _OnMailInfo " + Social + "/PMail/MailList/ItemMail0\n"
            + "wait 1\ncall " + Social + "/PMail UIMailPanel _OnClick btnDel\nwait 1\ndump " + Social + "/PMail/lab_count\n" + Close);
        // Logs in again, so the list dumped afterwards shows whether the deletion outlasted the
        // session.
        world.Other = world.Second("persistent4");
        string again = world.Other.Run(Mail + "dump " + Social + "/PMail\n" + Close);

        Assert.Contains("labTitle  [label \"Old news\"]", theirs);
        Assert.Contains("mail deleted: 1 'Old news'", world.Game.ServerLog);
        Assert.Contains("lab_count  [label \"Unread 0 / 0\"]", theirs);
        Assert.Contains("lab_count  [label \"Unread 0 / 0\"]", again);
        // The whole mail panel is dumped, so any trace of the title would show here.
        Assert.DoesNotContain("Old news", again);
        Assert.DoesNotContain("EXCEPTION", theirs + again);
    }
}

/// <summary>The chat speaker: in a game of its own, as it needs a role of the speaker's level with gems of its own.</summary>
public class SpeakerTests : IClassFixture<SpeakerTests.Loud>
{
    /// <summary>Arden at level 10 (OtherSetting ChatSpeaker's LevelLimit), with its first feature claimed (no guide over the prompt) and 15 gems: one speaker line at NoGoodConfig's 10.</summary>
    public class Loud : World
    {
        /// <summary>
        /// 15 gems pay for one speaker line at 10 and leave 5, too few for a second.
        /// </summary>
        public Loud() : base(HeroWith("\"Level\":10,\"NewFunctions\":[1],\"Gem\":15")) { }
    }

    const string Chat = "_UIRoot/Center/UIChat";
    /// <summary>
    /// Opens the chat window; this is used again after the paid line to dump its list.
    /// </summary>
    const string Open = "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick btnChat\nwait 1\n";
    readonly Loud world;

    public SpeakerTests(Loud world)
    {
        this.world = world;
    }

    [Fact]
    public void TheSpeakerIsPaidInGems_AndWithTooFewGemsTheNoGoodsTipShows()
    {
        // Arden has no speaker item, so the first click asks whether to pay gems, and ButtonB
        // accepts. The second click, with only 5 gems left, brings up the no-goods tip instead.
        string output = world.Run(Open + "type " + Chat + "/bg1/Input Hear ye all\ncall " + Chat + " UIChat _OnClick Btn_Speaker\nwait 1\n"
            + "dump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 2\n" + Open + "dump " + Chat + "/ChatList\n"
            + "type " + Chat + "/bg1/Input Once more\ncall " + Chat + " UIChat _OnClick Btn_Speaker\nwait 1\ndump _UIRoot/Center/UINoGoodTIp\n"
            + "call _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\ncall " + Chat + " UIChat Hide\n");

        Assert.Contains("Lab_Tip  [label \"You have no speaker. Pay 10 gems to send this message to the whole server?\"]", output);
        Assert.Contains("speaker line from 'Arden': 10 gems paid, 5 left", world.Game.ServerLog);
        // The speaker line appears in its own colour, which differs from a world line.
        Assert.Contains("[u]Arden[/u]: [cc66ff]Hear ye all", output);
        Assert.Contains("Lab_GTip  [label \"Not enough [55ff55]Speaker Horn[-].\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
