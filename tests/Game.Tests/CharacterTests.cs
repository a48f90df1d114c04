using Xunit;

/// <summary>
/// The character growth windows (jobs 20, 23-28): the character sheet and knight rank, titles, fashion, the mount,
/// the genie, wings and medals; each main action is stored by the server, and a cost the role can't pay gets the
/// client's tip.
/// </summary>
public class CharacterTests : IClassFixture<CharacterTests.Grown>
{
    /// <summary>Arden with free attribute points, power just short of the first knight rank, two titles, money and
    /// gems for a fashion piece and a mount level, and essence for one genie form level.</summary>
    public class Grown : World
    {
        public Grown() : base(HeroWith("\"PropPoints\":10,\"Props\":{\"1\":5,\"2\":3,\"3\":4,\"4\":2,\"14\":100,\"15\":100},\"Power\":28,"
            + "\"Gold\":5000,\"Coupons\":600,\"Gem\":100,\"Titles\":[1,2],\"GenieEssence\":70")) { }
    }

    const string Bottom = "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick ";
    const string Main = "_UIRoot/Center/UIRoleMain";
    const string Sheet = "_UIRoot/Center/UIRoleProperty";
    const string OpenMain = Bottom + "Btn_HeadShow\nwait 1\n";
    const string CloseMain = "call " + Main + " UIRoleMainCtrl Hide\n";
    const string Tip = "wait 0.2\ndump _UIRoot/Center/UINormalTip\n";
    const string NoGood = "wait 0.5\ndump _UIRoot/Center/UINoGoodTIp\ncall _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\n";
    readonly Grown world;

    public CharacterTests(Grown world)
    {
        this.world = world;
    }

    string Run(string commands, string logLine, string tip)
    {
        string output = world.Run(commands);
        Assert.Contains(logLine, world.Game.ServerLog);
        Assert.Contains(tip, output);
        Assert.DoesNotContain("EXCEPTION", output);
        return output;
    }

    [Fact]
    public void AssignedPointsShowOnTheSheet_AndTheKnightRankWantsMorePowerAfterTheFirst()
    {
        const string Add = "call " + Sheet + "/UIAddProperty UIRolePropertyAdd ";
        string output = Run(OpenMain + "call " + Sheet + " UIRoleProperty OnClick Btn_AddProperty\nwait 0.5\n"
            + Add + "AddPoint 30\n" + Add + "CancelAuto\n" + Add + "AddPoint 30\n" + Add + "CancelAuto\n" + Add + "AddPoint 32\n" + Add + "CancelAuto\n"
            + Add + "SendAddMsg\nwait 1\ndump " + Sheet + "\ncall " + Sheet + " UIRoleProperty OnClick Btn_ShowKnight\nwait 0.5\n"
            + "call " + Sheet + "/UIKnight UIKnight TryToSendUp\nwait 1\ndump _UIRoot/Center/UIOccSuccess/LabDes\n"
            + "call _UIRoot/Center/UIOccSuccess UIOccSuccess Hide\ncall " + Sheet + "/UIKnight UIKnight TryToSendUp\n" + Tip + CloseMain,
            "assign points: 1+2, 3+1, 7 left", "Your power is too low for the next knight rank.");
        Assert.Matches("LabelName  \\[label \"Strength\"\\]\\s+LabelPro  \\[label \"7\"\\]", output);
        Assert.Contains("Label_FightPower  [label \"34\"]", output);
        Assert.Contains("LabDes  [label \"You are now a Squire.\"]", output);
        Assert.Contains("knight rank 1", world.Game.ServerLog);
    }

    [Fact]
    public void AnOwnedTitleIsPutInUse()
    {
        const string Titles = "call _UIRoot/Center/UITitleSystem UITitleSystem _OnClick ";
        string output = Run(OpenMain + "call " + Sheet + " UIRoleProperty OnClick Btn_LookTitle\nwait 1\n" + Titles + "Item_RTitle_2\n" + Titles + "Btn_Use\n"
            + "wait 1\ndump _UIRoot/Center/UINormalTip\ndump _UIRoot/Center/UITitleSystem/UITitleList\n" + Titles + "Btn_CloseUI\nwait 0.5\n" + CloseMain,
            "use title 2", "Title in use.");
        Assert.Matches("Item_RTitle_2\\s+LabName  \\[label \"[^\"]*Monster Hunter[^\"]*\"\\]\\s+IsUseIcon", output);
    }

    [Fact]
    public void AFashionPieceBoughtWithCouponsIsWorn()
    {
        const string Fashion = "_UIRoot/Center/UIFashion";
        const string Piece = Fashion + "/Panel_Fasion/Grid/item0";
        Run(OpenMain + "call " + Main + " UIRoleMainCtrl _OnClick Btn_Fashion\nwait 1\ncall " + Fashion + " UIRoleFashion _OnClick btnBuy\nwait 0.5\n"
            + "call " + Piece + " Item_RoleFashion _OnClick btnBuy\nwait 0.5\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 1\n"
            + "call " + Fashion + " UIRoleFashion _OnClick btnBuyBack\nwait 0.5\ncall " + Piece + " Item_RoleFashion _OnClick btnEquip\nwait 1\n"
            + "dump " + Piece + "\n" + CloseMain, "fashion slot 1: 1", "btnUnEquip");
        Assert.Contains("fashion 1 bought for 500", world.Game.ServerLog);
    }

    [Fact]
    public void TheMountLevelsUpPayingGemsForTheMissingFeed()
    {
        const string Ride = "_UIRoot/Center/UIRideSystem";
        string output = Run(OpenMain + "call " + Main + " UIRoleMainCtrl _OnClick Btn_Ride\nwait 1\ncall " + Ride + " UIRideSystem TryToUp\n" + NoGood
            + "call " + Ride + " UIRideSystem TryAutoUp\nwait 0.5\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 1\n"
            + "dump " + Ride + "\n" + CloseMain, "mount level-up for 0 feed and 20 gems: level 2", "Not enough [55ff55]Mount Feed[-].");
        Assert.Contains("Label_LV  [label \"LV.2\"]", output);
    }

    [Fact]
    public void AGenieFormEvolvesWithEssence_UntilTheEssenceRunsOut()
    {
        const string Evo = "call _UIRoot/Center/UIGenie/UIGenieEvolution UIGenieEvolution ";
        Run(Bottom + "Btn_Pet\nwait 1\ncall _UIRoot/Center/UIGenie UIGenie _OnClick ToggleEvolution\nwait 0.5\n" + Evo + "TryUpEvo\nwait 1\n"
            + Evo + "TryUpEvo\n" + Tip + "call _UIRoot/Center/UIGenie UIGenie Hide\n", "genie form 1: level 2", "Not enough essence.");
    }

    [Fact]
    public void TheWingAndMedalWindowsNameTheMissingMaterial()
    {
        const string Make = "_UIRoot/Center/UIWIngSystem/UIWingMake";
        string output = world.Run(Bottom + "Btn_WingSystem\nwait 1\ncall " + Make + " UIWingMake ClickMakeT " + Make + "/Panel/Table/Btn_O_1_0/tween/Btn_T_1_1\n"
            + "wait 0.5\ncall " + Make + " UIWingMake SendWingMake\n" + NoGood + "dump " + Make + "/Panel\ncall _UIRoot/Center/UIWIngSystem UIWingSystem Hide\n"
            + OpenMain + "call " + Main + " UIRoleMainCtrl _OnClick Btn_Medal\nwait 1\ndump _UIRoot/Center/UIMedal/Panel_Info\n"
            + "call _UIRoot/Center/UIMedal UIMedal _OnClick Btn_UseMedal\n" + NoGood + CloseMain);
        Assert.Contains("LabTag  [label \"Feather Wings\"]", output);
        Assert.Contains("Not enough [55ff55]Wing Feather[-].", output);
        Assert.Contains("Lab_MeName  [label \"Brave Medal\"]", output);
        Assert.Contains("Not enough [5599ff]Brave Seal[-].", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
