/*
 * Plays the food-van scene. Price reads a dish's price from its FoodItemScript, and Pay hands an
 * amount, along with the scene's money values and naming, to Play.Pay. Round selects dish 1, makes
 * the given number of one-coin wrong tries, clearing the coins after each, then pays the exact
 * price. The first test checks selection, the sum display, the wrong-answer feedback and the head
 * sprites. The theory plays four rounds with wrong tries only in the last and checks the stars.
 */
using UnityEngine;
using Xunit;

public class FoodTests
{
    private static int Price(int item)
    {
        return Play.Find("Item" + item).GetComponent<FoodItemScript>().GetPrice();
    }

    private static void Pay(int amount)
    {
        Play.Pay(amount, FoodScene.Values, FoodScene.MoneyName);
    }

    /// <summary>Picks dish 1 of the round, makes wrong tries, then pays it right.</summary>
    private static void Round(int wrongTries)
    {
        Play.Do("tap Item1", "tap Item1/Select", "wait 1.5");
        for (int i = 0; i < wrongTries; i++)
        {
            // Each wrong try confirms a single Coin1, then taps CoinArea to take the coins back
            // before the next try.
            Play.Do("tap Coin1", "tap Confirm", "tap CoinArea", "wait 0.6");
        }
        Pay(Price(1));
        Play.Do("tap Confirm", "wait 3.5");
    }

    [Fact]
    public void PayingRightAfterAWrongTry()
    {
        Play.Scene("foodgame");
        Play.Do("wait 2.5", "tap Van", "wait 3.5");
        Assert.False(Play.Shown("Van/Light1"));
        Play.Do("tap Item1", "tap Item2");
        Assert.False(Play.Shown("Item1/Select"));
        Assert.True(Play.Shown("Item2/Select"));
        Play.Do("tap Item1", "tap Item1/Select", "wait 1.5");
        Assert.False(Play.Shown("Item0"));
        Assert.Equal("boy-confused", Play.Find("Head").GetComponent<SpriteRenderer>().sprite.name);
        // A 10 note and two 5 coins make 20. The tap on CoinArea below brings the total down to
        // 15.
        Play.Do("tap Note10", "tap Coin5", "tap Coin5");
        Assert.Equal(20, Play.Find("SumDisplay").GetComponent<ThreeDigitNumber>().Value);
        Play.Do("tap CoinArea");
        Assert.Equal(15, Play.Find("SumDisplay").GetComponent<ThreeDigitNumber>().Value);
        Play.Do("tap Confirm");
        Assert.True(Play.Shown("Wrong"));
        Assert.Equal("boy-omg", Play.Find("Head").GetComponent<SpriteRenderer>().sprite.name);
        Play.Do("wait 1.1", "tap NoteArea", "tap CoinArea", "wait 0.6");
        Assert.False(Play.Shown("Wrong"));
        Assert.Equal(0, Play.Find("SumDisplay").GetComponent<ThreeDigitNumber>().Value);
        Play.Do("tap Coin1", "tap Confirm", "tap CoinArea", "wait 0.3");
        Pay(Price(1));
        Play.Do("tap Confirm");
        Assert.True(Play.Shown("Correct") && Play.Shown("Next") && !Play.Shown("Wrong"));
        Assert.Equal("thank-you-text", Play.Find("DialogRightText").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("boy-smile", Play.Find("Head").GetComponent<SpriteRenderer>().sprite.name);
    }

    /// <summary>
    /// The rows map wrong tries in the last round to stars: 0 gives 5, 2 gives 4, 5 gives 3, 8
    /// gives 2, and 9 gives 1.
    /// </summary>
    [Theory]
    [InlineData(0, 5)]
    [InlineData(2, 4)]
    [InlineData(5, 3)]
    [InlineData(8, 2)]
    [InlineData(9, 1)]
    public void StarsFollowTheWrongTries(int wrongTries, int stars)
    {
        Play.Scene("foodgame");
        PlayerPrefs.SetInt("numstars3", 3);
        Play.Do("wait 2.5", "tap Van", "wait 3.5");
        // These are the price bounds for each round; the round-0 dish must cost from 10 to 40.
        int[] lows = { 10, 25, 45, 95 };
        int[] highs = { 40, 85, 125, 375 };
        for (int round = 0; round < 4; round++)
        {
            Assert.InRange(Price(1), lows[round], highs[round]);
            Round(round == 3 ? wrongTries : 0);
            Play.Do("tap Next", "wait 3");
        }
        Assert.Equal("Score : " + stars, Play.Text("GameOver/Panel/Score"));
        // A score below the stored 3 leaves 3 saved, so 2 stars still read back as 3.
        Assert.Equal(stars < 3 ? 3 : stars, PlayerPrefs.GetInt("numstars3", 0));
    }
}
