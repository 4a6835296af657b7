/*
 * Checks that the first start press opens GameLoader, then after one wait the tutorial scene at
 * level zero, without errors.
 */
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void FirstStartPressPlaysTheTutorialThroughTheLoader()
    {
        Do("tap StartScreen StartButton");
        Assert.Equal("GameLoader", UnityEngine.Engine.activeScene);
        Do("wait 1");
        Assert.Equal("tutorial", UnityEngine.Engine.activeScene);
        Assert.Equal(0, MatchInfo.instance.levelId);
        Assert.Empty(errors);
    }
}
