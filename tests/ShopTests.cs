/*
 * Checks the skin shop in the menu scene: ownership, prices, buying, and starting a game with a
 * chosen skin. Owned counts a slot as owned when its buy button is hidden, and Price reads the
 * slot's price label, which is empty once owned.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    private static bool Owned(string slot)
    {
        return !Find(slot).GetComponent<ItemItem>().buyBut.activeSelf;
    }

    private static string Price(string slot)
    {
        return Find(slot).transform.Find("price").GetComponent<Text>().text;
    }

    [Fact]
    public void FirstRunOwnsOnlyTheFirstSkin()
    {
        Engine.Load(1);
        Do("wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("mode"));
        Assert.Equal(0, PlayerPrefs.GetInt("cube"));
        // A first run owns only slot 1, with no coins, cube 0 and mode 1.
        Assert.True(Owned("1"));
        Assert.Equal("", Price("1"));
        Assert.False(Owned("2"));
        Assert.Equal("10", Price("2"));
        Assert.Equal("5000", Price("12"));
        Assert.Equal("0", Find("coinAmount").GetComponent<Text>().text);
    }

    [Fact]
    public void BuyItemPaysTheExactPriceOnlyForALockedSkin()
    {
        Engine.Load(1);
        Do("wait 0.1");
        PlayerPrefs.SetInt("coins", 29);
        // Slot 3 costs 30: 29 coins buy nothing and keep the credits panel open, 30 buy it and
        // leave 0, and clicking an owned slot again charges nothing.
        Do("wait 0.1", "click CharacterManager.BuyItem 3");
        Assert.False(Owned("3"));
        Assert.Equal(29, PlayerPrefs.GetInt("coins"));
        Assert.True(Find("CreditsMenu").activeSelf);
        PlayerPrefs.SetInt("coins", 30);
        Do("wait 0.1", "click CharacterManager.BuyItem 3");
        Assert.True(Owned("3"));
        Assert.Equal("", Price("3"));
        Assert.Equal("cube2", Find("3").GetComponent<Image>().sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        PlayerPrefs.SetInt("coins", 100);
        Do("wait 0.1", "click CharacterManager.BuyItem 3", "wait 0.1");
        Assert.True(Owned("3"));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        // The coin label shows the stored total after the refresh.
        Assert.Equal("100", Find("coinAmount").GetComponent<Text>().text);
    }

    [Fact]
    public void PlayGameStartsOnlyWithAnOwnedSkin()
    {
        Engine.Load(1);
        Do("wait 0.1", "click CharacterManager.PlayGame 3", "wait 0.1");
        Assert.DoesNotContain("Ads: banner", Output);
        Assert.DoesNotContain("Scene Game", Output);
        // Slot 3 maps to skinState2, so slot numbers are one above the stored index; once set,
        // playing shows a bottom banner, loads the game and uses the cube2 sprite.
        PlayerPrefs.SetInt("skinState2", 1);
        Engine.Load(1);
        Do("wait 0.1", "click CharacterManager.PlayGame 3", "wait 0.1");
        Assert.Contains("Ads: banner BOTTOM SmartBanner", Output);
        Assert.Contains("Scene Game", Output);
        Assert.Equal("cube2", Find("Player").GetComponent<SpriteRenderer>().sprite.name);
    }
}
