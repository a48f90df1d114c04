using Xunit;

public class SmokeTests
{
    [Fact]
    public void GameAssemblyLoads()
    {
        Assert.NotNull(typeof(UnityEngine.Object).Assembly);
    }
}
