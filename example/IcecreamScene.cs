/*
 * The ice-cream shop (icecreamgame), built in code in place of its scene file. The ice-creams
 * stand in the shop's view; the camera moves right to the paying view with the coins and the hand.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Builds the ice-cream buying scene in code around one IcecreamBuyManager. Four ice-creams with
/// price tags stand near x 0. Four coins, a hand and the answer symbols stand around x 18. Two
/// camera tweens move the camera between these two views, and both call OnCameraMovingCompleted.
/// Ice-creams and coins sit on separate layers, so each drag mask picks up only one kind.
/// </summary>
public static class IcecreamScene
{
    /// <summary>
    /// Each layer number becomes a mask through 1 &lt;&lt; layer: 1024 for ice-creams and 2048 for
    /// coins.
    /// </summary>
    public const int IcecreamLayer = 10;
    public const int CoinLayer = 11;
    /// <summary>
    /// These are the coin denominations, one coin per entry, also passed to the manager as
    /// currencyValues.
    /// </summary>
    public static readonly int[] Values = { 1, 2, 5, 10 };

    public static void Build()
    {
        Camera cam = Kit.Camera();
        Transform canvas = Kit.Make("Canvas", null).transform;
        Sprite[] digits = Kit.Digits();
        IcecreamBuyManager manager = Kit.Make("IcecreamManager", null).AddComponent<IcecreamBuyManager>();
        // movetonext shifts the camera to x 18 and movetoprevious back to 0, each in 1 s with z
        // kept at -10.
        Kit.Tween(cam.gameObject, "movetonext", DOTweenAnimation.AnimationType.Move, new Vector3(18, 0, -10), 1, false, 1,
            LoopType.Restart, manager.OnCameraMovingCompleted);
        Kit.Tween(cam.gameObject, "movetoprevious", DOTweenAnimation.AnimationType.Move, new Vector3(0, 0, -10), 1, false, 1,
            LoopType.Restart, manager.OnCameraMovingCompleted);

        GameObject[] icecreams = new GameObject[4];
        TwoDigitNumber[] tags = new TwoDigitNumber[4];
        // Ice-creams stand 3 apart at x -4.5, -1.5, 1.5 and 4.5. Each price tag sits at the same
        // x, 2 below, and each ice-cream rocks toward 8 degrees and back with -1 Yoyo loops.
        for (int i = 0; i < 4; i++)
        {
            icecreams[i] = Kit.Sprite("Icecream" + i, null, -4.5f + 3 * i, 0.5f, "icecream" + i, 1.2f, 2.4f).gameObject;
            Kit.Box<BoxCollider2D>(icecreams[i], 1.2f, 2.4f, false, IcecreamLayer);
            icecreams[i].AddComponent<IcecreamScript>().Set("m_DragLayers", (LayerMask)(1 << IcecreamLayer)).Set("manager", manager)
                .Set("icecreamID", i);
            Kit.Tween(icecreams[i], "yoyo", DOTweenAnimation.AnimationType.Rotate, new Vector3(0, 0, 8), 0.2f, false, -1, LoopType.Yoyo);
            GameObject tag = Kit.Make("Price" + i, null, -4.5f + 3 * i, -1.5f);
            tags[i] = tag.AddComponent<TwoDigitNumber>().Set("leftDigit", Kit.Sprite("Tens", tag.transform, -0.2f, 0, "0", 0.4f, 0.5f))
                .Set("rightDigit", Kit.Sprite("Units", tag.transform, 0.2f, 0, "0", 0.4f, 0.5f));
            tags[i].numberSprites = digits;
        }

        GameObject[] coins = new GameObject[Values.Length];
        for (int i = 0; i < Values.Length; i++)
        {
            // Coins are spaced 2.2 apart from x 14.5, at 14.5, 16.7, 18.9 and 21.1, inside the
            // view the camera reaches at x 18.
            coins[i] = Kit.Sprite("Coin" + Values[i], null, 14.5f + 2.2f * i, -3.4f, "coin" + Values[i], 0.9f, 0.9f).gameObject;
            Kit.Box<BoxCollider2D>(coins[i], 0.9f, 0.9f, false, CoinLayer);
            coins[i].AddComponent<CurrencyScript>().Set("value", Values[i]).Set("m_DragLayers", (LayerMask)(1 << CoinLayer))
                .Set("icecreamManager", manager);
        }
        // The hand starts at x 26 and its handin tween takes it to 21, the same x as
        // moneyInHandPos.
        GameObject hand = Kit.Sprite("Hand", null, 26, 0, "hand", 2, 2).gameObject;
        Kit.Tween(hand, "handin", DOTweenAnimation.AnimationType.Move, new Vector3(21, 0, 0), 0.5f);
        GameObject wrong = Kit.Sprite("Wrong", null, 18, 3, "cross").gameObject;
        wrong.AddComponent<DelayDeactivate>();

        // icecreamPrices and availableCurrencies start as zero-filled arrays of 4, matching the
        // four ice-creams and the four coin values.
        manager.Set("icecreams", icecreams).Set("icecreamTargetPos", new Vector3(15.5f, 1, 0)).Set("icecreamPriceTags", tags)
            .Set("currencyPrefabs", coins).Set("currencyValues", Values)
            .Set("correctAnim", Kit.Sprite("Correct", null, 18, 3, "tick").gameObject).Set("wrongAnim", wrong).Set("hand", hand)
            .Set("buyButton", Kit.Button("Buy", canvas, manager.OnBuyButtonClicked, "Buy").gameObject)
            .Set("dialogText", Kit.Label("Dialog", canvas, "")).Set("addedCurrencies", Kit.Make("CoinsInHand", null))
            .Set("icecreamPrices", new int[4]).Set("availableCurrencies", new int[4]).Set("maxNumOfrounds", 4)
            .Set("moneyInHandPos", new Vector3(21, 0.5f, 0));
        Kit.Button("Remove", canvas, manager.RemoveLastAddedCurrency);
        Kit.Button("Back", canvas, manager.GotoPreviousMenu);
    }
}
