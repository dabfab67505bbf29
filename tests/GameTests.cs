/*
 * Drives the game scene through the tutorial, a full run, path generation, a gem pickup and
 * quitting. Load writes the mode before loading, then caches the GameManager and the player's
 * Rigidbody. RunUntil steps the engine until a condition holds, stopping at 6000 frames and then
 * asserting, so a stuck run fails instead of hanging. Blocks returns the active objects named Path
 * in engine order, and the path test depends on that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    private GameManager game;
    private Rigidbody player;

    private void Load(int mode)
    {
        // In these tests 1 runs the tutorial and 0 a normal game.
        PlayerPrefs.SetInt("mode", mode);
        Engine.Load(2);
        game = Find("GameManager").GetComponent<GameManager>();
        player = Find("Player").GetComponent<Rigidbody>();
    }

    private void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 6000 && !done(); frame++)
        {
            Engine.Step();
        }
        Assert.True(done());
    }

    private static List<GameObject> Blocks()
    {
        return Engine.objects.Where(o => o.name == "Path" && o.activeInHierarchy).ToList();
    }

    [Fact]
    public void TutorialTurnsSevenTimesThenStartsAGame()
    {
        Load(1);
        Do("wait 2.1");
        Assert.True(Find("tutorialPanel").activeSelf);
        Do("wait 3.5");
        // The player first moves straight left at speed 3, then diagonally down-left, where 2.12
        // is about 3 divided by the square root of two, so the speed stays 3.
        Assert.Equal(-3, player.velocity.x, 1);
        Assert.Equal(0, player.velocity.y, 1);
        Do("wait 3");
        Assert.Equal(-2.12, player.velocity.x, 1);
        Assert.Equal(-2.12, player.velocity.y, 1);
        Do("wait 1");
        Assert.Equal(0, player.velocity.x);
        Assert.Single(Blocks());
        Assert.DoesNotContain("hereeeee", Output);
        Do("wait 1");
        // Ending the tutorial stores mode 2 and starts the fade that leads into a game.
        Assert.Equal(2, PlayerPrefs.GetInt("mode"));
        Assert.Equal(GameManager.GameState.menuFadeOutGame, Find("GameManager").GetComponent<GameManager>().gameState);
    }

    [Fact]
    public void GameRunsUntilThePlayerLeavesThePathThenReturnsToTheMenu()
    {
        Load(0);
        Do("wait 2.1");
        Assert.Equal(GameManager.GameState.game, game.gameState);
        // A normal run starts diagonally up-left, with y equal to minus x and positive.
        Assert.Equal(-player.velocity.x, player.velocity.y, 3);
        Assert.True(player.velocity.y > 0);
        ScoreManager score = Find("Managers").GetComponent<ScoreManager>();
        RunUntil(() => score.getScore() == 2);
        // A short tap at score 2 turns the player straight left, which leads to game over.
        Do("hold", "wait 0.05", "release", "wait 0.05");
        Assert.Equal(-3, player.velocity.x, 1);
        Assert.Equal(0, player.velocity.y, 1);
        RunUntil(() => game.gameState == GameManager.GameState.gameOver);
        Assert.Equal(score.getScore(), PlayerPrefs.GetInt("HiScore"));
        Do("wait 0.5");
        Assert.Equal(0, player.velocity.x);
        // The banner hides between 0.5 and 1.1 seconds after game over, and adam goes from 0 to 1
        // with no interstitial.
        Assert.DoesNotContain("Ads: banner hidden", Output);
        Do("wait 0.6");
        Assert.Contains("Ads: banner hidden", Output);
        Assert.Equal(1, PlayerPrefs.GetInt("adam"));
        Assert.DoesNotContain("Ads: interstitial", Output);
        PlayerPrefs.SetInt("coins", 7);
        Do("wait 2.1");
        Assert.Equal(GameManager.GameState.menu, game.gameState);
        Assert.Equal(PlayerPrefs.GetInt("HiScore").ToString(), Find("menuHiScoreText").GetComponent<Text>().text);
        Assert.Equal("7", Find("menuTotalGems").GetComponent<Text>().text);
        Do("click GameManager.playClicked", "wait 2.1");
        Assert.Equal(GameManager.GameState.game, game.gameState);
    }

    [Fact]
    public void InterstitialShowsWhenAdamIsTwo()
    {
        // With adam already at 2, game over shows an interstitial and leaves adam at 2.
        PlayerPrefs.SetInt("adam", 2);
        Load(0);
        RunUntil(() => game.gameState == GameManager.GameState.gameOverFadeOut);
        Assert.Contains("Ads: interstitial", Output);
        Assert.Equal(2, PlayerPrefs.GetInt("adam"));
    }

    [Fact]
    public void PathStartsLeftKeepsTenBlocksAndCarriesGems()
    {
        Load(0);
        Do("wait 2.3");
        List<GameObject> blocks = Blocks();
        Assert.Equal(10, blocks.Count);
        // Block 0 has no children, block 1 sits at x -6, and each later block holds one to six
        // children.
        Assert.Equal(-6, blocks[1].transform.position.x);
        Assert.All(blocks.Skip(1), b => Assert.InRange(b.transform.Cast<Transform>().Count(), 1, 6));
        Assert.Empty(blocks[0].transform);
        // After the first block passes y 0, exactly ten blocks are still active.
        RunUntil(() => blocks[0].transform.position.y > 0);
        Assert.Equal(10, Blocks().Count);
    }

    [Fact]
    public void GemAddsOneCoinOnce()
    {
        Load(0);
        Do("wait 2.3");
        GameObject gem = GameObject.FindGameObjectsWithTag("Gem")[0];
        gem.transform.position = player.transform.position;
        Do("wait 0.5");
        Assert.False(gem.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void EscapeInTheMenuQuits()
    {
        Load(0);
        Do("wait 2.1", "key Escape", "wait 0.1");
        // Escape during play does nothing; only in the menu state does it quit.
        Assert.False(Engine.quit);
        RunUntil(() => game.gameState == GameManager.GameState.menu);
        Do("key Escape", "wait 0.1");
        Assert.True(Engine.quit);
    }
}
