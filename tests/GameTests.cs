/*
 * Plays the game scene frame by frame and checks scoring, the best score, pause on the back key
 * and a long run that recycles roads and patterns. State goes in through the prefs store and the
 * scene's objects and is read back from text meshes, audio sources and printed lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GameTests : SceneTest
{
    static int Score()
    {
        // Reads the number after the "Score: " prefix, so "Score: 29" gives 29.
        return int.Parse(Find<TextMesh>("Score").text.Substring("Score: ".Length));
    }

    [Fact]
    public void RunScoresNearMissesAndEndsAtAnObstacle()
    {
        // Seeded before the scene loads, so the Best label shows 42.
        PlayerPrefs.SetInt("TGHighScore0Score", 42);
        Scenes.Game();
        Host.Run(130);

        Assert.Equal("Best: 42", Find<TextMesh>("Best").text);
        // The eighth tick came just past the first pattern's obstacles on tracks 1 and 3.
        Assert.Equal(2, Host.Scene().Count(o => o.name == "GoldCoin"));
        Host.Run(14);
        Assert.Equal(9 + 20, Score());
        Assert.True(Find<AudioSource>("GameController").isPlaying);

        Host.Run(600);
        Assert.True(Printed("LoadLevel HighScores"));
        // The saved score is compared with >= because the label is read after the run has ended.
        Assert.True(PlayerPrefs.GetInt("CurrentScore", 0) >= Score());
        Assert.Equal(1, PlayerPrefs.GetInt("ShowReplay", 0));
        Assert.False(Find<AudioSource>("GameController").isPlaying);
    }

    [Theory]
    [InlineData(-3f)]
    [InlineData(3f)]
    [InlineData(null)]
    public void BackKeyPausesTheRunUntilTheDialogCloses(float? buttonX)
    {
        Scenes.Game();
        Host.Run(30);
        Back();
        Transform player = GameObject.Find("Player").transform;
        float pausedAt = player.position.x;
        Host.Run(30);
        Assert.Equal(pausedAt, player.position.x);
        Assert.NotNull(GameObject.Find("RatingScreen"));

        if (buttonX.HasValue)
            Tap(buttonX.Value, -2);
        else
            Back();
        Host.Run(20);
        Assert.Null(GameObject.Find("RatingScreen"));
        Assert.True(player.position.x > pausedAt);
        // Only the tap at x 3 opens the rating URL; the tap at -3 and the back key close the
        // dialog without opening it.
        Assert.Equal(buttonX == 3, Printed("OpenURL " + Utilities.RATING_URL));
    }

    [Fact]
    public void LongRunRecyclesRoadsAndPatternsThroughTheWholeSequence()
    {
        Scenes.Game();
        // With the player's collider disabled nothing can stop the run, so 3000 frames go through
        // the whole pattern sequence.
        Find<Collider>("Player").enabled = false;
        Host.Run(3000);

        float x = GameObject.Find("Player").transform.position.x;
        Assert.Contains(Host.Scene(), o => o.name == "Road" && System.Math.Abs(o.transform.position.x - x) < 10);
        Assert.Contains(Host.Scene(), o => o.name == "Obstacle" && o.transform.position.x > x);
        // Patterns are recycled, so between one and three of them exist at a time however long the
        // run is.
        Assert.InRange(Host.Scene().Count(o => o.name.StartsWith("Pattern")), 1, 3);
        Assert.False(Printed("LoadLevel HighScores"));
    }
}
