/*
 * Covers the Title scene: first-run seeding of prefs, quitting, the rate prompt's schedule and the
 * Play button. HostTest's constructor has already loaded Title once. TitleLoads reports each
 * further load as P or -.
 */
using UnityEngine;
using Xunit;

public class TitleTests : HostTest
{
    [Fact]
    public void First_run_wipes_and_seeds_the_prefs_and_a_later_load_wipes_nothing()
    {
        // With no UNLOCKED pref set, the load counts as a first run, and the planted Score is
        // wiped.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Score", 700);
        Host.Load("Title");
        Assert.False(PlayerPrefs.HasKey("Score"));
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("UNLOCKED"), PlayerPrefs.GetInt("UNLOCKED_PREVIOUS"), PlayerPrefs.GetInt("COMPLETED")));
        Assert.Equal(("TRUE", "TRUE"), (PlayerPrefs.GetString("NEWMAP"), PlayerPrefs.GetString("FLIP_AD")));

        // Once seeded, a later Title load keeps the values set after the first run.
        PlayerPrefs.SetInt("Score", 700);
        PlayerPrefs.SetInt("UNLOCKED", 4);
        Host.Load("Title");
        Assert.Equal((700, 4), (PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("UNLOCKED")));
    }

    [Theory]
    [InlineData("click ExitButton")]
    [InlineData("key Escape")]
    public void Exit_button_or_escape_quits(string exit)
    {
        Run(exit);
        Assert.True(Application.quitting);
    }

    [Fact]
    public void Rate_prompt_shows_on_the_third_title_load_then_every_second()
    {
        Assert.Equal(Hidden, At("levelinfo"));
        // The constructor made load 1, so these are loads 2 to 5, and the prompt shows on loads 3
        // and 5.
        Assert.Equal("-P-P", TitleLoads(4));
    }

    [Fact]
    public void Rate_timer_99_never_prompts()
    {
        PlayerPrefs.SetInt("RATE_TIMER", 99);
        Assert.Equal("----", TitleLoads(4));
    }

    [Theory]
    [InlineData("btnRateNow", "----")]
    [InlineData("btnRateLater", "---P")]
    [InlineData("btnRateNever", "----")]
    public void Rate_buttons_hide_the_prompt_and_set_when_it_comes_back(string button, string nextLoads)
    {
        // Load 3 shows the prompt, which the button then answers.
        Assert.Equal("-P", TitleLoads(2));
        var printed = Run("click " + button);
        Assert.Equal(Hidden, At("levelinfo"));
        Assert.Equal(button == "btnRateNow", printed.Contains("open market://details?id="));
        // These are loads 4 to 7: after Later, the prompt returns on load 7, while Now and Never
        // stop it.
        Assert.Equal(nextLoads, TitleLoads(4));
    }

    [Fact]
    public void Play_button_opens_the_level_map()
    {
        PlayerPrefs.SetInt("Level", 4);
        Run("click PlayButton");
        // Opening the map resets the Level pref to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void Analytics_holder_is_the_last_one_to_wake()
    {
        var kept = GameObject.Find("KeepAlive");
        Assert.Same(kept.GetComponent<GoogleAnalyticsGRAFT>(), GoogleAnalyticsGRAFT.instance);
        Assert.Same(kept.GetComponent<GoogleAnalyticsV3>(), GoogleAnalyticsGRAFT.instance.googleAnalytics);

        // An analytics holder woken later replaces the static instance.
        var later = new GameObject("later").AddComponent<GoogleAnalyticsGRAFT>();
        later.gameObject.SendMessage("Awake");
        Assert.Same(later, GoogleAnalyticsGRAFT.instance);
    }
}
