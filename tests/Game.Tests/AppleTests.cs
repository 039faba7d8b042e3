using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AppleTests
{
    /// <summary>The apple count of the bunch on each tree spot.</summary>
    private static int[] Bunches()
    {
        int[] counts = new int[6];
        Transform tree = Play.Find("ApplesInTree").transform;
        for (int i = 0; i < tree.childCount; i++)
        {
            Transform bunch = tree.GetChild(i);
            for (int s = 0; s < 6; s++)
            {
                if ((Play.Find("Spot" + s).transform.position - bunch.position).x == 0)
                {
                    counts[s] = bunch.GetChild(0).GetComponent<NumberScript>().Value * 10 + bunch.GetChild(1).GetComponent<NumberScript>().Value;
                }
            }
        }
        return counts;
    }

    /// <summary>Taps the spots whose bunches add up to the target, or else to more than it.</summary>
    private static void Pick(bool exact)
    {
        int target = int.Parse(Play.Text("Target"));
        int[] counts = Bunches();
        for (int mask = 1; mask < 64; mask++)
        {
            int sum = 0;
            int before = 0;
            List<string> taps = new List<string>();
            for (int s = 0; s < 6; s++)
            {
                if ((mask & (1 << s)) != 0)
                {
                    before = sum;
                    sum += counts[s];
                    taps.Add("tap Spot" + s);
                    taps.Add("wait " + (counts[s] * 0.15f + 3));
                }
            }
            if (exact ? sum == target : sum > target && before < target)
            {
                Play.Do(taps.ToArray());
                return;
            }
        }
    }

    [Fact]
    public void ARightAndAWrongRound()
    {
        Play.Scene("applegame");
        Play.Do("wait 2.5");
        Assert.True(Play.Shown("TapHint"));
        Pick(true);
        Assert.False(Play.Shown("TapHint"));
        Assert.Equal(Play.Text("Target"), Play.Text("Collected"));
        Assert.True(Play.Shown("Correct"));
        Play.Do("press Next", "wait 2.5");
        Assert.Equal("0", Play.Text("Collected"));
        Assert.False(Play.Shown("Correct"));
        Pick(false);
        Assert.True(Play.Shown("Wrong"));
        Assert.True(Play.Shown("Next"));
    }

    [Fact]
    public void MissedApplesAreJudgedAfterTheLastBunchAndFiveRoundsEndTheGame()
    {
        Play.Scene("applegame");
        PlayerPrefs.SetInt("numstars2", 2);
        Play.Do("wait 2.5");
        Pick(true);
        for (int round = 2; round <= 5; round++)
        {
            Play.Do("press Next", "wait 2.5");
            for (int s = 0; s < 6; s++)
            {
                Play.Do("drag Spot" + s + " Spot" + (s + 3) % 6, "wait 2.5");
            }
            Play.Do("wait 3");
            Assert.True(Play.Shown("Wrong"));
            Assert.Equal("0", Play.Text("Collected"));
        }
        Play.Do("press Next");
        Assert.Equal("Score : 1", Play.Text("GameOver/Panel/Score"));
        Assert.False(Play.Shown("Star1"));
        Assert.Equal(2, PlayerPrefs.GetInt("numstars2", 0));
    }
}
