/*
 * Plays the ice-cream scene. Price reads the two-digit price shown for each ice cream, and Pay
 * spends an amount in coins named "Coin" plus their value. The first test pays short, reads the
 * shortfall message, tops up the payment and buys again. The second buys ice cream 2 in five
 * rounds, overpaying and then removing coins in the first, and checks the price ranges after each
 * round.
 */
using UnityEngine;
using Xunit;

public class IcecreamTests
{
    private static int Price(int icecream)
    {
        return Play.Find("Price" + icecream).GetComponent<TwoDigitNumber>().Value;
    }

    private static void Pay(int amount)
    {
        Play.Pay(amount, IcecreamScene.Values, v => "Coin" + v);
    }

    [Fact]
    public void BuyingAfterAShortPayment()
    {
        Play.Scene("icecreamgame");
        Assert.False(Play.Shown("Coin10"));
        Play.Do("tap Icecream1", "press Buy", "wait 1.2");
        Assert.Equal("Just " + Price(1) + "$ \nPlease", Play.Text("Dialog"));
        Play.Do("tap Coin5", "tap Coin2", "press Buy");
        // Coin5 and Coin2 make 7, so a price of 20 should show "Need 13$".
        Assert.Equal("Need " + (Price(1) - 7) + "$ \nmore Please", Play.Text("Dialog"));
        Assert.True(Play.Shown("Wrong"));
        Pay(Price(1) - 7);
        Assert.Equal(Price(1) + "$", Play.Text("Dialog"));
        Play.Do("press Buy");
        Assert.Equal("Enjoy the \nIcecream", Play.Text("Dialog"));
        Assert.Equal("Buy Again", Play.Text("Buy/Label"));
        Play.Do("press Buy", "wait 1.2");
        Assert.False(Play.Shown("Buy") || Play.Shown("Dialog"));
        Assert.Equal(0f, Camera.main.transform.position.x);
        Play.Do("tap Icecream0");
        Assert.Equal("Buy", Play.Text("Buy/Label"));
        Assert.InRange(Price(0), 18, 34);
    }

    [Fact]
    public void OverpayingRemovingAndTheRoundsComingBack()
    {
        Play.Scene("icecreamgame");
        // After round r every price must fall within lows[r] to highs[r]. After the fifth round
        // the range is 12 to 20.
        int[] lows = { 18, 35, 45, 60, 12 };
        int[] highs = { 34, 48, 64, 90, 20 };
        for (int round = 0; round < 5; round++)
        {
            Play.Do("tap Icecream2", "press Buy", "wait 1.2");
            if (round == 0)
            {
                Pay(Price(2));
                Play.Do("tap Coin1", "press Buy");
                Assert.Equal("Its more than\nthe right amount", Play.Text("Dialog"));
                Play.Do("press Remove");
                Assert.Equal(Price(2) + "$", Play.Text("Dialog"));
            }
            else
            {
                Pay(Price(2));
            }
            // The first Buy completes the sale, and the second, now labelled Buy Again, closes the
            // dialog.
            Play.Do("press Buy", "press Buy", "wait 1.2");
            for (int i = 0; i < 4; i++)
            {
                Assert.InRange(Price(i), lows[round], highs[round]);
            }
        }
    }
}
