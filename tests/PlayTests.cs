/*
 * Drives the scene through Scene.Do commands as a player would, then checks the board, scores,
 * pools and HUD texts. Each test starts from Board.Fresh or Board.Play. Several build a second
 * Scene to check what carries over from the first. That works because PlayerPrefs lives in a file
 * and Runner.Clear destroys the earlier objects.
 */
using System.Linq;
using Xunit;

public class PlayTests
{
    [Fact]
    public void ANewSurvivalBoardIsDealtWithStonesAndItsHud()
    {
        // A 14 by 14 survival deal has no empty cell, 14 stones, and an active box and back for
        // each of the 196 cells.
        Scene scene = Board.Fresh();
        scene.Do("survival");
        Assert.False(UIStart.instance.gameObject.activeSelf);
        Assert.True(UIIngame.instance.ClassicAndSurvivalMenu.activeSelf && UIClassicAndSurvival.instance.survival.gameObject.activeSelf);
        Assert.Equal("0", UIClassicAndSurvival.instance.scoreText.text);
        Assert.DoesNotContain('.', string.Concat(Board.Rows(14, 14)));
        Assert.Equal(14, string.Concat(Board.Rows(14, 14)).Count(cell => cell == '#'));
        Assert.Equal(196, Board.Active(BoxPool.Pool.transform));
        Assert.Equal(196, Board.Active(BackPool.Pool.transform));
    }

    [Fact]
    public void AGroupBreaksAndTheBoxesAboveFallALoneBoxDoesNothing()
    {
        Scene scene = Board.Play(GameMode.Casual, "B....", "G....", "RRGYY");
        // Tapping (1, 0) breaks the two R at the bottom for 20 points and two effects, and the G
        // and B above column 0 fall one row.
        scene.Do("tap 1 0");
        Assert.Equal(new[] { ".....", "B....", "G.GYY" }, Board.Rows(5, 3));
        Assert.Equal(20, ControlGame.instance.score);
        Assert.Equal(2, Board.Active(EffectPool.Pool.transform));

        // (0, 0) is now a G with no same-colored neighbor, so nothing is marked to break and the
        // board stays.
        scene.Do("tap 0 0");
        Assert.Empty(ControlGame.instance.BreakField);
        Assert.Equal(new[] { ".....", "B....", "G.GYY" }, Board.Rows(5, 3));
        // Three seconds later, the break effects have been despawned.
        scene.Do("wait 3");
        Assert.Equal(0, Board.Active(EffectPool.Pool.transform));
    }

    [Fact]
    public void TheBoardScoreAndCoinsResumeOnTheNextStart()
    {
        Scene scene = Board.Play(GameMode.Casual, "B....", "G....", "RRGYY");
        scene.Do("tap 1 0");
        // The video and a one-second wait add 10 coins, which are saved to PlayerPrefs.
        scene.Do("video");
        scene.Do("wait 1");

        // Zeroing the in-memory coins shows that the next Scene reads them back from what was
        // saved, along with the board and score.
        GameManager.coin = 0;
        scene = new Scene();
        scene.Do("casual");
        Assert.Equal(10, GameManager.coin);
        Assert.Equal(new[] { ".....", "B....", "G.GYY" }, Board.Rows(5, 3));
        Assert.Equal("2 0", UICasual.instance.scoreText.text);
        Assert.Equal("1000", UICasual.instance.targetText.text);
    }

    [Fact]
    public void ComboPopUpShowsTheTierOfTheBreak()
    {
        Scene scene = Board.Play(GameMode.Classic, "YY.......", "RRRRRRRRR");
        // Breaking the nine R in one tap shows the Combo3 sprite and plays the Combo3 clip through
        // a spawned sound.
        scene.Do("tap 0 0");
        Assert.True(UIIngame.instance.coolImage.gameObject.activeSelf);
        Assert.Equal("Combo3", UIIngame.instance.coolImage.sprite.name);
        Assert.Equal("Combo3", SoundPool.soundPool.GetComponentInChildren<UnityEngine.AudioSource>().clip.name);
        scene.Do("wait 2");
        Assert.False(UIIngame.instance.coolImage.gameObject.activeSelf);

        // After the fall, the two Y lie at (0, 0) and (1, 0); breaking just those two shows no
        // combo.
        scene.Do("tap 0 0");
        Assert.False(UIIngame.instance.coolImage.gameObject.activeSelf);
    }

    [Fact]
    public void StonesCountDownBesideABreakAreSavedAndLeaveAtZero()
    {
        Scene scene = Board.Play(GameMode.Survival, "B....", "G....", "GR...", "2R.YY");
        // The R pair at x = 1 breaks beside the stone at (0, 0), whose count drops to 1.
        scene.Do("tap 1 0");
        Assert.Equal(1, BoxPool.Pool.GetComponentInChildren<ControlStoneBox>().value);

        // A new survival Scene restores the board with the stone and its count.
        scene = new Scene();
        scene.Do("survival");
        Assert.Equal(new[] { "B....", "G....", "G....", "#..YY" }, Board.Rows(5, 4));
        Assert.Equal(1, BoxPool.Pool.GetComponentInChildren<ControlStoneBox>().value);
        // Breaking the two G above the stone takes its count to 0, so the stone leaves both the
        // board and the survival stone list.
        scene.Do("tap 0 1");
        Assert.Equal(new[] { ".....", "B..YY" }, Board.Rows(5, 2));
        Assert.Empty(SurvivalGameManager.instance.GetListStone());
    }

    [Fact]
    public void ItemsArePaidInCoinsAndDroppedWhenTheCoinsAreTooFew()
    {
        Scene scene = Board.Play(GameMode.Casual, "GB...", "RYYP.");
        // 60 coins pay exactly for Break (20), Change1 (10) and Change9 (30).
        GameManager.coin = 60;
        scene.Do("item 1");
        // Break removes just the tapped R, scoring 5, and the G above falls into its place.
        scene.Do("tap 0 0");
        Assert.Equal(new[] { ".B...", "GYYP." }, Board.Rows(5, 2));
        Assert.Equal(5, ControlGame.instance.score);

        scene.Do("item 0");
        // Change1 recolors the tapped box to a color other than its own, read back as color.
        scene.Do("tap 0 0");
        char color = Board.Rows(1, 1)[0][0];
        Assert.NotEqual('G', color);

        scene.Do("item 2");
        // Change9 gives that color to the tapped box and the boxes around it, spending the last
        // coins.
        scene.Do("tap 0 0");
        Assert.Equal(new[] { "." + color + "...", $"{color}{color}YP." }, Board.Rows(5, 2));
        Assert.Equal(0, GameManager.coin);

        // With no coins left, the item is dropped: the tap changes nothing and spawns no effect.
        scene.Do("item 2");
        scene.Do("tap 2 0");
        Assert.Equal(new[] { "." + color + "...", $"{color}{color}YP." }, Board.Rows(5, 2));
        Assert.False(ControlItem.instance.isUseItem);
        Assert.Equal(0, Board.Active(EffectPool.Pool.transform));
    }

    [Fact]
    public void UnderTheTargetCasualIsLostAndClassicIsOver()
    {
        Scene scene = Board.Play(GameMode.Casual, "RRG");
        // RR scores 20, under the level-1 target, so casual is lost with a new best of 20, and
        // score and level are reset.
        scene.Do("tap 0 0");
        Assert.True(UIIngame.instance.lostMenu.activeSelf && UIIngame.instance.highScoreImage.gameObject.activeSelf);
        Assert.Equal(20, CasualGameManager.instance.GetBest());
        Assert.Equal("20", UICasual.instance.bestText.text);
        Assert.Equal(0, CasualGameManager.instance.GetScore());
        Assert.Equal(1, CasualGameManager.instance.GetLevel());

        // A classic best of 100 beats the 20 scored here, so the game-over menu shows without a
        // new high score.
        ClassicGameManager.instance.best = 100;
        Board.Lay(ClassicGameManager.instance, "RRG");
        scene.Do("classic");
        scene.Do("tap 0 0");
        Assert.True(UIIngame.instance.gameOverMenu.activeSelf);
        Assert.False(UIIngame.instance.highScoreImage.gameObject.activeSelf);
        Assert.Equal("20", UIIngame.instance.GameOverScoreText.text);
        Assert.Equal("100", UIIngame.instance.GameOverBestText.text);

        // Playing classic again closes the menu and deals a full 14 by 14 board from a score of 0.
        scene.Do("classic");
        Assert.False(UIIngame.instance.gameOverMenu.activeSelf);
        Assert.Equal(0, ControlGame.instance.score);
        Assert.DoesNotContain('.', string.Concat(Board.Rows(14, 14)));
    }

    [Theory]
    [InlineData(1980, "RRG")]
    [InlineData(0, "YY........", "GRGRGRGRGR", "RGRGRGRGRG")]
    public void AtTheTargetCasualWinsTheLevelWithABonusNotBelowZero(int bonus, params string[] rows)
    {
        Scene scene = Board.Fresh();
        // From 990, the pair's 20 points reach the 1000 target. The bonus is 1980 when one box is
        // left and 0 when many remain. Level 2 then targets 2000 on a fresh 10 by 10 board.
        CasualGameManager.instance.score = 990;
        Board.Lay(CasualGameManager.instance, rows);
        scene.Do("casual");
        // The tap hits the top row, where the pair lies in both cases.
        scene.Do("tap 0 " + (rows.Length - 1));
        Assert.Equal(bonus.ToString(), UIIngame.instance.bonusText.text);
        Assert.Equal(1010 + bonus, ControlGame.instance.score);
        Assert.Equal(10, GameManager.coin);
        Assert.Equal(2, CasualGameManager.instance.GetLevel());
        Assert.Equal(2000, ControlGame.instance.target);
        Assert.DoesNotContain('.', string.Concat(Board.Rows(10, 10)));
    }
}
