/*
 * Plays single levels through the host. Each test seeds prefs, loads a level with Play and feeds
 * score, jelly, no-moves and wait events. It then checks the bars, the Game Over scene and the
 * prefs that a win or loss leaves. Inline event lists joined with ';' are split into separate host
 * events.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : HostTest
{
    /// <summary>
    /// A bar's fill is its x scale.
    /// </summary>
    static float Bar(string name) => GameObject.Find(name).transform.localScale.x;

    [Fact]
    public void Level_reads_its_goals_runs_its_bars_and_stores_a_win_that_unlocks_the_next()
    {
        PlayerPrefs.SetInt("UNLOCKED", 4);
        Play(4);
        // Level 4's goals lift the score jar and its text to y 25 and leave the timer and hate
        // jars at 0.
        Assert.Equal((25f, 25f, 0f, 0f), (At("scoreJar").y, At("scoreTxt").y, At("timerJar").y, At("hateJar").y));

        Run("wait 49");
        Assert.Equal(0.5f, Bar("timerBar"));
        Run("score 300", "jellies 3");
        Assert.Equal(0.2f, Bar("hateBar"));

        // Clearing the jellies and then letting the clock run out wins the level.
        Run("jellies 0", "wait 46");
        Assert.Equal("Game Over", Scene);
        Assert.Equal((300, "TRUE"), (PlayerPrefs.GetInt("Score"), PlayerPrefs.GetString("WINNER")));
        // A win at the highest unlocked level raises UNLOCKED to 5 and records 4 as the previous
        // and the completed level.
        Assert.Equal((5, 4, 4), (PlayerPrefs.GetInt("UNLOCKED"), PlayerPrefs.GetInt("UNLOCKED_PREVIOUS"), PlayerPrefs.GetInt("COMPLETED")));
    }

    [Theory]
    [InlineData(1, "score 500", "TRUE")]
    [InlineData(1, "nomoves", "FALSE")]
    [InlineData(2, "score 300;jellies 0", "TRUE")]
    [InlineData(2, "nomoves", "FALSE")]
    [InlineData(3, "score 1000;wait 64", "TRUE")]
    [InlineData(3, "score 900;wait 64", "FALSE")]
    [InlineData(4, "score 300;jellies 0", "TRUE")]
    [InlineData(4, "wait 94", "FALSE")]
    [InlineData(5, "score 1500;jellies 0", "TRUE")]
    [InlineData(5, "score 1500;nomoves", "FALSE")]
    [InlineData(6, "score 2000;jellies 0", "TRUE")]
    [InlineData(6, "score 2000;wait 124", "FALSE")]
    public void Each_level_type_wins_and_loses_by_its_own_rule(int level, string events, string winner)
    {
        Play(level);
        Run(events.Split(';'));
        // One more second lets the requested load happen, so Game Over is the scene and its result
        // prefs are set.
        Run("wait 1");
        Assert.Equal("Game Over", Scene);
        Assert.Equal(winner, PlayerPrefs.GetString("WINNER"));
    }

    [Theory]
    [InlineData(1, 3, "score 500")]
    [InlineData(9, 9, "score 4000;jellies 0;wait 154")]
    public void A_win_below_the_highest_unlocked_or_at_the_end_unlocks_nothing(int level, int unlocked, string events)
    {
        // Level 1 is below 3 unlocked levels, and level 9 is the last playable one, so UNLOCKED
        // must stay as it was.
        PlayerPrefs.SetInt("UNLOCKED", unlocked);
        Play(level);
        Run(events.Split(';'));
        Run("wait 1");
        Assert.Equal("TRUE", PlayerPrefs.GetString("WINNER"));
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UNLOCKED"));
    }

    [Fact]
    public void Survival_reload_keeps_score_and_time_while_a_stale_no_moves_flag_ends_nothing()
    {
        Play(8);
        Run("score 700", "wait 10", "nomoves");
        Assert.Equal("Level 8", Scene);
        Assert.Equal("700", Text("Score Text"));
        Assert.Equal((300f, 293.875f), (GameType.instance.timer, GameType.instance.timeLeft));

        // The flag is set before the load, and Level 1 still runs a second later.
        PlayerPrefs.SetString("NOMOVES", "TRUE");
        Play(1);
        Run("wait 1");
        Assert.Equal("Level 1", Scene);

        Run("nomoves", "wait 1");
        Play(8);
        Assert.Equal(304f, GameType.instance.timeLeft);
    }

    [Fact]
    public void Bonus_time_adds_ten_seconds_a_use_until_none_are_left()
    {
        Play(3);
        // Each of the three uses plays the click sound.
        var printed = Run("click timePLUS", "click timePLUS", "click timePLUS");
        Assert.Equal(3, Regex.Matches(printed, "play buttonClick").Count);
        // Level 3's 64 seconds, plus 10 for each of 3 uses, minus one 0.125-second frame per click
        // event.
        Assert.Equal((64 + 30 - 3 * 0.125f, "0"), (GameType.instance.timeLeft, Text("timePLUStxt")));

        // A fourth use adds no time and plays no sound; only the event's frame passes.
        printed = Run("click timePLUS");
        Assert.DoesNotContain("play buttonClick", printed);
        Assert.Equal((64 + 30 - 4 * 0.125f, "0"), (GameType.instance.timeLeft, Text("timePLUStxt")));
    }

    [Fact]
    public void Game_over_shows_the_win_plaque_and_the_score_of_level_one_won_at_its_minimum()
    {
        Play(1);
        Run("score 500", "wait 1");
        Assert.Equal("Game Over", Scene);
        // The win plaque, plaque1, is moved to plaque3's place at x 0.
        Assert.Equal(At("plaque3"), At("plaque1"));
        Assert.Equal(("500", ""), (Text("txtScore"), Text("txtMsg")));
    }

    [Theory]
    [InlineData(8, "TRUE", "FALSE", "plaque0", "")]
    [InlineData(1, "FALSE", "TRUE", "plaque2", "No valid moves left")]
    public void Game_over_moves_the_survival_or_the_loss_plaque_and_tells_of_no_moves(int level, string winner, string noMoves, string plaque, string message)
    {
        // Loads Game Over directly from seeded prefs, without playing a level.
        PlayerPrefs.SetInt("CURRENTLEVEL", level);
        PlayerPrefs.SetString("WINNER", winner);
        PlayerPrefs.SetString("NOMOVES", noMoves);
        Host.Load("Game Over");
        Assert.Equal(At("plaque3"), At(plaque));
        Assert.Equal(message, Text("txtMsg"));
    }
}
