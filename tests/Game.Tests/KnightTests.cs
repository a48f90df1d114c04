using Xunit;

/// <summary>The knight rank list of the character sheet, in a new role's world.</summary>
public class KnightTests : IClassFixture<World>
{
    readonly World world;

    public KnightTests(World world)
    {
        this.world = world;
    }

    [Fact]
    public void TheRankListIsFilledTheFirstTimeItShows()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_HeadShow\nwait 1\n"
            + "call _UIRoot/Center/UIRoleProperty UIRoleProperty OnClick Btn_ShowKnight\nwait 0.5\n"
            + "dump _UIRoot/Center/UIRoleProperty/UIKnight/Panel\ncall _UIRoot/Center/UIRoleMain UIRoleMainCtrl Hide\n");

        Assert.Contains("LabName  [label \"Squire\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
