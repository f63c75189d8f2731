/*
 * Plays rounds on built levels and checks the level choice, the star cycle, the score bars and the
 * results screen through GameData and scene objects. Tests build a level with scene.levelSelect
 * and step frames. Instead of moving players, they set GameData.playerPoints or call CollectedStar
 * directly. Player index 0 is Player 1 and index 1 is Player 2, as the particle and text names
 * show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : SceneTest
{
    /// <summary>
    /// Expected colour of a star slot not yet earned; it is compared exactly with Equal.
    /// </summary>
    private static readonly Color Inactive = new Color(255, 255, 255, 0.25f);

    [Fact]
    public void ChosenLevelIsBuiltBehindItsBackgroundAndPreselectedNextTime()
    {
        // ChangeLevel counts from 0, so 2 builds Level 3, shows only the third background and
        // makes Level 3 the item selected next time.
        scene.levelSelect.ChangeLevel(2);
        scene.levelSelect.CreateLevel();
        Assert.NotNull(GameObject.Find("Level 3(Clone)"));
        Assert.Equal(new[] { false, false, true }, scene.backgrounds.backgroundList.Select(b => b.activeSelf));
        scene.menus.SwitchMenu("Level Select");
        Assert.Equal("Level 3", Selected.name);
    }

    [Fact]
    public void RandomLevelExistsAndPreselectsTheRandomButton()
    {
        scene.levelSelect.ChooseRandomLevel();
        scene.levelSelect.CreateLevel();
        // The single active background tells which level was drawn: background index 0 is Level 1.
        int shown = System.Array.FindIndex(scene.backgrounds.backgroundList, b => b.activeSelf);
        Assert.NotNull(GameObject.Find("Level " + (shown + 1) + "(Clone)"));
        scene.menus.SwitchMenu("Level Select");
        Assert.Equal("Random", Selected.name);
    }

    // Runs frames until the star shows, at most maxFrames.
    private static Transform AwaitStar(int maxFrames)
    {
        for (int i = 0; i < maxFrames && !StarManager.IsStarActive(); i++)
        {
            Frames(1);
        }
        // Single fails the test unless exactly one Star exists, including when the wait ran out
        // first.
        return Object.FindObjectsOfType<Star>().Single().transform;
    }

    private static ParticleSystem Particle(string name)
    {
        // Takes the last matching clone in the order FindObjectsOfType returns.
        return Object.FindObjectsOfType<ParticleSystem>().Last(particle => particle.name == name + "(Clone)");
    }

    [Fact]
    public void RoundPreviewsShowsAndCollectsStarsUntilOnePlayerWinsOnce()
    {
        scene.levelSelect.ChangeLevel(0);
        scene.levelSelect.CreateLevel();
        int ends = 0;
        scene.levelManager.OnRoundEnd.AddListener(() => ends++);
        // The first star is compared with this start value, and each later star with the spot
        // before it.
        Vector3 previous = new Vector3(0, 0, -1);
        for (int point = 1; point <= 5; point++)
        {
            // In each cycle, after 100 frames the star is announced with the screen tint and a
            // preview particle, then appears within 30 frames on the preview's spot.
            Frames(100);
            Assert.True(StarManager.IsStarAppearing());
            Assert.False(StarManager.IsStarActive());
            Assert.True(Get("Screen").GetComponent<SpriteRenderer>().color.a > 0);
            ParticleSystem preview = Particle("starPreviewParticle");
            Assert.True(preview.isPlaying);
            Transform star = AwaitStar(30);
            Assert.Equal(preview.transform.position, star.position);
            // The spot is never the previous one.
            Assert.NotEqual(previous, star.position);
            previous = star.position;
            // Index 1 collects, so Player 2's particles play at the star's spot: the collect one
            // for points 1 to 4 and the win one on the fifth. The star hides and the point is
            // counted.
            scene.starManager.CollectedStar(1);
            ParticleSystem effect = Particle(point < 5 ? "playerTwoCollectParticle" : "playerTwoWinParticle");
            Assert.True(effect.isPlaying);
            Assert.Equal(star.position, effect.transform.position);
            Assert.False(Particle("playerOneWinParticle").isPlaying);
            Assert.True(scene.starManager.starGetSound.isPlaying);
            Assert.False(star.gameObject.activeSelf);
            Assert.Equal(point, GameData.playerPoints[1]);
            Frames(1);
        }
        // After 300 frames, the round has ended exactly once with index 1 as winner, one win
        // recorded for it and no star active.
        Frames(300);
        Assert.Equal(1, ends);
        Assert.True(GameData.roundEnd);
        Assert.Equal(1, GameData.winningPlayer);
        Assert.Equal(new[] { 0, 1 }, GameData.playerWins);
        Assert.False(StarManager.IsStarActive());
    }

    [Fact]
    public void StarAmountColoursPointsInBothOrdersAndWarnsOnceBeforeTheWin()
    {
        scene.menus.SwitchMenu("Game");
        Frames(1);
        // Both players at 2 points: Player 1's five slots fill from the left and Player 2's from
        // the right.
        GameData.playerPoints = new[] { 2, 2 };
        Frames(1);
        Color[] Colours(string name) => Get(name).transform.Cast<Transform>().Select(star => star.GetComponent<Image>().color).ToArray();
        Assert.Equal(new[] { Color.white, Color.white, Inactive, Inactive, Inactive }, Colours("Player 1 Stars"));
        Assert.Equal(new[] { Inactive, Inactive, Inactive, Color.white, Color.white }, Colours("Player 2 Stars"));

        int warnings = 0;
        Get("Player 1 Stars").GetComponent<UIStarAmount>().OnClose.AddListener(() => warnings++);
        // Reaching 4 points raises OnClose once within 3 frames, and 5 points does not raise it
        // again.
        GameData.playerPoints[0] = 4;
        Frames(3);
        Assert.Equal(1, warnings);
        GameData.playerPoints[0] = 5;
        Frames(1);
        Assert.Equal(1, warnings);
        // Below the threshold again, the warning can come back.
        GameData.playerPoints[0] = 3;
        Frames(1);
        GameData.playerPoints[0] = 4;
        Frames(1);
        Assert.Equal(2, warnings);
    }

    [Fact]
    public void ResultsShowTheWinnerAndWinsAndRemoveTheLevel()
    {
        // ChangeLevel(1) builds Level 2, and Player 1 reaching 5 points opens Results within 10
        // frames with the level removed.
        scene.levelSelect.ChangeLevel(1);
        scene.levelSelect.CreateLevel();
        GameData.playerPoints[0] = 5;
        Frames(10);
        Assert.Equal("Results", scene.ShownMenu());
        // The winner is shown by sprite and name, and the winner's score reads 1 with its animator
        // Active, the other 0 and Inactive.
        Assert.Equal("Player 1", Get("Winner").GetComponent<Image>().sprite.name);
        Assert.Equal("Player 1", Get("Winner Text").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Level 2(Clone)"));
        Assert.Equal("1", Get("Player 1 Score").GetComponent<Text>().text);
        Assert.Equal("Active", Get("Player 1 Score").GetComponent<Animator>().state);
        Assert.Equal("0", Get("Player 2 Score").GetComponent<Text>().text);
        Assert.Equal("Inactive", Get("Player 2 Score").GetComponent<Animator>().state);

        // Returning to the main menu clears the win counts.
        scene.menus.SwitchMenu("Main");
        Assert.Equal(new[] { 0, 0 }, GameData.playerWins);
    }

    [Fact]
    public void ResultsWithoutAWinnerKeepTheSpriteAndHighlightNoScore()
    {
        // With no round played, the sprite stays null. The names fit the winner's index plus one:
        // index 0 gave Player 1 above, and here with no winner the text reads Player 0.
        scene.menus.SwitchMenu("Results");
        Frames(10);
        Assert.Null(Get("Winner").GetComponent<Image>().sprite);
        Assert.Equal("Player 0", Get("Winner Text").GetComponent<Text>().text);
        Assert.Equal("Inactive", Get("Player 1 Score").GetComponent<Animator>().state);
    }
}
