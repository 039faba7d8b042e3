/*
 * The brick-sum game (brickgame), built in code in place of its scene file. The ball rests on the
 * pad at the bottom; a row of three or of four numbered bricks hangs near the top, inside walls.
 */
using UnityEngine;

/// <summary>
/// Builds the brick-sum level in code: four walls, a draggable pad with a launch ball, two hidden
/// brick rows and a sum display, all handed to BreakoutGameManager. The ball script is created
/// before the manager and receives it afterwards, because the manager also needs the ball script.
/// Each brick and the sum show their values through a TwoDigitNumber fed the shared digit sprites.
/// The launch arrow rides on the ball, and its angle is set to 70 with overrideArrowAngle on.
/// </summary>
public static class BrickScene
{
    public static void Build()
    {
        Kit.Camera();
        Transform canvas = Kit.Make("Canvas", null).transform;
        Sprite[] digits = Kit.Digits();
        // Each tuple holds name, x, y, width and height. Only Bottom is tagged "bounds"; the other
        // walls keep the tag they were made with.
        foreach (var wall in new[] { ("LeftWall", -9.4f, 0f, 1f, 12f), ("RightWall", 9.4f, 0f, 1f, 12f), ("TopWall", 0f, 5.5f, 20f, 1f), ("Bottom", 0f, -5.5f, 20f, 1f) })
        {
            GameObject go = Kit.Sprite(wall.Item1, null, wall.Item2, wall.Item3, "wall", wall.Item4, wall.Item5).gameObject;
            Kit.Box<BoxCollider2D>(go, wall.Item4, wall.Item5);
            go.tag = wall.Item1 == "Bottom" ? "bounds" : go.tag;
        }

        GameObject pad = Kit.Sprite("Pad", null, 0, -3.5f, "pad", 2, 0.3f).gameObject;
        Kit.Box<BoxCollider2D>(pad, 2, 0.3f);
        pad.AddComponent<DragWithMouse>().Set("dragConstraint", 1);
        GameObject padPos = Kit.Make("BallPlace", pad.transform, 0, 0.45f);
        // The ball starts at y -3.05, which is the pad's -3.5 plus the 0.45 offset given to
        // BallPlace. Its body is kinematic and is given bounciness 1.
        GameObject ball = Kit.Sprite("Ball", null, 0, -3.05f, "ball", 0.4f, 0.4f).gameObject;
        Kit.Box<BoxCollider2D>(ball, 0.4f, 0.4f);
        Kit.Body(ball, RigidbodyType2D.Kinematic, 0).bounciness = 1;
        ball.AddComponent<AddForce>().Set("forcetype", 1).Set("maxForce", 500f);
        GameObject arrow = Kit.Sprite("Arrow", ball.transform, 0, 0, "launch-arrow", 0.2f, 1).gameObject;
        BreakoutBallScript ballScript = ball.AddComponent<BreakoutBallScript>().Set("padPosReference", padPos);

        GameObject[] groups = new GameObject[2];
        for (int g = 0; g < 2; g++)
        {
            // Group 0 holds 3 bricks and group 1 holds 4. Bricks are centred on x 0 and spaced 3.2
            // apart: -3.2, 0 and 3.2 for three, and -4.8, -1.6, 1.6 and 4.8 for four.
            int count = 3 + g;
            groups[g] = Kit.Make("Bricks" + count, null, 0, 2);
            for (int i = 0; i < count; i++)
            {
                GameObject brick = Kit.Sprite("Brick" + i, groups[g].transform, (i - (count - 1) / 2f) * 3.2f, 0, "brick", 2, 0.8f).gameObject;
                // Assigning localScale replaces whatever scale the sprite was made with, so each
                // brick and its digit children shrink to 0.74.
                brick.transform.localScale = new Vector3(0.74f, 0.74f, 0.74f);
                Kit.Box<BoxCollider2D>(brick, 2, 0.8f);
                TwoDigitNumber number = brick.AddComponent<TwoDigitNumber>()
                    .Set("leftDigit", Kit.Sprite("Tens", brick.transform, -0.25f, 0, "0", 0.4f, 0.5f))
                    .Set("rightDigit", Kit.Sprite("Units", brick.transform, 0.25f, 0, "0", 0.4f, 0.5f));
                number.numberSprites = digits;
                brick.AddComponent<BrickScript>().Set("displayNumber", number);
            }
            // Both rows start inactive, and no row is switched on in this method.
            groups[g].SetActive(false);
        }

        BreakoutGameManager manager = Kit.Make("GameManager", null).AddComponent<BreakoutGameManager>();
        ballScript.Set("manager", manager);
        GameObject sum = Kit.Make("Sum", null, 0, 4.2f);
        // The sum display uses the same tens and units layout as a brick, at y 4.2 near the top
        // wall.
        TwoDigitNumber sumDisplay = sum.AddComponent<TwoDigitNumber>()
            .Set("leftDigit", Kit.Sprite("Tens", sum.transform, -0.25f, 0, "0", 0.4f, 0.5f))
            .Set("rightDigit", Kit.Sprite("Units", sum.transform, 0.25f, 0, "0", 0.4f, 0.5f));
        sumDisplay.numberSprites = digits;
        // targetCounts pairs with bricksGroups by index: 24 goes with the three-brick row and 28
        // with the four-brick row.
        manager.Set("arrowAngle", 70f).Set("overrideArrowAngle", true).Set("arrowOnBall", arrow)
            .Set("correctAnim", Kit.Sprite("Correct", null, 6, 4, "tick").gameObject).Set("wrongAnim", Kit.Sprite("Wrong", null, 6, 4, "cross").gameObject)
            .Set("sumDisplay", sumDisplay).Set("targetText", Kit.Label("Target", canvas, ""))
            .Set("NextButton", Kit.Button("Next", canvas, manager.ResetScene).gameObject)
            .Set("bricksGroups", groups).Set("targetCounts", new[] { 24, 28 }).Set("ballScript", ballScript);
    }
}
