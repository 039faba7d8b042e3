/*
 * Tests the train scene by playing it: each train's wagon count is compared with its post's
 * target, wagons are dragged until all three match, then the trains are sent. The helpers find
 * objects by "Train", "Post" and "Wagon" names plus an index, so they need a scene loaded by
 * Play.Scene first.
 */
using UnityEngine;
using Xunit;

public class TrainTests
{
    private static int Count(int train)
    {
        return Play.Find("Train" + train).GetComponent<TrainScript>().GetNumberOfWagons();
    }

    private static int Target(int train)
    {
        return Play.Find("Post" + train).GetComponent<TrafficPost>().Value;
    }

    private static string Colour(int train)
    {
        return Play.Find("Train" + train + "/Wagon" + (Count(train) - 1)).GetComponent<SpriteRenderer>().sprite.name;
    }

    private static int Mismatched()
    {
        for (int t = 0; t < 3; t++)
        {
            if (Count(t) != Target(t))
            {
                return t;
            }
        }
        return -1;
    }

    /// <summary>Drags wagons from trains with too many to trains with too few, each keeping its colour, then sends all three.</summary>
    private static void Solve()
    {
        for (int from = Mismatched(); from >= 0; from = Mismatched())
        {
            int to = (from + 1) % 3;
            // Looks for a partner that is off target in the other direction. For example, with
            // counts 4,2,3 and targets 3,3,3, from is 0 and train 1 qualifies at once: 4<3 is
            // false, 2<3 is true, and train 1 is not yet matched.
            while (Count(from) < Target(from) == Count(to) < Target(to) || Count(to) == Target(to))
            {
                to = (to + 1) % 3;
            }
            // The swap makes from the train with too many wagons.
            if (Count(from) < Target(from))
            {
                (from, to) = (to, from);
            }
            string colour = Colour(from);
            // Moves the last wagon, so Colour(to) then reads the wagon that just arrived.
            Play.Do("drag Train" + from + "/Wagon" + (Count(from) - 1) + " Train" + to, "wait 0.1");
            Assert.Equal(colour, Colour(to));
        }
        Play.Do("press Go0", "press Go1", "press Go2", "wait 3");
    }

    [Fact]
    public void AMovedWagonAndRightAndWrongGoes()
    {
        Play.Scene("traingame");
        Assert.False(Play.Shown("Go0"));
        Play.Do("wait 2.5");
        int wrong = Mismatched();
        Play.Do("press Go" + wrong);
        Assert.True(Play.Shown("Post" + wrong + "/Wrong"));
        Assert.Equal("0", Play.Text("Score"));
        int from = Count(0) > Target(0) ? 0 : 1;
        int before = Count(from);
        // Dropping a wagon on its own train, or on an empty point, must leave the count unchanged.
        Play.Do("drag Train" + from + "/Wagon0 Train" + from);
        Assert.Equal(before, Count(from));
        Play.Do("drag Train" + from + "/Wagon0 0,-5");
        Assert.Equal(before, Count(from));
        Solve();
        Assert.Equal("3", Play.Text("Score"));
        Play.Do("wait 2.5");
        Assert.True(Play.Shown("Go0"));
    }

    [Theory]
    [InlineData(0, 5, 5)]
    [InlineData(3, 4, 4)]
    [InlineData(5, 3, 3)]
    [InlineData(6, 2, 3)]
    public void StarsFollowTheScoreAndKeepTheBest(int wrongGoes, int stars, int saved)
    {
        Play.Scene("traingame");
        // Sets a saved best of 3 stars. The row with 6 wrong goes scores 9-6=3 and earns 2 stars,
        // but the saved value stays 3.
        PlayerPrefs.SetInt("numstars1", 3);
        Play.Do("wait 2.5");
        Solve();
        Play.Do("wait 2.5");
        Solve();
        Play.Do("wait 2.5");
        for (int i = 0; i < wrongGoes; i++)
        {
            Play.Do("press Go" + Mismatched());
        }
        Solve();
        Assert.Equal("Score : " + (9 - wrongGoes), Play.Text("GameOver/Panel/Score"));
        Assert.True(Play.Shown("Star" + (stars - 1)));
        Assert.False(Play.Shown("Star" + stars));
        Assert.Equal(saved, PlayerPrefs.GetInt("numstars1", 0));
    }
}
