/*
 * The food-van paying activity (foodgame), built in code in place of its scene file. The van
 * drives in; zoomed in, four dishes stand at its counter and the wallet rises at the bottom.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Builds the food-van paying scene in code and wires it to FoodGameManager, FoodItemManager and
/// WalletManager. A camera manager switches between a default size and two zoom points. The van
/// drives to the centre while the boy, two dialogs and four priced dishes are set around the
/// counter. The wallet holds one draggable piece per entry in Values. Two click areas by the coin
/// and note containers remove added currency, and a three-digit display shows the running sum. All
/// currency colliders sit on MoneyLayer, and every drag mask is built from that same layer.
/// </summary>
public static class FoodScene
{
    /// <summary>
    /// This is the physics layer shared by wallet money and the click areas; the drag masks built
    /// from it are 1 &lt;&lt; 9, which is 512.
    /// </summary>
    public const int MoneyLayer = 9;
    /// <summary>
    /// These are the denominations in wallet order. The same array goes to WalletManager as
    /// CurrencyValues, so a piece's index in walletCurrencies matches its value's index here.
    /// </summary>
    public static readonly int[] Values = { 1, 2, 5, 10, 20, 50, 100 };

    /// <summary>
    /// Values below 10 are coins and the rest are notes, so 5 gives Coin5 and 10 gives Note10. The
    /// lowercase form is used as the sprite name.
    /// </summary>
    public static string MoneyName(int value)
    {
        return (value < 10 ? "Coin" : "Note") + value;
    }

    public static void Build()
    {
        Camera cam = Kit.Camera();
        Sprite[] digits = Kit.Digits();
        Transform canvas = Kit.Make("Canvas", null).transform;
        FoodGameManager manager = Kit.Make("GameManager", null).AddComponent<FoodGameManager>();
        Transform zoomPos = Kit.Make("ZoomPos", null).transform;
        zoomPos.localPosition = new Vector3(0, 0.5f, -10);
        FoodCameraManager camManager = cam.gameObject.AddComponent<FoodCameraManager>()
            .Set("defaultOrthoSize", 5f).Set("zoomOrthoSize", 3f).Set("zoomChefOrthoSize", 2.5f)
            .Set("zoomPosRef", zoomPos).Set("zoomChefPosRef", Kit.Make("ChefPos", null, 0, 1).transform);

        // The van starts at x -15, and its drivein tween moves it to the origin in 2 s, with
        // OnVanEnterScreenComplete as the completion callback.
        GameObject van = Kit.Sprite("Van", null, -15, 0, "food-van", 6, 4).gameObject;
        FoodVanScript vanScript = van.AddComponent<FoodVanScript>().Set("camManager", camManager)
            .Set("vanLight1", Kit.Sprite("Light1", van.transform, -2.5f, -1.5f, "light").gameObject)
            .Set("vanLight2", Kit.Sprite("Light2", van.transform, 2.5f, -1.5f, "light").gameObject);
        Kit.Tween(van, "drivein", DOTweenAnimation.AnimationType.Move, Vector3.zero, 2, true, 1, LoopType.Restart, vanScript.OnVanEnterScreenComplete);
        // Both cook-hand sprites, straight and lowered, go to FoodItemManager as separate objects.
        SpriteRenderer handStraight = Kit.Sprite("CookHand", van.transform, 2, 1.6f, "cook-hand");
        SpriteRenderer handDown = Kit.Sprite("CookHandDown", van.transform, 2, 1.2f, "cook-hand-down");

        // The boy's body and the BoyPos1 marker start at the same point (-4.5, -1). BoyPos2 is
        // nearer the van and 1.1 times larger, so BoyScript gets two poses.
        GameObject boyBody = Kit.Sprite("Boy", null, -4.5f, -1, "boy", 1.5f, 3).gameObject;
        SpriteRenderer head = Kit.Sprite("Head", boyBody.transform, 0, 1.6f, "boy-smile", 1.2f, 1.2f);
        // The eye is given 3 s open and 0.2 s closed.
        Kit.Sprite("Eye", head.transform, 0.2f, 0.1f, "eye", 0.2f, 0.2f).gameObject.AddComponent<EyeWinker>()
            .Set("eyeOpenTime", 3f).Set("eyeClosedTime", 0.2f);
        BoyScript boy = Kit.Make("BoyController", null).AddComponent<BoyScript>().Set("boyBody", boyBody.transform)
            .Set("boyPos1Ref", Kit.Make("BoyPos1", null, -4.5f, -1).transform).Set("boyHeadSpr", head);
        Transform pos2 = Kit.Make("BoyPos2", null, -3.2f, -0.8f).transform;
        pos2.localScale = new Vector3(1.1f, 1.1f, 1);
        boy.Set("boyPos2Ref", pos2);
        boy.boyheadSmile = new Sprite("boy-smile");
        boy.boyheadOmg = new Sprite("boy-omg");
        boy.boyheadPling = new Sprite("boy-pling");
        boy.boyheadConfusion = new Sprite("boy-confused");

        GameObject dialogLeft = Kit.Sprite("DialogLeft", null, -2, 2.6f, "what-would-you-like", 3, 1).gameObject;
        GameObject dialogRight = Kit.Sprite("DialogRight", null, 2, 2.6f, "dialog", 3, 1).gameObject;
        SpriteRenderer dialogText = Kit.Sprite("DialogRightText", dialogRight.transform, 0, 0, "pay-money-text", 2.5f, 0.8f);

        FoodItemManager items = Kit.Make("FoodItems", null).AddComponent<FoodItemManager>();
        FoodItemScript[] dishes = new FoodItemScript[4];
        // Dishes stand 2 apart at x -3, -1, 1 and 3, and each itemID equals the dish's index in
        // the dishes array.
        for (int i = 0; i < 4; i++)
        {
            GameObject dish = Kit.Sprite("Item" + i, null, -3 + 2 * i, 0.4f, "dish" + i, 1.2f, 1.2f).gameObject;
            GameObject price = Kit.Make("Price", dish.transform, 0, -0.9f);
            GameObject select = Kit.Sprite("Select", dish.transform, 0, 1.1f, "select-button", 0.8f, 0.5f).gameObject;
            select.AddComponent<SelectItemBtnScript>().Set("foodItemManager", items);
            // Each dish's price tag is a ThreeDigitNumber on its Price child, 0.9 below the dish;
            // the select button sits 1.1 above.
            dishes[i] = dish.AddComponent<FoodItemScript>().Set("priceObj", price).Set("priceTag", Number(price.transform, digits))
                .Set("selectItemButton", select).Set("itemSelectIndicator", Kit.Sprite("Indicator", dish.transform, 0, 0, "ring").gameObject);
            dishes[i].itemID = i;
        }

        WalletManager wallet = Kit.Make("WalletManager", null).AddComponent<WalletManager>();
        // The wallet starts at y -6 and its walletup tween moves it to -1.8 in 0.5 s.
        GameObject walletObj = Kit.Sprite("Wallet", null, 0, -6, "wallet", 9, 1.4f).gameObject;
        Kit.Tween(walletObj, "walletup", DOTweenAnimation.AnimationType.Move, new Vector3(0, -1.8f, 0), 0.5f);
        GameObject[] money = new GameObject[Values.Length];
        // Pieces are laid 1.3 apart from x -3.9 to 3.9, so the seven values sit evenly about the
        // wallet's centre. 1 << MoneyLayer turns the layer number into the one-bit mask passed as
        // m_DragLayers.
        for (int i = 0; i < Values.Length; i++)
        {
            money[i] = Kit.Sprite(MoneyName(Values[i]), walletObj.transform, -3.9f + 1.3f * i, 0, MoneyName(Values[i]).ToLowerInvariant(), 1, 0.8f).gameObject;
            Kit.Box<BoxCollider2D>(money[i], 1, 0.8f, false, MoneyLayer);
            money[i].AddComponent<CurrencyScript>().Set("value", Values[i]).Set("m_DragLayers", (LayerMask)(1 << MoneyLayer)).Set("manager", wallet);
        }
        Transform coins = Kit.Make("CoinsInHand", null, 3.4f, 2).transform;
        Transform notes = Kit.Make("NotesInHand", null, 1.6f, 2).transform;
        // One loop builds both click areas at the positions of the coin and note containers, and
        // isCoin is true only for the coin area.
        foreach (Transform hand in new[] { coins, notes })
        {
            GameObject area = Kit.Make(hand == coins ? "CoinArea" : "NoteArea", null, hand.position.x, hand.position.y);
            Kit.Box<BoxCollider2D>(area, 1.4f, 1.2f, false, MoneyLayer);
            area.AddComponent<RemoveCurrencyClickArea>().Set("m_DragLayers", (LayerMask)(1 << MoneyLayer)).Set("manager", wallet)
                .Set("isCoin", hand == coins).isEnabled = true;
        }
        GameObject sum = Kit.Make("SumDisplay", null, 2.5f, 0.9f);
        GameObject confirm = Kit.Sprite("Confirm", null, 4.2f, -0.6f, "confirm-button", 1.2f, 0.6f).gameObject;
        confirm.AddComponent<ConfirmPriceBtnScript>().Set("gameManager", manager);
        // addedCoinsContainer receives the coin container and addedCurrencyContainer the note one.
        // The running sum goes to a three-digit display on SumDisplay.
        wallet.Set("walletCurrencies", money).Set("addedCoinsContainer", coins).Set("addedCurrencyContainer", notes)
            .Set("CurrencyValues", Values).Set("addedCurrencySortLayerName", "Hand").Set("priceDisplay", Number(sum.transform, digits))
            .Set("confirmButton", confirm).Set("currencyClickSFX", Kit.Clip("coin"));
        items.Set("foodItems", dishes).Set("MoveToPos", Kit.Make("Counter", null, 0, 1.2f).transform).Set("wallet", walletObj)
            .Set("cookHandStraight", handStraight.gameObject).Set("cookHandDown", handDown.gameObject).Set("currencyPriceDisplay", sum)
            .Set("leftDialog", dialogLeft).Set("rightDialog", dialogRight).Set("boy", boy).Set("ClickSFX", Kit.Clip("click"));

        // The wrong and correct symbols share the spot (4.2, 0.6), just above the confirm button.
        GameObject wrong = Kit.Sprite("Wrong", null, 4.2f, 0.6f, "cross").gameObject;
        wrong.AddComponent<DelayDeactivate>();
        GameObject next = Kit.Sprite("Next", null, 4.2f, -1.6f, "next-button", 1.2f, 0.6f).gameObject;
        next.AddComponent<NextBtnScript>().Set("gameManager", manager);
        GameOverScreenScript gameOver = Kit.GameOver(canvas, manager.RestartGame, manager.RestartGame, manager.GotoPreviousMenu);
        manager.currentRound = 0;
        // payMoneyText is read from the dialog renderer's sprite as it was built. So the manager
        // holds both that sprite and thankYouText for the same renderer.
        manager.Set("camManager", camManager).Set("foodItemManager", items).Set("walletManager", wallet).Set("boy", boy)
            .Set("dialogBoxLeft", dialogLeft).Set("dialogBoxTextRight", dialogText).Set("payMoneyText", dialogText.sprite)
            .Set("thankYouText", new Sprite("thank-you-text")).Set("wrongSymbol", wrong)
            .Set("correctSymbol", Kit.Sprite("Correct", null, 4.2f, 0.6f, "tick").gameObject).Set("nextButton", next)
            .Set("gameoverPanel", gameOver).Set("gameoverPanelObj", gameOver.gameObject)
            .Set("GameMusic", Kit.Clip("food-music")).Set("CorrectSFX", Kit.Clip("correct")).Set("ErrorSFX", Kit.Clip("wrong"))
            .Set("ClickSFX", Kit.Clip("click")).Set("GameCompleteSFX", Kit.Clip("complete"));
        Kit.Button("Back", canvas, manager.GotoPreviousMenu);
    }

    /// <summary>A three-digit number shown by three digit sprites.</summary>
    private static ThreeDigitNumber Number(Transform parent, Sprite[] digits)
    {
        // The component goes on the parent itself, and its digits are made as the parent's
        // children, running right to left: ones at +0.3, tens at 0 and hundreds at -0.3.
        ThreeDigitNumber number = parent.gameObject.AddComponent<ThreeDigitNumber>()
            .Set("onesDigit", Kit.Sprite("Ones", parent, 0.3f, 0, "0", 0.3f, 0.4f))
            .Set("tensDigit", Kit.Sprite("Tens", parent, 0, 0, "0", 0.3f, 0.4f))
            .Set("hundredsDigit", Kit.Sprite("Hundreds", parent, -0.3f, 0, "0", 0.3f, 0.4f));
        number.numberSprites = digits;
        return number;
    }
}
