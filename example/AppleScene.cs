/*
 * The apple-collecting activity (applegame), built in code in place of its scene file. Apple
 * bunches grow on six spots of the tree; the basket slides along above the ground.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Assembles the apple-counting scene from code and wires every object into
/// CollectAppleGameManager. Prefab objects are built under the prefab root: a falling apple, a
/// numbered apple bunch and five apple groups. The tree, six spawn spots, ground, basket and UI are
/// built in the scene itself. References reach each component through chained Set calls that pair a
/// member name with a value. For that reason the manager is created before the basket that points
/// to it and before the game-over screen, whose buttons call its methods.
/// </summary>
public static class AppleScene
{
    public static void Build()
    {
        Kit.Camera();
        Transform prefabs = Kit.Prefabs();
        Transform canvas = Kit.Make("Canvas", null).transform;
        Sprite[] digits = Kit.Digits();
        Kit.Sprite("Tree", null, -1, 1, "tree", 14, 6);

        // The falling apple gets a box collider and a dynamic body so that it drops under gravity.
        // It is passed to the bunch below as FallApplePrefab.
        GameObject apple = Kit.Sprite("FallingApple", prefabs, 0, 0, "apple", 0.3f, 0.3f).gameObject;
        Kit.Box<BoxCollider2D>(apple, 0.3f, 0.3f);
        Kit.Body(apple, RigidbodyType2D.Dynamic);
        apple.AddComponent<FallAppleScript>();
        GameObject bunch = Kit.Sprite("AppleBunch", prefabs, 0, 0, "apple-bunch", 1.2f, 1.2f).gameObject;
        // The bunch carries two digit displays, tens at x -0.25 and units at +0.25 from its
        // centre, and both read from the same digit sprite array.
        NumberScript tens = Kit.Sprite("Tens", bunch.transform, -0.25f, 0, "0", 0.5f, 0.7f).gameObject.AddComponent<NumberScript>();
        NumberScript units = Kit.Sprite("Units", bunch.transform, 0.25f, 0, "0", 0.5f, 0.7f).gameObject.AddComponent<NumberScript>();
        tens.numberSprites = digits;
        units.numberSprites = digits;
        bunch.AddComponent<AppleOnTreeScript>().Set("leftDigit", tens).Set("rightDigit", units)
            .Set("FallApplePrefab", apple).Set("AppleClickSFX", Kit.Clip("apple-click"));
        // Each entry becomes one group prefab whose NumOfApples equals its name's suffix, e.g.
        // index 0 gives AppleGroup2 with 2 apples. The order here is the order of the ApplePrefabs
        // array the manager receives.
        int[] groupCounts = { 2, 3, 4, 1, 5 };
        GameObject[] groups = new GameObject[groupCounts.Length];
        for (int i = 0; i < groups.Length; i++)
        {
            groups[i] = Kit.Make("AppleGroup" + groupCounts[i], prefabs);
            groups[i].AddComponent<AppleGroupScript>().NumOfApples = groupCounts[i];
        }
        // Spots run left to right, 2.2 apart, and alternate in height: x = -6 + 2.2i and y = 3 +
        // 0.5·(i % 2). So spot 0 is at (-6, 3), spot 1 at (-3.8, 3.5) and spot 5 at (5, 3.5).
        GameObject[] spots = new GameObject[6];
        for (int i = 0; i < spots.Length; i++)
        {
            spots[i] = Kit.Make("Spot" + i, null, -6 + 2.2f * i, 3 + 0.5f * (i % 2));
        }

        CollectAppleGameManager manager = Kit.Make("GameManager", null).AddComponent<CollectAppleGameManager>();
        GameObject ground = Kit.Sprite("Ground", null, 0, -4.5f, "ground", 18, 1).gameObject;
        // The ground is tagged "ground" and keeps a solid collider, unlike the basket's trigger
        // below.
        ground.tag = "ground";
        Kit.Box<BoxCollider2D>(ground, 18, 1);
        GameObject basket = Kit.Sprite("Basket", null, 0, -3, "basket", 1.6f, 0.8f).gameObject;
        // The basket's collider is made a trigger by the final true argument, and it is 0.2
        // shorter than the 0.8 sprite height. DragWithMouse gets dragConstraint 1, the same value
        // the brick game's pad gets.
        Kit.Box<BoxCollider2D>(basket, 1.6f, 0.6f, true);
        basket.AddComponent<BasketScript>().Set("manager", manager);
        basket.AddComponent<DragWithMouse>().Set("dragConstraint", 1);
        GameObject hint = Kit.Sprite("TapHint", null, 5, -1, "tap-here", 1.5f, 1).gameObject;
        hint.AddComponent<ClickMeDestroy>();

        // RestartGame is passed as two of the three game-over callbacks, and GotoPreviousMenu is
        // the third.
        GameOverScreenScript gameOver = Kit.GameOver(canvas, manager.RestartGame, manager.RestartGame, manager.GotoPreviousMenu);
        // The correct and wrong symbols share the spot (6, 2). CollectedApples and ApplesInTree
        // are empty parents handed over as the holders for collected apples and tree apples.
        manager.Set("CollectAppleCountText", Kit.Label("Target", canvas, "")).Set("AppleOnTreePrefab", bunch)
            .Set("ApplePrefabs", groups).Set("ApplePositions", spots)
            .Set("correctSymbol", Kit.Sprite("Correct", null, 6, 2, "tick").gameObject)
            .Set("wrongSymbol", Kit.Sprite("Wrong", null, 6, 2, "cross").gameObject)
            .Set("CollectedApplesGroup", Kit.Make("CollectedApples", null)).Set("ApplesGroupsInTree", Kit.Make("ApplesInTree", null))
            .Set("NextButton", Kit.Button("Next", canvas, manager.ShowNextValue).gameObject)
            .Set("AppleCollectText", Kit.Label("Collected", canvas, "0")).Set("TutorialObj", hint).Set("gameOverScreen", gameOver)
            .Set("GameMusic", Kit.Clip("apple-music")).Set("CorrectSFX", Kit.Clip("correct")).Set("ErrorSFX", Kit.Clip("wrong"))
            .Set("ClickSFX", Kit.Clip("click")).Set("GameCompleteSFX", Kit.Clip("complete"));
        Kit.Button("Back", canvas, manager.GotoPreviousMenu);
    }
}
