/*
 * Exercises the menu scene: panel scaling, fades, rewarded video, removed ads, restore messages,
 * leaderboards, the store link, level locks and the after-game buttons. Each test loads scene 1,
 * then clicks methods and waits, reading PlayerPrefs, object state and the logged output.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void PanelsScaleInAndOutAndHomeReloadsTheMenu()
    {
        Engine.Load(1);
        // After 0.6 seconds both panels are at full scale, and the fade screen is still active for
        // up to another second.
        Do("wait 0.1", "click MainMenu.CreditsButtonPressed", "click MainMenu.PlayButtonPressed", "wait 0.6");
        Assert.Equal(1, Find("CreditsMenu").transform.localScale.x);
        Assert.Equal(1, Find("LevelSelectMenu").transform.localScale.x);
        Assert.True(Find("FadeScreen").activeSelf);
        Do("wait 1");
        Assert.False(Find("FadeScreen").activeSelf);
        // The menu key is set to 2 to show that closing the panels resets it to 0.
        PlayerPrefs.SetInt("menu", 2);
        Do("click MainMenu.BoxOutButtonPressed", "wait 0.3");
        Assert.False(Find("LevelSelectMenu").activeSelf);
        Assert.False(Find("CreditsMenu").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("menu"));
        // Home fades out first: by 0.9 seconds the menu scene has been logged only once, and by
        // 1.7 seconds twice.
        Do("click MainMenu.HomeButtonPressed", "wait 0.9");
        Assert.True(Find("FadeScreen").activeSelf);
        Assert.Single(Regex.Matches(Output, "Scene MenuScene"));
        Do("wait 0.8");
        Assert.Equal(2, Regex.Matches(Output, "Scene MenuScene").Count);
        Assert.False(Find("CreditsMenu").activeSelf);
    }

    [Fact]
    public void RewardedVideoPaysOnlyWhenOneWasShown()
    {
        Engine.Load(1);
        // Before Initialize the reward does nothing; after it, coins rise by 20, used becomes 5
        // and the credits panel closes.
        Do("wait 0.1", "click MainMenu.RewardAd");
        Assert.False(Find("AdPanel").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.False(PlayerPrefs.HasKey("used"));
        Advertisements.Instance.Initialize();
        PlayerPrefs.SetInt("coins", 30);
        Do("click MainMenu.PlayButtonPressed", "click MainMenu.CreditsButtonPressed", "wait 0.6", "click MainMenu.RewardAd", "wait 0.6");
        Assert.True(Find("AdPanel").activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("used"));
        Assert.False(Find("CreditsMenu").activeSelf);
        Assert.Equal(1, Find("LevelSelectMenu").transform.localScale.x);
    }

    [Fact]
    public void RemovedAdsShowNoBannerNorInterstitial()
    {
        Engine.Load(1);
        // With ads removed and adam at 2, thirty seconds of play log that the banner and
        // interstitial were both skipped.
        Do("wait 0.1", "click MainMenu.AdBuyGorn", "click CharacterManager.PlayGame 1");
        PlayerPrefs.SetInt("mode", 0);
        PlayerPrefs.SetInt("adam", 2);
        Do("wait 30");
        Assert.Contains("Ads: no banner, ads removed", Output);
        Assert.Contains("Ads: no interstitial, ads removed", Output);
        Assert.DoesNotContain("Ads: banner BOTTOM", Output);
        Assert.DoesNotContain("Ads: interstitial", Output);
    }

    [Fact]
    public void RestoreGameTellsWhatItFound()
    {
        Engine.Load(1);
        Do("wait 0.1", "click MainMenu.RestoreGame", "wait 0.6");
        Assert.Equal(1, Find("warningBox").transform.localScale.x);
        Text message = Find("message").GetComponent<Text>();
        // Offline, the first press shows the connection message; online, it reports no earlier
        // connection, and after used is set to 5 a second press reports a restore.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Assert.Equal("You need to be connected to the internet", message.text);
            return;
        }
        Assert.Equal("You didn't connect to the internet last time game was played", message.text);
        PlayerPrefs.SetInt("used", 5);
        Do("click MainMenu.RestoreGame");
        Assert.Equal("Game is restored", message.text);
    }

    [Fact]
    public void LeaderboardShowsOnceSignedIn()
    {
        Engine.Load(1);
        Do("wait 0.1");
        // The leaderboard button stays hidden until scene 0, which signs in, has run.
        Assert.False(Find("leaderBut").activeSelf);
        Engine.Load(0);
        Engine.Load(1);
        Do("wait 0.1", "click MainMenu.LeaderBoard");
        Assert.True(Find("leaderBut").activeSelf);
        Engine.Load(2);
        Do("click AfterGame.LeaderBoard");
        Assert.Equal(2, Regex.Matches(Output, "GameServices: leaderboards shown").Count);
    }

    [Fact]
    public void MoreGamesOpensTheStore()
    {
        Engine.Load(1);
        Do("click MainMenu.MoreGames");
        Engine.Load(2);
        Do("click AfterGame.MoreGames");
        Assert.Equal(2, Regex.Matches(Output, "OpenURL https://play.google.com/store/apps/dev").Count);
    }

    [Fact]
    public void LevelSelectUnlocksStoredLevelsAndLoadsOne()
    {
        PlayerPrefs.SetInt("Level3", 1);
        Engine.Load(1);
        Do("wait 0.1");
        // Level1 is open by default, Level3 opens because its key is 1, and Level2 stays locked.
        Assert.False(Find("Level1").transform.Find("Lock").gameObject.activeSelf);
        Assert.True(Find("Level2").transform.Find("Lock").gameObject.activeSelf);
        Assert.False(Find("Level3").transform.Find("Lock").gameObject.activeSelf);
        Do("click LevelMenu.LoadScene Game", "wait 0.5");
        // Half a second in, the fade is about half opaque, and the scene switches only after about
        // a second.
        Assert.InRange(Find("FadeScreen").GetComponent<Image>().color.a, 0.4f, 0.6f);
        Assert.DoesNotContain("Scene Game", Output);
        Do("wait 0.6");
        Assert.Contains("Scene Game", Output);
    }

    [Theory]
    [InlineData(1, "LevelSelectMenu")]
    [InlineData(2, "CreditsMenu")]
    public void AfterGameReopensAMenuPanel(int button, string panel)
    {
        Engine.Load(2);
        // Button 1 reopens the level select panel and button 2 the credits panel.
        Do("click AfterGame.ButtonGo " + button, "wait 0.7");
        Assert.Contains("Scene MenuScene", Output);
        Assert.True(Find(panel).activeSelf);
    }
}
