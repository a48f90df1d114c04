/*
 * Two xUnit test classes drive a player client with command scripts and check its printed dumps
 * and the game's server log. A script is lines of "call path component method args", "click path",
 * "wait seconds" and "dump path", joined with newlines. CharacterTests shares one Grown hero
 * across all its tests, and AwakeningTests shares one Awakened hero, because each is a class
 * fixture. Materials, money and window state spent or changed by one test carry over to the tests
 * that run after it in the same class.
 */
using Xunit;

/// <summary>
/// The character growth windows: the character sheet and knight rank, the awakening, titles,
/// fashion, the mount, the genie, wings, medals and accessories; each main action is stored by the server, and a cost
/// the role can't pay gets the client's tip.
/// </summary>
public class CharacterTests : IClassFixture<CharacterTests.Grown>
{
    /// <summary>Arden with free attribute points, power just short of the first knight rank, two titles, money and
    /// gems for a fashion piece and a mount level, essence for one genie form level, feed for one mount level, feathers
    /// for one pair of wings and one wing level-up, worn wings, the seal that activates the first medal, two genie feeds (60 genie
    /// experience each) and a necklace and an earring in the accessory bag.</summary>
    public class Grown : World
    {
        /// <summary>
        /// The Props keys are stat ids, and the Strength assertion shows that "1" is Strength (5
        /// before points are assigned). With Power at 28, the first TryToSendUp in the sheet test
        /// succeeds and the second is refused. Coupons 600 cover the fashion piece bought for 500,
        /// and Gem 100 covers the mount's 20-gem level-up.
        /// </summary>
        public Grown() : base(HeroWith("\"PropPoints\":10,\"Props\":{\"1\":5,\"2\":3,\"3\":4,\"4\":2,\"14\":100,\"15\":100},\"Power\":28,"
            + "\"Gold\":5000,\"Coupons\":600,\"Gem\":100,\"Titles\":[1,2],\"GenieEssence\":70,\"Items\":[{\"Id\":1,\"Pos\":0,\"Name\":\"mount_feed\",\"Amount\":2},"
            + "{\"Id\":2,\"Pos\":1,\"Name\":\"wing_feather\",\"Amount\":4},{\"Id\":3,\"Pos\":2,\"Name\":\"brave_seal\",\"Amount\":1},"
            + "{\"Id\":7,\"Pos\":3,\"Name\":\"genie_feed\",\"Amount\":2,\"Addons\":[{\"Type\":2514,\"Value\":60}]}],"
            + "\"Equips\":[{\"Id\":6,\"Pos\":11,\"Name\":\"feather_wings\"}],\"OrnamentBag\":[{\"Id\":4,\"Pos\":0,\"Name\":\"silver_necklace\"},{\"Id\":5,\"Pos\":1,\"Name\":\"jade_earring\"}]")) { }
    }

    /// <summary>
    /// The trailing space is needed because a button name is appended to make one call line.
    /// </summary>
    const string Bottom = "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick ";
    const string Main = "_UIRoot/Center/UIRoleMain";
    const string Sheet = "_UIRoot/Center/UIRoleProperty";
    /// <summary>
    /// The one-second wait lets the role window open before the next command addresses it.
    /// </summary>
    const string OpenMain = Bottom + "Btn_HeadShow\nwait 1\n";
    /// <summary>
    /// Appended at the end of role-window scripts so the window is hidden again in the shared
    /// fixture.
    /// </summary>
    const string CloseMain = "call " + Main + " UIRoleMainCtrl Hide\n";
    /// <summary>
    /// Waits briefly for the tip to appear before dumping it, so its label text reaches the output
    /// that Run searches.
    /// </summary>
    const string Tip = "wait 0.2\ndump _UIRoot/Center/UINormalTip\n";
    /// <summary>
    /// Dumps the missing-goods tip and then hides it, so each script that uses this twice prints
    /// the tip twice.
    /// </summary>
    const string NoGood = "wait 0.5\ndump _UIRoot/Center/UINoGoodTIp\ncall _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\n";
    /// <summary>
    /// This is the single Grown instance xUnit hands every test in this class.
    /// </summary>
    readonly Grown world;

    public CharacterTests(Grown world)
    {
        this.world = world;
    }

    /// <summary>
    /// Runs the script, then requires the server log line, the tip or marker text in the output,
    /// and no exception text.
    /// </summary>
    string Run(string commands, string logLine, string tip)
    {
        string output = world.Run(commands);
        // This searches the shared game's whole server log, not just the part this call added.
        Assert.Contains(logLine, world.Game.ServerLog);
        Assert.Contains(tip, output);
        Assert.DoesNotContain("EXCEPTION", output);
        return output;
    }

    [Fact]
    public void AssignedPointsShowOnTheSheet_AndTheKnightRankWantsMorePowerAfterTheFirst()
    {
        // This is the prefix for calls on the sheet's point-assignment panel (UIRolePropertyAdd).
        const string Add = "call " + Sheet + "/UIAddProperty UIRolePropertyAdd ";
        // The script assigns points through three AddPoint/CancelAuto rounds and sends them, dumps
        // the sheet, opens the knight panel and tries the rank twice. The server logs the
        // assignment as "1+2, 3+1, 7 left", so of the 10 free points, 2 went to stat 1 and 1 to
        // stat 3. The first rank-up is shown on UIOccSuccess, which is hidden before the second
        // attempt gets the low-power tip.
        string output = Run(OpenMain + "call " + Sheet + " UIRoleProperty OnClick Btn_AddProperty\nwait 0.5\n"
            + Add + "AddPoint 30\n" + Add + "CancelAuto\n" + Add + "AddPoint 30\n" + Add + "CancelAuto\n" + Add + "AddPoint 32\n" + Add + "CancelAuto\n"
            + Add + "SendAddMsg\nwait 1\ndump " + Sheet + "\ncall " + Sheet + " UIRoleProperty OnClick Btn_ShowKnight\nwait 0.5\n"
            + "dump " + Sheet + "/UIKnight/Panel\n"
            + "call " + Sheet + "/UIKnight UIKnight TryToSendUp\nwait 1\ndump _UIRoot/Center/UIOccSuccess/LabDes\n"
            + "call _UIRoot/Center/UIOccSuccess UIOccSuccess Hide\ncall " + Sheet + "/UIKnight UIKnight TryToSendUp\n" + Tip + CloseMain,
            "assign points: 1+2, 3+1, 7 left", "Your power is too low for the next knight rank.");
        // Strength reads 7: the fixture's 5 plus the 2 points assigned.
        Assert.Matches("LabelName  \\[label \"Strength\"\\]\\s+LabelPro  \\[label \"7\"\\]", output);
        // Power reads 34 after assignment, up from the fixture's 28, which is enough for the first
        // rank.
        Assert.Contains("Label_FightPower  [label \"34\"]", output);
        Assert.Contains("LabName  [label \"Squire\"]", output);
        Assert.Contains("LabDes  [label \"You are now a Squire.\"]", output);
        // The server stores the rank, not just the client's success window.
        Assert.Contains("knight rank 1", world.Game.ServerLog);
    }

    [Fact]
    public void AnOwnedTitleIsPutInUse()
    {
        // This is the prefix for clicks in the title window.
        const string Titles = "call _UIRoot/Center/UITitleSystem UITitleSystem _OnClick ";
        // Selects the second of the fixture's two titles, presses Use, dumps the tip and the list,
        // then closes both windows.
        string output = Run(OpenMain + "call " + Sheet + " UIRoleProperty OnClick Btn_LookTitle\nwait 1\n" + Titles + "Item_RTitle_2\n" + Titles + "Btn_Use\n"
            + "wait 1\ndump _UIRoot/Center/UINormalTip\ndump _UIRoot/Center/UITitleSystem/UITitleList\n" + Titles + "Btn_CloseUI\nwait 0.5\n" + CloseMain,
            "use title 2", "Title in use.");
        // The in-use icon must follow title 2's name label in the dumped list.
        Assert.Matches("Item_RTitle_2\\s+LabName  \\[label \"[^\"]*Monster Hunter[^\"]*\"\\]\\s+IsUseIcon", output);
    }

    [Fact]
    public void AFashionPieceBoughtWithCouponsIsWorn()
    {
        const string Fashion = "_UIRoot/Center/UIFashion";
        const string Piece = Fashion + "/Panel_Fasion/Grid/item0";
        // Opens the buy tab, buys item0, confirms with the message box's ButtonB, returns to the
        // owned tab and equips the piece. A worn piece shows btnUnEquip in its dump.
        Run(OpenMain + "call " + Main + " UIRoleMainCtrl _OnClick Btn_Fashion\nwait 1\ncall " + Fashion + " UIRoleFashion _OnClick btnBuy\nwait 0.5\n"
            + "call " + Piece + " Item_RoleFashion _OnClick btnBuy\nwait 0.5\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 1\n"
            + "call " + Fashion + " UIRoleFashion _OnClick btnBuyBack\nwait 0.5\ncall " + Piece + " Item_RoleFashion _OnClick btnEquip\nwait 1\n"
            + "dump " + Piece + "\n" + CloseMain, "fashion slot 1: 1", "btnUnEquip");
        // The piece costs 500 of the fixture's 600 coupons.
        Assert.Contains("fashion 1 bought for 500", world.Game.ServerLog);
    }

    [Fact]
    public void TheMountLevelsUpOnItsFeed_ThenPayingGemsForTheMissingFeed()
    {
        const string Ride = "_UIRoot/Center/UIRideSystem";
        // The first TryToUp spends the fixture's 2 feed. The second finds no feed and gets the
        // missing-goods tip. TryAutoUp, confirmed with ButtonB, then pays 20 gems in place of
        // feed.
        string output = Run(OpenMain + "call " + Main + " UIRoleMainCtrl _OnClick Btn_Ride\nwait 1\ncall " + Ride + " UIRideSystem TryToUp\nwait 1\n"
            + "call " + Ride + " UIRideSystem TryToUp\n" + NoGood
            + "call " + Ride + " UIRideSystem TryAutoUp\nwait 0.5\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 1\n"
            + "dump " + Ride + "\n" + CloseMain, "mount level-up for 0 feed and 20 gems: level 2, 2 points", "Not enough [55ff55]Mount Feed[-].");
        // The feed level-up reaches level 2 with 0 points; the gem level-up that follows adds 2
        // points.
        Assert.Contains("mount level-up for 2 feed and 0 gems: level 2, 0 points", world.Game.ServerLog);
        Assert.Contains("Label_LV  [label \"LV.2\"]", output);
        // "2/4" shows the 2 points the gem level-up left.
        Assert.Contains("LabUpExp  [label \"2/4\"]", output);
    }

    [Fact]
    public void TheRoleGetsOnItsMountInTheLookPutInUse_AndOffAgain()
    {
        const string Ride = "_UIRoot/Center/UIRideSystem";
        // Each ride toggle is followed by dumps of the ride button area and of the player object,
        // whose RidePos child shows mounted state.
        const string Dump = "wait 1\ndump " + Ride + "/RideUp\ndump DynamicObject/P_100001\n";
        // Opens the look panel, picks look 1 and puts it in use, closes the panel, then calls
        // TryODRide twice: the first call gets on and the second gets off.
        string output = Run(OpenMain + "call " + Main + " UIRoleMainCtrl _OnClick Btn_Ride\nwait 1\ncall " + Ride + " UIRideSystem ShowRideIllsuion\nwait 0.5\n"
            + "click " + Ride + "/UIRideFashion/Panel_Illusion/Item_RI_1\nwait 0.5\ncall " + Ride + "/UIRideFashion UIRideFashion ChangeModelMsg\nwait 1\n"
            + "dump " + Ride + "/UIRideFashion/Panel_Illusion\ncall " + Ride + " UIRideSystem CloseRideIllsuion\ncall " + Ride + " UIRideSystem TryODRide\n" + Dump
            + "call " + Ride + " UIRideSystem TryODRide\n" + Dump + CloseMain, "'Arden' gets off the mount (look 1)", "Lab_State  [label \"Current\"]");
        // The output echoes each TryODRide. parts[1] therefore holds the dumps after getting on,
        // and parts[2] holds the dumps after getting off.
        string[] parts = output.Split("TryODRide");

        Assert.Contains("mount look 1 in use", world.Game.ServerLog);
        Assert.Contains("'Arden' gets on the mount (look 1)", world.Game.ServerLog);
        // While mounted, the window offers the get-off button and the player has a RidePos child.
        Assert.Contains("Btn_RideDown", parts[1]);
        Assert.Contains("  RidePos", parts[1]);
        // After getting off, the get-on button is back and RidePos is gone.
        Assert.Contains("Btn_RideOn", parts[2]);
        Assert.DoesNotContain("  RidePos", parts[2]);
    }

    [Fact]
    public void AGenieFormEvolvesWithEssence_UntilTheEssenceRunsOut()
    {
        const string Evo = "call _UIRoot/Center/UIGenie/UIGenieEvolution UIGenieEvolution ";
        // The fixture's 70 essence pays for one form level, so the second TryUpEvo gets the tip.
        // The script then switches to the Up tab and back before dumping the forms' panels.
        string output = Run(Bottom + "Btn_Pet\nwait 1\ncall _UIRoot/Center/UIGenie UIGenie _OnClick ToggleEvolution\nwait 0.5\n" + Evo + "TryUpEvo\nwait 1\n"
            + Evo + "TryUpEvo\n" + Tip + "call _UIRoot/Center/UIGenie UIGenie _OnClick ToggleUp\nwait 0.5\ncall _UIRoot/Center/UIGenie UIGenie _OnClick ToggleEvolution\n"
            + "wait 0.5\ndump _UIRoot/Center/UIGenie/UIGenieEvolution/Panels\ncall _UIRoot/Center/UIGenie UIGenie Hide\n", "genie form 1: level 2", "Not enough essence.");
        // Back from the other tab, the forms' list still shows every form.
        Assert.Matches("Item_Genie_4\\s+Lab_Name  \\[label \"\\[Rare\\] Nymph\"\\]", output);
    }

    [Fact]
    public void TheGenieDevoursItsFeedForALevel_AndNothingLeftToChooseGetsTheTip()
    {
        const string Genie = "call _UIRoot/Center/UIGenie UIGenie ";
        const string Eat = "call _UIRoot/Center/UIGenie/GoodsOperate UIGenieDecompose SendEatMsg\n";
        // The first devour eats both genie feeds, 2 × 60 = 120 experience. The second devour has
        // nothing left to choose and gets the tip.
        string output = Run(Bottom + "Btn_Pet\nwait 1\n" + Genie + "ShowUpDecompose\nwait 0.5\n" + Eat + "wait 1\ndump _UIRoot/Center/UIGenie/UIGenieBase\n"
            + Genie + "ShowUpDecompose\nwait 0.5\n" + Eat + Tip + Genie + "Hide\n", "genie devoured goods for 120: level 1, experience 20", "Choose the items to devour first.");
        Assert.Contains("Label_LV  [label \"Lv.1\"]", output);
        // "20/300" is the experience left over at level 1, matching the server log.
        Assert.Contains("LabUpExp  [label \"20/300\"]", output);
    }

    [Fact]
    public void WingsAreMadeAndUpgradedAndTheMedalActivated_UntilTheirMaterialRunsOut()
    {
        const string Make = "_UIRoot/Center/UIWIngSystem/UIWingMake";
        const string SendMake = "call " + Make + " UIWingMake SendWingMake\n";
        const string Up = "_UIRoot/Center/UIWIngSystem/UIWingSystemUp";
        const string SendUp = "call " + Up + " UIWingSystemUpgrade TryToUp\n";
        // Uses world.Run directly because it checks three windows with their own assertions below.
        // The feathers cover one wing make and one level-up, so each second attempt gets the
        // missing-goods tip. The single brave seal activates the medal once, and the second press
        // gets its tip.
        string output = world.Run(Bottom + "Btn_WingSystem\nwait 1\ncall " + Make + " UIWingMake ClickMakeT " + Make + "/Panel/Table/Btn_O_1_0/tween/Btn_T_1_1\n"
            + "wait 0.5\n" + SendMake + "wait 1\n" + SendMake + NoGood + "dump " + Make + "/Panel\n"
            + "call _UIRoot/Center/UIWIngSystem UIWingSystem _OnClick ToggleUpgrade\nwait 0.5\n" + SendUp + "wait 1\ndump " + Up + "/LabUpExp\n" + SendUp + NoGood
            + "call _UIRoot/Center/UIWIngSystem UIWingSystem Hide\n"
            + OpenMain + "call " + Main + " UIRoleMainCtrl _OnClick Btn_Medal\nwait 1\ncall _UIRoot/Center/UIMedal UIMedal _OnClick Btn_UseMedal\nwait 1\n"
            + "dump _UIRoot/Center/UIMedal/Panel_Info\ncall _UIRoot/Center/UIMedal UIMedal _OnClick Btn_UseMedal\n" + NoGood + CloseMain);
        // 990201 is the goods id the server logs for the made wings.
        Assert.Contains("wing recipe 1 made goods 990201", world.Game.ServerLog);
        Assert.Contains("LabTag  [label \"Feather Wings\"]", output);
        // Split yields one more piece than there are matches, so this requires exactly two feather
        // tips: one from making and one from upgrading.
        Assert.Equal(2, output.Split("Not enough [55ff55]Wing Feather[-].").Length - 1);
        Assert.Contains("wing level-up with goods 990002: level 0, 10 exp", world.Game.ServerLog);
        // "10/100" is the 10 experience one feather level-up gave.
        Assert.Contains("LabUpExp  [label \"10/100\"]", output);
        Assert.Contains("medal 1: level 1, 0 points", world.Game.ServerLog);
        // The medal panel shows level 1 right after its name once the seal is spent.
        Assert.Matches("Lab_MeName  \\[label \"Brave Medal\"\\]\\s+Lab_MeLv  \\[label \"\\[55ff55\\]Level 1", output);
        Assert.Contains("Not enough [5599ff]Brave Seal[-].", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheAwakeningQuestIsTakenFromItsWindow_ReachedFromTheTracker()
    {
        const string Awake = "_UIRoot/Center/UIAwakeSystem";
        // Clicking the awakening entry in the left quest tracker opens the awakening window.
        // Btn_GetQuest accepts quest 501, and the tracker is dumped after a two-second wait.
        string output = world.Run("wait 1\ncall _UIRoot/Left/UILeft UILeft_new OnClick ItemQuest_2_4_501_1\nwait 2\ndump " + Awake + "\n"
            + "call " + Awake + " UIAwakeSystem _OnClick Btn_GetQuest\nwait 2\ndump _UIRoot/Left/UILeft/Quest\n");
        Assert.Contains("Label_Title  [label \"The First Awakening\"]", output);
        Assert.Contains("'Arden' accepts quest 501/1", world.Game.ServerLog);
        // After acceptance, the tracker lists the quest under the entry name ItemQuest_2_3_501_1
        // rather than the one that was clicked.
        Assert.Matches("ItemQuest_2_3_501_1\\s+Label_TypeLvName  \\[label \"\\[Awakening\\] The First Awakening", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AnAccessoryFromTheBagsAccessoryTabIsWornInItsSlot_TrainingListsTheOthersAndWantsOneChosen_AndTakenOffItIsListedAgain()
    {
        const string Tab = "_UIRoot/Center/UIRolePackage/UIPeiShi";
        const string OpenTab = Bottom + "Btn_Package\nwait 1\ncall _UIRoot/Center/UIRolePackage UIRolePackage _OnClick TogglePeiS\nwait 1\n";
        // The script wears the necklace from the accessory tab and opens training on it. It fills
        // the list from type tab 0 and presses Btn_HQ with nothing chosen. It then reopens the
        // bag, takes the necklace off and dumps the tab's goods list again.
        string output = world.Run(OpenTab
            + "click " + Tab + "/UIMyGoodsPanel/Item_PeiS_1/Item_Goods4\nwait 1\ndump _UIRoot/Center/UIGoodTip/objEquip\n"
            + "call _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_PSput\nwait 2\ndump " + Tab + "/ItemPeiS/Item_PeiSInfo_2\n"
            + "click " + Tab + "/ItemPeiS/Item_PeiSInfo_2/Item_Good\nwait 1\ncall _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_PSadd\nwait 1\n"
            + "call _UIRoot/Center/UIPeiShiAdd UIPeiShiAdd _OnClick Btn_Type0\nwait 1\ndump _UIRoot/Center/UIPeiShiAdd/UIMyGoodsPanel\n"
            + "call _UIRoot/Center/UIPeiShiAdd UIPeiShiAdd _OnClick Btn_HQ\n" + Tip + "call _UIRoot/Center/UIPeiShiAdd UIPeiShiAdd _OnClick Btn_Close\n"
            + OpenTab + "click " + Tab + "/ItemPeiS/Item_PeiSInfo_2/Item_Good\nwait 1\ncall _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_PSout\nwait 2\n"
            + "dump " + Tab + "/UIMyGoodsPanel\ncall _UIRoot/Center/UIRolePackage UIRolePackage Hide\n");
        // The goods tip dumped before wearing names the necklace's slot position.
        Assert.Contains("Lab_Pos  [label \"NecklaceTier 1\"]", output);
        Assert.Contains("accessory silver_necklace worn in slot 2", world.Game.ServerLog);
        // Once worn, slot 2 shows the necklace's icon.
        Assert.Matches("Item_PeiSInfo_2\\s+Item_Good\\s+SprIcon  \\[sprite Goods_990501\\]", output);
        // The training list, filled again by a type tab, shows the earring in its first row.
        Assert.Matches("Item_PsAddList_1\\s+Item_Goods5\\s+Item_goods\\s+SprIcon  \\[sprite Goods_990502\\]", output);
        // This is the tip for Btn_HQ with no accessory chosen.
        Assert.Contains("Choose the accessories to train it with.", output);
        Assert.Contains("accessory silver_necklace taken off slot 2", world.Game.ServerLog);
        // After being taken off, the necklace is back in the first row of the bag list.
        Assert.Matches("Item_PeiS_1\\s+Item_Goods4\\s+SprIcon  \\[sprite Goods_990501\\]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>
/// The fourth and fifth awakenings: Arden at level 100 after the third, with eleven of the constellation's
/// twelve stars lit, the three star stones the twelfth takes and one awakening crystal, the fifth stage's first star.
/// </summary>
public class AwakeningTests : IClassFixture<AwakeningTests.Awakened>
{
    /// <summary>
    /// Level 100 at stage 3 with 11 stars lit puts the fourth awakening one star short. The 3 star
    /// stones pay for the twelfth star, and the 1 crystal pays for one fifth-stage star.
    /// </summary>
    public class Awakened : World
    {
        public Awakened() : base(HeroWith("\"Level\":100,\"OccStage\":3,\"OccConstellation\":11,"
            + "\"Items\":[{\"Id\":1,\"Pos\":0,\"Name\":\"star_stone\",\"Amount\":3},{\"Id\":2,\"Pos\":1,\"Name\":\"awakening_crystal\",\"Amount\":1}]")) { }
    }

    /// <summary>
    /// This is the single Awakened instance shared by this class's test.
    /// </summary>
    readonly Awakened world;

    public AwakeningTests(Awakened world)
    {
        this.world = world;
    }

    [Fact]
    public void TheLastConstellationStarFinishesTheFourthAwakening_AndTheFifthLightsAStarForItsCrystal()
    {
        const string Awake = "_UIRoot/Center/UIAwakeSystem";
        // Opens the awakening window from the top-right button; the script calls this twice
        // because the success window interrupts it.
        const string Open = "call _UIRoot/TopRight/UITopRight/UITRB UITopRight_Btn _OnClick Btn_Awake\nwait 1\n";
        // Switches to the fifth-stage tab and sends the request to light its next star.
        const string Star = "call " + Awake + " UIAwakeSystem _OnClick Btn_5DL\nwait 0.5\ncall " + Awake + "/Awake5Star UIAwake5Star SendDL\n";
        // Views the fourth stage's odds, lights the twelfth star and dumps the success text, then
        // hides it. It reopens the window and lights one fifth-stage star, then tries again
        // without a crystal and dumps the missing-goods tip.
        string output = world.Run(Open + "call " + Awake + " UIAwakeSystem _OnClick Btn_Awake4\nwait 1\ndump " + Awake + "/Constellation/Lab_Odds\n"
            + "call " + Awake + " UIAwakeSystem _OnClick Btn_DL\nwait 2\ndump _UIRoot/Center/UIOccSuccess/LabDes\ncall _UIRoot/Center/UIOccSuccess UIOccSuccess Hide\n"
            + Open + Star + "wait 1\ndump " + Awake + "/Awake5\n" + Star + "wait 0.5\ndump _UIRoot/Center/UINoGoodTIp\n");
        // The stage-4 view reports 11 of 12 stars before lighting.
        Assert.Contains("Stars lit 11/12", output);
        Assert.Contains("constellation star 12 lit for 3 star_stone", world.Game.ServerLog);
        Assert.Contains("LabDes  [label \"Fourth awakening\"]", output);
        Assert.Contains("fifth awakening star 1 lit for 1 awakening_crystal", world.Game.ServerLog);
        // The fifth-stage view shows the title Titan and one of six stars lit.
        Assert.Matches("Lab_Before  \\[label \"Titan\"\\][\\s\\S]*Lab_Tip2  \\[label \"Stars lit \\[ff0000\\]1\\[-\\]/6\"\\]", output);
        // The second star attempt finds no crystal left.
        Assert.Contains("Not enough [cc66ff]Awakening Crystal[-].", output);
        Assert.DoesNotContain("EXCEPTION", output);
        Assert.DoesNotContain("Not find this id string", output);
    }
}
