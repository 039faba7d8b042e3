/*
 * Plays the runner scene. Wanted reads the number in the title's second word, and RunUntilTheDoor
 * waits in 1 s steps, up to 60, until NextLevel appears. The first test checks the candy count, a
 * jump, the score and the move to level two. The second checks the way arrow and that three levels
 * end the game.
 */
using UnityEngine;
using Xunit;

public class JumpTests
{
    private static int Wanted()
    {
        return int.Parse(Play.Text("Title").Split(' ')[1]);
    }

    private static void RunUntilTheDoor()
    {
        for (int i = 0; i < 60 && !Play.Shown("NextLevel"); i++)
        {
            Play.Do("wait 1");
        }
    }

    [Fact]
    public void ALevelThroughTheDoorToTheNext()
    {
        Play.Scene("jumpgame");
        Assert.InRange(Wanted(), 8, 11);
        Assert.Equal(Wanted(), Play.Find("Level0/Candies").GetComponentsInChildren<AppleScript>().Length);
        Assert.False(Play.Shown("Door"));
        // A tap on Ground should lift the runner above y = -2.5 within 0.3 s.
        Play.Do("wait 1", "tap Ground", "wait 0.3");
        Assert.True(Play.Find("Runner").transform.position.y > -2.5f);
        RunUntilTheDoor();
        Assert.Equal(":" + Wanted(), Play.Text("Score"));
        Assert.False(Play.Shown("Runner"));
        Play.Do("press NextLevel");
        Assert.Equal(":0", Play.Text("Score"));
        Assert.InRange(Wanted(), 13, 16);
        Assert.InRange(Play.Find("Runner").transform.position.x, -6f, -5.5f);
        Assert.False(Play.Shown("Level0"));
    }

    [Fact]
    public void TheWayArrowPointsBackAndThreeLevelsEndTheGame()
    {
        Play.Scene("jumpgame");
        // The stored 4 is below the score of 5 reached, so the saved value should rise to 5.
        PlayerPrefs.SetInt("numstars4", 4);
        for (int i = 0; i < 40 && !Play.Shown("Door"); i++)
        {
            Play.Do("wait 0.5");
        }
        Play.Do("wait 5");
        Assert.True(Play.Shown("WayArrow"));
        RunUntilTheDoor();
        Assert.False(Play.Shown("WayArrow"));
        Play.Do("press NextLevel");
        RunUntilTheDoor();
        Play.Do("press NextLevel");
        Assert.InRange(Wanted(), 20, 23);
        RunUntilTheDoor();
        Assert.Equal("Score : 5", Play.Text("GameOver/Panel/Score"));
        Assert.Equal(5, PlayerPrefs.GetInt("numstars4", 0));
    }
}
