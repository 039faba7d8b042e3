/*
 * Plays the apple-picking scene through scripted steps and checks how rounds are judged. Bunches
 * reads the "show" dump to recover each bunch's position and its two-digit count. Pick searches
 * subsets of the bunches for one that meets the target exactly, or that passes it only on its last
 * bunch, and taps those bunches in order. The first test plays one right round and one wrong
 * round. The second scores one right round, lets four rounds pass with every bunch dragged away
 * untapped, and then checks the final score and the saved stars.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AppleTests
{
    /// <summary>Each bunch on the tree as show prints it: where it stands, and the count its digits show.</summary>
    private static List<(string Point, int Count)> Bunches()
    {
        List<(string Point, int Count)> bunches = new List<(string Point, int Count)>();
        foreach (string line in Play.Do("show").Split('\n'))
        {
            string[] words = line.Trim().Split(' ');
            if (words[0] == "AppleBunch(Clone):")
            {
                // The last word of the header line is kept as the bunch's position. The count
                // starts at 0 and is built from the digit lines that follow.
                bunches.Add((words[words.Length - 1], 0));
            }
            else if (words[0] == "Tens:" || words[0] == "Units:")
            {
                int last = bunches.Count - 1;
                // Digit lines build the count as count*10+digit: Tens 2 then Units 3 gives
                // 0*10+2=2, then 2*10+3=23. A digit line before any header would index bunches[-1]
                // and throw.
                bunches[last] = (bunches[last].Point, bunches[last].Count * 10 + int.Parse(words[2]));
            }
        }
        return bunches;
    }

    /// <summary>Taps the bunches whose counts add up to the target, or else to more than it.</summary>
    private static void Pick(bool exact)
    {
        int target = int.Parse(Play.Text("Target"));
        List<(string Point, int Count)> bunches = Bunches();
        // The mask runs over every non-empty subset, with bit b choosing bunch b; for 3 bunches it
        // runs from 1 to 7. If no subset qualifies, nothing is tapped.
        for (int mask = 1; mask < 1 << bunches.Count; mask++)
        {
            int sum = 0;
            int before = 0;
            List<string> taps = new List<string>();
            for (int b = 0; b < bunches.Count; b++)
            {
                if ((mask & (1 << b)) != 0)
                {
                    // before holds the total ahead of the latest chosen bunch. For target 10 with
                    // counts 4 and 8, before is 4, which is under 10, and sum is 12, which is
                    // over, so the subset counts as wrong only on its last tap.
                    before = sum;
                    sum += bunches[b].Count;
                    taps.Add("tap " + bunches[b].Point);
                    // Waits 3 s plus 0.15 s per apple, so a bunch of 8 gets 4.2 s.
                    taps.Add("wait " + (bunches[b].Count * 0.15f + 3));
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
        // The stored 2 is above the score of 1 that this game reaches, and the final assertion
        // expects the stored value to be kept.
        PlayerPrefs.SetInt("numstars2", 2);
        Play.Do("wait 2.5");
        Pick(true);
        for (int round = 2; round <= 5; round++)
        {
            Play.Do("press Next", "wait 2.5");
            List<(string Point, int Count)> bunches = Bunches();
            Assert.Equal(6, bunches.Count);
            for (int b = 0; b < bunches.Count; b++)
            {
                // Each bunch is dragged onto the bunch three places on, (b+3)%6, so bunch 4 goes
                // onto bunch 1. Nothing is tapped and the collected count stays 0.
                Play.Do("drag " + bunches[b].Point + " " + bunches[(b + 3) % 6].Point, "wait 2.5");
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
