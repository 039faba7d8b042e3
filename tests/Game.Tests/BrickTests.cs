/*
 * Plays the brick scene. Whenever the ball has fallen during a 0.1 s step, the test taps beneath
 * it, until every brick under Bricks4 is inactive. It then lets the ball drop and checks that the
 * Sum display equals the target. The second round lets the ball fall at once and checks that the
 * sum equals the values of the broken bricks only.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class BrickTests
{
    private static int Sum()
    {
        return Play.Find("Sum").GetComponent<TwoDigitNumber>().Value;
    }

    [Fact]
    public void KeepingTheBallInPlayBreaksEveryBrickAndWins()
    {
        Play.Scene("brickgame");
        string target = Play.Text("Target");
        Assert.Contains(target, new[] { "24", "28" });
        Assert.Equal(0, Sum());
        Assert.True(Play.Shown("Ball/Arrow"));
        Transform ball = Play.Find("Ball").transform;
        BrickScript[] bricks = Play.Find("Bricks4").GetComponentsInChildren<BrickScript>();
        Play.Do("drag Pad 0,2");
        // The loop is capped at 300 steps of 0.1 s, about 30 s of play.
        for (int i = 0; i < 300 && bricks.Any(brick => brick.gameObject.activeSelf); i++)
        {
            float y = ball.position.y;
            Play.Do("wait 0.1");
            if (ball.position.y < y)
            {
                // The x value is formatted with the invariant culture so a decimal comma never
                // reaches the tap command.
                Play.Do("tap " + ball.position.x.ToString("0.##", CultureInfo.InvariantCulture) + ",-3.5");
            }
        }
        // The tap goes to the side away from the ball so the ball is missed and the round ends.
        Play.Do("tap " + (ball.position.x > 0 ? "-8" : "8") + ",-3.5", "wait 2");
        Assert.Equal(int.Parse(target), Sum());
        Assert.True(Play.Shown("Correct"));
        Assert.Equal(Play.Find("BallPlace").transform.position.y, ball.position.y);

        Play.Do("tap 0,0", "wait 0.5", "press Next", "wait 0.5");
        Assert.Equal(Play.Find("BallPlace").transform.position.y, ball.position.y);
        Assert.Equal(0, Sum());
        Assert.False(Play.Shown("Bricks4") || Play.Shown("Wrong") || Play.Shown("Correct"));
        bricks = Play.Find("Bricks3").GetComponentsInChildren<BrickScript>();
        Assert.Equal(int.Parse(Play.Text("Target")), bricks.Sum(brick => brick.BrickValue));
        Play.Do("drag Pad 0,2", "tap -8,-3.5", "wait 3");
        // Bricks that are still active add 0 and broken bricks add their value.
        Assert.Equal(bricks.Sum(brick => brick.gameObject.activeSelf ? 0 : brick.BrickValue), Sum());
        Assert.True(Play.Shown("Wrong"));
    }
}
