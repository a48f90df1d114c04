using Xunit;

/// <summary>The thousand-floor tower, in its own game, as it takes the role onto the tower's map and back.</summary>
public class TowerTests : IClassFixture<TowerTests.Armed>
{
    /// <summary>Arden wearing a sword, at the tower's first floor.</summary>
    public class Armed : World
    {
        public Armed() : base(HeroWith(CombatTests.Sword)) { }
    }

    const string Tower = "_UIRoot/Center/UIThousandTower";
    const string Pass = "_UIRoot/Center/UIPassThousandTower";
    /// <summary>The calendar's row of the tower, whose go button opens the tower window.</summary>
    const string Row31 = "_UIRoot/Center/UIGameActive/UIDayTarget/ScrollView/Grid/31";
    readonly Armed world;

    public TowerTests(Armed world)
    {
        this.world = world;
    }

    /// <summary>The window has no tip: a floor other than the next one (its third row is floor 3) hides the challenge button.</summary>
    [Fact]
    public void TheTowerWindowShowsTheFloor_AndItsGuardKilledClearsIt()
    {
        string output = world.Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_DayTarget\nwait 1\n"
            + "call " + Row31 + " Item_DayTargetactive _OnClick btn_GetReward\nwait 1\ndump " + Tower + "\n");
        string other = world.Run("click " + Tower + "/PanelTower/wrap/Item_Tower4\ndump " + Tower + "\nclick " + Tower + "/PanelTower/wrap/Item_Tower2\n");
        output += world.Run("call " + Tower + " UIThousandTower _OnClick Btn_ContinueDekaron\nwait 8\ndump _UIRoot/TopRight/UITopRight/UITRM/LabelName\n"
            + CombatTests.BottomRight + "btn_ChangeTarget\nwait 1\n" + CombatTests.Skill0 + "wait 8\ndump " + Pass + "\n"
            + "call " + Pass + " UIPassTower OutTower\nwait 8\ndump " + Tower + "/LabFloor\ncall " + Tower + " UIThousandTower _OnClick Btn_CloseUI\n");

        Assert.Contains("enters the tower at floor 1", world.Game.ServerLog);
        Assert.Contains("enters map 601 (resource 1601, usage 104)", world.Game.ServerLog);
        Assert.Contains("tower floor 1 cleared, 1 reward(s), next floor 2", world.Game.ServerLog);
        Assert.Contains("LabFloor  [label \"Floor 1\"]", output);
        Assert.Contains("LabShowLayTip  [label \"Floor 3 rewards\"]", other);
        Assert.DoesNotContain("Btn_ContinueDekaron", other);
        Assert.Contains("[label \"Thousand-Floor Tower\"]", output);
        Assert.Contains("Lab_PassTip  [label \"Floor 1 cleared\"]", output);
        Assert.Contains("SprIcon  [sprite Goods_20101]", output);
        Assert.Contains("LabFloor  [label \"Floor 2\"]", output);
        Assert.DoesNotContain("EXCEPTION", output + other);
    }
}
