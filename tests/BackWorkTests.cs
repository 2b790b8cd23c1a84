/*
 * Checks that a sprite-sheet loader reports a missing sheet, still loads the sheet listed after a
 * broken one, and answers unknown names or sheets with an empty rect or zero size.
 */
using UnityEngine;
using Xunit;

public class BackWorkTests : SceneTest
{
    [Fact]
    public void SheetsAfterAMissingOrBrokenOneLoadAndAnswerLookups()
    {
        Scenes.Menu();
        BackWork sprites = Find<BackWork>("Sprites");
        // Set before the first frame, so loading sees the three names in this order.
        sprites.atlasJSONs = new[] { "Missing", "Broken", "Sprites" };
        Host.Run(1);

        Assert.True(Printed("Missing not found or not readable"));
        Assert.Equal(new Rect(128, 0, 64, 64), sprites.GetRectFor("sound_on.png", "Sprites"));
        Assert.Equal(new Vector2(256, 64), sprites.GetMetaDataFor("Sprites"));
        Assert.Equal(new Rect(0, 0, 0, 0), sprites.GetRectFor("play.png", "Broken"));
        Assert.Equal(new Rect(0, 0, 0, 0), sprites.GetRectFor("unknown.png", "Sprites"));
        Assert.Equal(Vector2.zero, sprites.GetMetaDataFor("Missing"));
    }
}
