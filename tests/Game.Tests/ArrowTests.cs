/*
 * Plays the bow-and-balloon scene. Row counts the balloons lying within 0.1 of each of four row
 * heights and returns the first row whose count equals the target, or, for a wrong shot, differs
 * from it. Shoot aims at that row and then checks for 1.5 s that number labels already on screen
 * stay at full scale. The test plays five rounds, four of them right, then checks the score, the
 * stars, the blocked Restart and the way back to activity select.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArrowTests
{
    /// <summary>The row whose balloon count equals the target, or else one whose count differs.</summary>
    private static int Row(bool right)
    {
        int target = int.Parse(Play.Text("Target"));
        Transform balloons = Play.Find("BalloonParent").transform;
        for (int r = 0; r < 4; r++)
        {
            int count = 0;
            for (int i = 0; i < balloons.childCount; i++)
            {
                count += Math.Abs(balloons.GetChild(i).position.y - ArrowScene.RowHeights[r]) < 0.1f ? 1 : 0;
            }
            if ((count == target) == right)
            {
                return r;
            }
        }
        // Thrown when every row matches the target for a wrong shot, or when no row matches for a
        // right one.
        throw new InvalidOperationException("no such row");
    }

    /// <summary>Shoots at a row; the numbers of popped balloons shown before stay as they are while new ones scale in.</summary>
    private static void Shoot(bool right)
    {
        // The labels are gathered before the shot, so the labels this shot creates are left out of
        // the scale check.
        Transform[] shown = Engine.RootObjects.Where(go => go.name == "Number(Clone)").Select(go => go.transform).ToArray();
        Play.Do("wait 8", "drag Bow Row" + Row(right), "press Shoot");
        for (int i = 0; i < 15; i++)
        {
            Play.Do("wait 0.1");
            Assert.All(shown, number => Assert.Equal(1f, number.localScale.x));
        }
    }

    [Fact]
    public void RightAndWrongRoundsScoreAndSaveStars()
    {
        Play.Scene("arrowgame");
        // The stored 3 is below the score of 4 reached here, so the saved value should rise to 4.
        PlayerPrefs.SetInt("numstars0", 3);
        Shoot(true);
        Assert.Equal("Correct", Play.Text("InfoText"));
        Play.Do("wait 4");
        Assert.False(Play.Shown("Quiver/ReloadArrow3"));
        Shoot(false);
        Assert.Equal("Wrong", Play.Text("InfoText"));
        for (int round = 3; round <= 5; round++)
        {
            Play.Do("wait 4");
            Shoot(true);
        }
        Assert.True(Play.Shown("KidJump"));
        Play.Do("wait 3");
        Assert.Equal("Score : 4", Play.Text("GameOver/Panel/Score"));
        Assert.True(Play.Shown("Star3"));
        Assert.False(Play.Shown("Star4"));
        Assert.Equal(4, PlayerPrefs.GetInt("numstars0", 0));
        // Just after game over, Restart is reported as not interactable. Menu is pressed only
        // after a further 3.5 s.
        Assert.Contains("not interactable", Play.Do("press Restart"));
        Play.Do("wait 3.5", "press Menu");
        Assert.Equal("activityselectscreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
