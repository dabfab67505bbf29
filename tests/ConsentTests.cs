/*
 * Checks the consent flow in scene 0: a choice passes consent to the ads service, hides panelQ,
 * shows rB, and loads the menu scene two seconds later, while a choice made earlier skips the
 * panel on the next load.
 */
using UnityEngine;
using Xunit;

public class ConsentTests : SceneTest
{
    [Fact]
    public void ChoiceIsStoredThenAdsStartAndTheMenuLoads()
    {
        Engine.Load(0);
        Assert.Contains("GameServices: signed in", Output);
        Assert.True(Find("panelQ").activeSelf);
        Do("click AdScene.Random");
        Assert.Contains("Ads: consent to non-personalised ads", Output);
        Assert.Contains("Ads: initialized", Output);
        Assert.False(Find("panelQ").activeSelf);
        Assert.True(Find("rB").activeSelf);
        // The 1.9 and 0.2 second waits bracket the two-second delay.
        Do("wait 1.9");
        Assert.DoesNotContain("Scene MenuScene", Output);
        Do("wait 0.2");
        Assert.Contains("Scene MenuScene", Output);
    }

    [Fact]
    public void SecondStartSkipsThePanel()
    {
        Engine.Load(0);
        Do("click AdScene.Relevant");
        Assert.Contains("Ads: consent to personalised ads", Output);
        Engine.Load(0);
        Assert.False(Find("panelQ").activeSelf);
        Assert.True(Find("rB").activeSelf);
        Do("wait 2.1");
        Assert.Contains("Scene MenuScene", Output);
    }
}
