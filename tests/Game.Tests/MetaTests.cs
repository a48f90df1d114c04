/*
 * Tests meta features against one shared world. xUnit builds the Powered fixture once and hands it
 * to every test of MetaTests, so each script closes the windows it opens and leaves the world as
 * the next test expects. Run plays a script in that world and returns the dumped output, and
 * Game.ServerLog records what the server did. RatingPromptTests instead owns a GameSession,
 * because it rewrites the game's AppConfig data before any player starts, and then runs two
 * players in turn.
 */
using Xunit;

/// <summary>Settings and the safety lock, achievements, rankings and the notice board.</summary>
public class MetaTests : IClassFixture<MetaTests.Powered>
{
    /// <summary>Arden with some power and gold, which achievements and rankings count.</summary>
    public class Powered : World
    {
        /// <summary>
        /// HeroWith adds these fields to the hero role's JSON; the achievement and rank tests rely
        /// on this power and gold.
        /// </summary>
        public Powered() : base(HeroWith("\"Power\":150,\"Gold\":5000")) { }
    }

    const string Setting = "_UIRoot/Center/UISystemSetting";
    const string Lock = Setting + "/UISafeLock";
    /// <summary>
    /// Waits for a short tip to appear, then dumps it so its text lands in the output.
    /// </summary>
    const string Tip = "wait 0.3\ndump _UIRoot/Center/UINormalTip\n";
    readonly Powered world;

    public MetaTests(Powered world)
    {
        this.world = world;
    }

    [Fact]
    public void TheOfflinePageIsStored_AndTheSafetyLockTakesOnlyItsOwnPassword()
    {
        // A Toggle_B click on the offline page is stored as relive 1. Password abc123 is refused
        // as not all digits, and 246810 with an answer but no question is refused too; choosing
        // Btn_Q2 and entering both sets the lock. After locking, 999999 fails to unlock and its
        // message tip is closed with ButtonA, then 246810 unlocks. Settings is closed at the end.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_System\nwait 0.3\n"
            + "call " + Setting + " UISysSetting _OnClick Btn_OffLine\nwait 0.3\nclick " + Setting + "/UIOffLine/Panels/ObjTipAutoRelive/Toggle_B\n"
            + "call " + Setting + " UISysSetting _OnClick Btn_SafeLock\nwait 0.3\ncall " + Lock + " UISafeLock _Onclick Btn_Set\nwait 0.3\n"
            + "type " + Lock + "/UILockSet/Inupt_password abc123\ncall " + Lock + "/UILockSet UILockSet _OnClick Btn_OK\n" + Tip
            + "call " + Lock + "/UILockSet UILockSet _OnClick Btn_Q2\ncall " + Setting + " UISysSetting _OnClick Btn_System\nwait 0.3\n"
            + "call " + Setting + " UISysSetting _OnClick Btn_SafeLock\nwait 0.3\ncall " + Lock + " UISafeLock _Onclick Btn_Set\nwait 0.3\n"
            + "type " + Lock + "/UILockSet/Inupt_password 246810\ntype " + Lock + "/UILockSet/Inupt_securityA Paris\n"
            + "call " + Lock + "/UILockSet UILockSet _OnClick Btn_OK\n" + Tip
            + "type " + Lock + "/UILockSet/Inupt_password 246810\ncall " + Lock + "/UILockSet UILockSet _OnClick Btn_Q2\n"
            + "type " + Lock + "/UILockSet/Inupt_securityA Paris\ncall " + Lock + "/UILockSet UILockSet _OnClick Btn_OK\nwait 0.3\n"
            + "call " + Lock + " UISafeLock _Onclick Btn_Lock\nwait 0.3\ncall " + Lock + " UISafeLock _Onclick Btn_UnLock\nwait 0.3\n"
            + "type _UIRoot/Center/UIUnLock/Inupt_password 999999\ncall _UIRoot/Center/UIUnLock UIUnlcok _SendMsg\nwait 1\n"
            + "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\n"
            + "type _UIRoot/Center/UIUnLock/Inupt_password 246810\ncall _UIRoot/Center/UIUnLock UIUnlcok _SendMsg\n" + Tip
            + "call " + Setting + " UISysSetting _OnClick Btn_Close\nwait 0.3\n");

        Assert.Contains("relive 1", world.Game.ServerLog);
        Assert.Contains("The password can only contain digits.", output);
        Assert.Contains("Please choose a question and enter its answer.", output);
        Assert.Contains("safety unlock: wrong password", world.Game.ServerLog);
        Assert.Contains("safety unlock: unlocked", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AReachedAchievementIsClaimed_AndNothingLeftGetsTheTip()
    {
        const string Achieve = "_UIRoot/Center/UIAchievement";
        const string Bag = "_UIRoot/Center/UIRolePackage";
        // Claims achievement item 1, then presses Btn_FlashReceive twice 2.5 seconds apart; the
        // second press finds nothing and shows the tip. The bag's first slot is then dumped to
        // count the medals.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Achieve\nwait 0.3\n"
            + "call " + Achieve + "/Panel_Achieve/Item_Achievement1 Item_Achieve GetReward\nwait 2.5\n"
            + "call " + Achieve + " UIAchievement _OnClick Btn_FlashReceive\nwait 2.5\ncall " + Achieve + " UIAchievement _OnClick Btn_FlashReceive\n" + Tip
            + "call " + Achieve + " UIAchievement Hide\ncall _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 1\n"
            + "dump " + Bag + "/UIPackage/ItemsInPackage/Item_Goods1\ncall " + Bag + " UIRolePackage Hide\n");

        Assert.Contains("achievement 1/1 claimed", world.Game.ServerLog);
        Assert.Contains("There is no achievement reward to claim.", output);
        // The three stages' medals (5, 10 and 10 of goods 34305) in the bag.
        Assert.Contains("SprIcon  [sprite Goods_34305]", output);
        Assert.Contains("Lab_BR  [label \"25\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheRankWindowListsTheRolesByLevelAndPower()
    {
        // Opens the rank window through the arena, switches to the LBtn_2 list and then to the
        // title page; the hero appears by name and in first place.
        string output = world.Run("call _UIRoot UIManager Open UIArena\nwait 0.5\ncall _UIRoot/Center/UIArena UIArena _OnClick Btn_Rank\nwait 0.5\n"
            + "call _UIRoot/Center/UIRank UIRank _OnClick LBtn_2\nwait 0.5\ndump _UIRoot/Center/UIRank\n"
            + "call _UIRoot/Center/UIRank UIRank _OnClick Btn_Title\nwait 0.5\ndump _UIRoot/Center/UIRank/UITitle\ncall _UIRoot/Center/UIRank UIRank Hide\n");

        Assert.Contains("Lab_Name  [label \"Arden\"]", output);
        Assert.Contains("Lab_MyRank  [label \"My rank: 1\"]", output);
        // The rank titles: the first of the level list holds its title (MiscConfig RankTitle).
        Assert.Matches(@"Lab_Name  \[label ""Highest level""\]\s+Lab_Player  \[label ""\w+""\]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheNoticeBoardShowsTheServersNotice()
    {
        // Opens the notice from the settings page; the server logs the AppConfig_Notice.xml
        // request, the window shows its title and text, and btn_Sure closes it.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_System\nwait 0.3\n"
            + "call " + Setting + " UISysSetting _OnClick Btn_Notice\nwait 0.5\ndump _UIRoot/Center/UINotic\n"
            + "call _UIRoot/Center/UINotic UINotic _OnClick btn_Sure\nwait 0.3\n");

        Assert.Contains("AppConfig_Notice.xml", world.Game.ServerLog);
        Assert.Contains("Lab_des  [label \"Server maintenance\"]", output);
        Assert.Contains("Lab_NoticDes  [label \"The servers will be down", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The rating prompt: a level-100 role enters with AppConfig's switch 44 on, in a game of its own as the switch
/// is set in its data before the player starts (the shipped AppConfig leaves it off); it rates, and logs in again without the prompt.</summary>
public class RatingPromptTests
{
    [Fact]
    public void ALevelHundredRoleEntersWithItsLevel_AndTheRatingPromptStaysOpenInTheMap_UntilItRates()
    {
        // Level 100 and its experience come from role JSON given to this session alone, so switch
        // 44 can be turned on without touching any shared world.
        using (GameSession game = new GameSession(World.HeroWith("\"Level\":100,\"Exp\":4400000")))
        {
            foreach (string file in new[] { "AppConfig.unity3d", "web/AppConfig.xml" })
            {
                string path = System.IO.Path.Combine(game.Data, file);
                // Inserts switch 44, on, as the first entry under <Switch> in both the packed and
                // the web copy, after TrimEnd has dropped any trailing spaces.
                string text = System.IO.File.ReadAllText(path).TrimEnd(' ').Replace("<Switch>", "<Switch>\n    <switchInfo ID=\"44\" On=\"1\" />");
                // Writes the text back, adding one space when its UTF-8 length is a multiple of 8,
                // so the written length never is: 800 bytes are written as 801, and 801 stay 801.
                System.IO.File.WriteAllText(path, System.Text.Encoding.UTF8.GetByteCount(text) % 8 == 0 ? text + " " : text);
            }
            using (GameSession.PlayerRun player = game.StartPlayer(World.Speed))
            {
                string output = World.Enter(player, "hero2", "pw1234") + player.Run("wait 2\ndump _UIRoot/TopLeft/UITopLeft/Fuction/LabelLV\ndump _UIRoot/Center/UIFiveStar\n");

                Assert.Contains("LabelLV  [label \"100\"]", output);
                // Removing carriage returns makes the match independent of the dump's line
                // endings; a UIBg child under UIFiveStar means the prompt is open.
                Assert.Contains("UIFiveStar\n  UIBg", output.Replace("\r", ""));
                // Calling TiaoZhuan answers the prompt; the server later logs this as the kept
                // evaluation.
                output += player.Run("call _UIRoot/Center/UIFiveStar UIFiveStar TiaoZhuan\nwait 1\n");
                Assert.DoesNotContain("EXCEPTION", output);
            }
            // Logged in again (on another device, as the first remembers the account): the script value keeps the prompt away.
            using (GameSession.PlayerRun player = game.StartPlayer(World.Speed, "persistent2"))
            {
                string output = World.Enter(player, "hero2", "pw1234") + player.Run("wait 2\ndump _UIRoot/Center/UIFiveStar\n");

                Assert.Contains("no active object at _UIRoot/Center/UIFiveStar", output);
                Assert.DoesNotContain("EXCEPTION", output);
            }
            // Both entries together leave only the kept evaluation type 1 in the server log and
            // never a "not answered" line.
            Assert.Contains("evaluation type 1 kept: AppstoreEvaluateReward 1", game.ServerLog);
            Assert.DoesNotContain("not answered", game.ServerLog);
        }
    }
}
