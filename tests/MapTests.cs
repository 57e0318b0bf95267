/*
 * Checks the level map and the level board through the host. Tests seed the unlock prefs, open the
 * map from Title and click level buttons. They read each button's sprite, the star clones and
 * where levelinfo stands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : HostTest
{
    /// <summary>
    /// Builds a nine-digit string from the last character of each level button's sprite name,
    /// levels 1 to 9 in order.
    /// </summary>
    static string Sprites() => string.Concat(Enumerable.Range(1, 9).Select(level =>
        GameObject.Find(level + "").transform.FindChild("imgLEVEL").GetComponent<SpriteRenderer>().sprite.name[^1]));

    static GameObject[] Stars() => GameObject.all.Where(g => g.name == "starParticles(Clone)").ToArray();

    [Fact]
    public void Map_paints_the_levels_and_bursts_stars_once_at_the_newly_unlocked_one()
    {
        PlayerPrefs.SetInt("UNLOCKED", 7);
        PlayerPrefs.SetInt("UNLOCKED_PREVIOUS", 6);
        PlayerPrefs.SetInt("COMPLETED", 5);
        Run("click PlayButton");
        Assert.Equal("000002133", Sprites());
        // Ten star clones burst at button 7, at y 7 and depth 9.
        Assert.Equal(10, Stars().Length);
        Assert.All(Stars(), star => Assert.Equal(new Vector3(0, 7, 9), star.transform.position));

        // Escape leaves the map for Title; reopening the map shows no stars, because level 7 was
        // already announced.
        Run("key Escape", "click PlayButton");
        Assert.Empty(Stars());
    }

    [Fact]
    public void Level_board_opens_for_an_unlocked_level_only_and_plays_it_or_goes_back()
    {
        Run("click PlayButton", "click 2");
        // Level 2 is still locked with the fresh prefs, so the board stays hidden.
        Assert.Equal(Hidden, At("levelinfo"));

        Run("click 1");
        Assert.Equal(new Vector3(0, 0, 8), At("levelinfo"));
        Assert.Equal(new[] { "Level 1", "   Score 500 points", "   No time limit", "   No jellies to clear" },
            Enumerable.Range(0, 4).Select(i => Text("txtPieces" + i)));
        Run("click BackLevel");
        Assert.Equal(Hidden, At("levelinfo"));

        Run("click 1", "click PlayLevel");
        Assert.Equal(1, PlayerPrefs.GetInt("CURRENTLEVEL"));
        Assert.Equal("Level 1", Scene);
    }

    [Fact]
    public void Quick_view_shows_the_goals_and_hides_after_four_seconds()
    {
        // Called directly, without a click.
        infoboard.instance.ShowLevelQuick(3);
        Assert.Equal("   Score 1000 points", Text("txtPieces1"));
        Run("wait 3.5");
        Assert.Equal(Prompt, At("levelinfo"));
        Run("wait 0.5");
        Assert.Equal(Hidden, At("levelinfo"));
    }

    [Fact]
    public void Back_leads_to_the_map_and_escape_on_the_map_to_title()
    {
        Play(1);
        Run("click BackButton");
        Assert.Equal("Main Menu", Scene);
        Host.Load("Game Over");
        Run("key Escape");
        Assert.Equal("Main Menu", Scene);
        Run("key Escape");
        Assert.Equal("Title", Scene);
    }
}
