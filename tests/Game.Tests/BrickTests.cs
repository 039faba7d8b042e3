using UnityEngine;
using Xunit;

public class BrickTests
{
    private static int Sum()
    {
        return Play.Find("Sum").GetComponent<TwoDigitNumber>().Value;
    }

    [Fact]
    public void AShotAddsTheBricksItHitsAndIsJudged()
    {
        Play.Scene("brickgame");
        string target = Play.Text("Target");
        Assert.Contains(target, new[] { "24", "28" });
        Assert.Equal(0, Sum());
        Assert.True(Play.Shown("Ball/Arrow"));
        BrickScript[] bricks = Play.Find("Bricks4").GetComponentsInChildren<BrickScript>();
        int all = 0;
        foreach (BrickScript brick in bricks)
        {
            all += brick.BrickValue;
        }
        Assert.Equal(int.Parse(target), all);
        Play.Do("drag Pad Brick1", "wait 4");
        int hit = 0;
        foreach (BrickScript brick in bricks)
        {
            hit += brick.gameObject.activeSelf ? 0 : brick.BrickValue;
        }
        Assert.True(hit > 0);
        Assert.Equal(hit, Sum());
        Assert.True(Play.Shown(hit == all ? "Correct" : "Wrong"));
        Assert.Equal(Play.Find("BallPlace").transform.position.y, Play.Find("Ball").transform.position.y);
        Play.Do("press Next", "wait 0.5");
        Assert.Equal(0, Sum());
        Assert.False(Play.Shown("Bricks4") || Play.Shown("Wrong") || Play.Shown("Correct"));
        bricks = Play.Find("Bricks3").GetComponentsInChildren<BrickScript>();
        Assert.Equal(3, bricks.Length);
        Assert.Equal(int.Parse(Play.Text("Target")), bricks[0].BrickValue + bricks[1].BrickValue + bricks[2].BrickValue);
    }
}
