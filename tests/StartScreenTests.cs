/*
 * Tests of the start screen, driven through Board.Fresh, Scene.Do and PlayerPrefs. They cover
 * first-run seeding of the stores, the daily gift and its timing, the leaderboard, the audio
 * toggles and the rewarded video.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests
{
    [Fact]
    public void FirstRunSeedsTheStoresAndTheGiftShowsADayAfterTheLastClaim()
    {
        Board.Fresh();
        // A first run seeds ten casual map entries, a survival map whose row 13 holds 14 cells,
        // and an open gift panel.
        Assert.Equal(10, CasualGameManager.instance.map.Count);
        Assert.Equal(14, SurvivalGameManager.instance.GetMap()[13].Count);
        Assert.True(UIStart.instance.Gift.activeSelf);

        PlayerPrefs.SetInt("Coin", 50);
        // A store's first run under a new key keeps the coins that every mode shares.
        CasualGameManager.instance.FirstTimePlay("NewCasual");
        ClassicGameManager.instance.FirstTimePlay("NewClassic");
        SurvivalGameManager.instance.FirstTimePlay("NewSurvival");
        // A claim 23 hours ago keeps the gift hidden on the next Scene; a claim a day and a minute
        // ago shows it again.
        GameManager.time = DateTime.Now.AddHours(-23);
        GameManager.SetTime();
        new Scene();
        Assert.Equal(50, GameManager.coin);
        Assert.False(UIStart.instance.Gift.activeSelf);

        GameManager.time = DateTime.Now.AddDays(-1).AddMinutes(-1);
        GameManager.SetTime();
        new Scene();
        Assert.True(UIStart.instance.Gift.activeSelf);
    }

    [Fact]
    public void ClaimingAGiftAddsItsCoinsAndClosesThePanel()
    {
        Scene scene = Board.Fresh();
        // Claiming gift 1 adds 70 to 130 coins, saves them, stamps the claim time as now and plays
        // the DailyReward clip.
        scene.Do("gift 1");
        Assert.InRange(GameManager.coin, 70, 130);
        Assert.Equal(GameManager.coin, PlayerPrefs.GetInt("Coin"));
        Assert.InRange((DateTime.Now - GameManager.GetTime()).TotalSeconds, 0, 5);
        Assert.Equal("DailyReward", SoundPool.soundPool.GetComponentInChildren<AudioSource>().clip.name);

        int coin = GameManager.coin;
        // Further taps give no coins. A second later, gift 0 is hidden, gift 1 is still active and
        // the panel is closed.
        scene.Do("gift 0");
        scene.Do("gift 1");
        Assert.Equal(coin, GameManager.coin);
        scene.Do("wait 1");
        Assert.False(scene.gifts.GetChild(0).gameObject.activeSelf);
        Assert.True(scene.gifts.GetChild(1).gameObject.activeSelf);
        Assert.False(UIStart.instance.Gift.activeSelf);
    }

    [Fact]
    public void FirstLeaderboardTapSignsInAndPostsTheBestsLaterTapsShowThem()
    {
        Scene scene = Board.Fresh();
        ClassicGameManager.instance.best = 250;
        ClassicGameManager.instance.SetBest();
        scene.Do("leaderboard");
        // The first tap records a sign-in under the Login key.
        Assert.Equal(1, PlayerPrefs.GetInt("Login"));

        // The second tap writes to the console, so Console.Out is swapped to capture it and then
        // restored at once.
        TextWriter console = Console.Out;
        StringWriter shown = new StringWriter();
        Console.SetOut(shown);
        scene.Do("leaderboard");
        Console.SetOut(console);
        Assert.Contains("leaderboard_classic: 250", shown.ToString());
    }

    [Fact]
    public void MusicAndSoundToggleOffAndOn()
    {
        Scene scene = Board.Fresh();
        // Each toggle flips its sprite between Off and On; music also stops and hides the song,
        // and sound hides the sound pool.
        scene.Do("music");
        Assert.Equal("Off", scene.music.GetComponent<Image>().sprite.name);
        Assert.False(scene.song.isPlaying || scene.song.gameObject.activeSelf);
        scene.Do("music");
        Assert.Equal("On", scene.music.GetComponent<Image>().sprite.name);
        Assert.True(scene.song.isPlaying && scene.song.gameObject.activeSelf);

        scene.Do("sound");
        Assert.Equal("Off", scene.sound.GetComponent<Image>().sprite.name);
        Assert.False(SoundPool.soundPool.gameObject.activeSelf);
        scene.Do("sound");
        Assert.True(SoundPool.soundPool.gameObject.activeSelf);
    }

    [Fact]
    public void RewardedVideoAddsTenCoinsAfterHalfASecond()
    {
        Scene scene = Board.Fresh();
        // On the start screen, the video command is ignored.
        scene.Do("video");
        scene.Do("wait 1");
        Assert.Equal(0, GameManager.coin);

        scene.Do("casual");
        // In casual, the reward pop-up shows at once, and the 10 coins land only after half a
        // second (16 frames) has passed.
        scene.Do("video");
        Assert.True(UICasual.instance.rewardCoin.activeSelf);
        Assert.Equal(0, GameManager.coin);
        scene.Do("wait 0.5");
        Assert.False(UICasual.instance.rewardCoin.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("10", UICasual.instance.coinText.text);
    }
}
