using UnityEngine;
using Xunit;

public class SmokeTests : SceneTest
{
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void EachSceneLoadsAndRuns(int index)
    {
        Engine.Load(index);
        Do("wait 3");
        Assert.Contains("Scene " + Engine.sceneNames[index], Output);
    }
}
