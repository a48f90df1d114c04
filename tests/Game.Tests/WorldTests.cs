using System.Text.RegularExpressions;
using Xunit;

/// <summary>Entering the world: every message the client waits for is answered, the bag shows the seeded items.</summary>
public class WorldTests : IClassFixture<WorldTests.Stocked>
{
    /// <summary>Arden at level 2, the first coming feature reached and its guide shown on entering (a tutorial step, which
    /// stops the lead skill), with a potion, a sword and a gem in the bag.</summary>
    public class Stocked : World
    {
        public Stocked() : base(HeroWith("\"Level\":2,\"Exp\":100,\"Items\":[{\"Id\":1,\"Pos\":0,\"Name\":\"hp_potion\",\"Amount\":20},"
            + "{\"Id\":2,\"Pos\":1,\"Name\":\"sword_1\",\"Amount\":1},{\"Id\":3,\"Pos\":2,\"Name\":\"ruby_1\",\"Amount\":3}]")) { }
    }

    readonly Stocked world;

    public WorldTests(Stocked world)
    {
        this.world = world;
    }

    [Fact]
    public void EnteringAnswersWhatTheClientAsks()
    {
        string log = world.Game.ServerLog;
        Assert.Contains("enters map 1", log);
        Assert.Contains("stop of the lead skill", log);
        Assert.DoesNotContain("not answered", log);
        Assert.DoesNotContain("EXCEPTION", world.Entering);
        Assert.DoesNotContain("GoodsData Can't find id", world.Entering);
    }

    [Fact]
    public void TheMapShowsItsNpcsAndMonsters_AndTheChangeTargetButtonSelectsOne()
    {
        string output = world.Run("wait 2\ndump DynamicObject\ncall _UIRoot/BottomRight/UIBottomRight UIBottomRight _OnClick btn_ChangeTarget\n"
            + "wait 1\ndump _UIRoot/Top\n");

        Assert.Contains("Village Chief", output);
        Assert.Contains("M_5", output);
        Assert.Matches("LabelName  \\[label \"(Grey Wolf|Goblin)\"\\]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheBagListsTheSeededItemsAndTheirTips()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 2\n"
            + "dump _UIRoot/Center/UIRolePackage\nclick _UIRoot/Center/UIRolePackage/UIPackage/ItemsInPackage/Item_Goods2\nwait 1\n"
            + "dump _UIRoot/Center/UIGoodTip\ncall _UIRoot/Center/UIRolePackage UIRolePackage Hide\n");

        Assert.Contains("Lab_BR  [label \"20\"]", output);
        Assert.Contains("Iron Sword", output);
        Assert.DoesNotContain("Not find this id string", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
