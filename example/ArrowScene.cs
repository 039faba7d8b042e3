/*
 * The balloon-arrow activity (arrowgame), built in code in place of its scene file. The archer
 * stands at the left on a lift; four rows of balloon slots lie before the bull's-eye at the right.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the balloon-shooting level in code and hands every piece to ArrowGameManager. The archer
/// moves between the four RowHeights with a lift beneath him. A mouse-dragged bow carries the
/// loaded arrow and a three-dot aiming line. BalloonGeneratorScript gets four rows of nine slots
/// and one balloon prefab per colour. The quiver, its reload icons and ArrowHolderScript deal with
/// reloading, and a trigger behind the bull's-eye reports to the manager through BoundsAreaScript.
/// The manager is created after most objects, so most references reach it at the end through
/// chained Set calls that pair a member name with a value.
/// </summary>
public static class ArrowScene
{
    /// <summary>
    /// Row y positions run from top to bottom. The archer starts on entry 1 (0.8), and his
    /// yMoveLimits of -2.4 to 2.4 match the last and first entries.
    /// </summary>
    public static readonly float[] RowHeights = { 2.4f, 0.8f, -0.8f, -2.4f };

    public static void Build()
    {
        Kit.Camera();
        Transform prefabs = Kit.Prefabs();
        Transform canvas = Kit.Make("Canvas", null).transform;
        Sprite[] digits = Kit.Digits();

        // The board is created with a RectTransform, and the Target label is made under it; it is
        // placed at (-6, 4).
        GameObject board = new GameObject("TargetBoard", typeof(RectTransform));
        board.transform.position = new Vector3(-6, 4, 0);
        Text target = Kit.Label("Target", board.transform, "");
        TargetCountBoardScript boardScript = board.AddComponent<TargetCountBoardScript>().Set("targetText", target);

        GameObject number = Kit.Sprite("Number", prefabs, 0, 0, "0", 0.5f, 0.7f).gameObject;
        // Zero scale keeps the number prefab invisible at first; its scalein tween takes it to
        // scale one in 0.3 s.
        number.transform.localScale = Vector3.zero;
        number.AddComponent<NumberScript>().Set("showOnStart", true).numberSprites = digits;
        Kit.Tween(number, "scalein", DOTweenAnimation.AnimationType.Scale, Vector3.one, 0.3f);
        // Each colour gives one balloon prefab with a trigger collider, an Animator given an
        // explode event at 0.3 that names RemoveBalloonGameObject, and the shared number prefab.
        GameObject[] balloons = new GameObject[4];
        string[] colours = { "red", "blue", "green", "yellow" };
        for (int i = 0; i < 4; i++)
        {
            balloons[i] = Kit.Sprite("Balloon", prefabs, 0, 0, "balloon-" + colours[i]).gameObject;
            Kit.Box<BoxCollider2D>(balloons[i], 1, 1, true);
            balloons[i].AddComponent<Animator>().AddEvent("explode", 0.3f, "RemoveBalloonGameObject");
            balloons[i].AddComponent<BalloonScript>().NumberPrefab = number;
        }

        // This spare arrow, built under the prefab root, goes to ArrowHolderScript as ArrowPrefab.
        // The arrow made on the bow further down is the one first handed to the manager as
        // activeArrow.
        GameObject arrowPrefab = Arrow("Arrow", prefabs, 0, 0);
        Transform quiver = Kit.Sprite("Quiver", null, -8, -4, "quiver").transform;
        // The quiver scales toward 1.2 and back with -1 loops of Yoyo, so the pulse repeats
        // without end.
        Kit.Tween(quiver.gameObject, "YOYO", DOTweenAnimation.AnimationType.Scale, new Vector3(1.2f, 1.2f, 1), 0.4f, false, -1, LoopType.Yoyo);

        GameObject lift = Kit.Sprite("Lift", null, -7, -0.2f, "lift").gameObject;
        GameObject spring = Kit.Sprite("Spring", lift.transform, 0, -1, "spring").gameObject;
        GameObject archer = Kit.Sprite("Archer", null, -7, RowHeights[1], "archer").gameObject;
        archer.AddComponent<Animator>();
        // The lift numbers line up with the archer's range. Adding playerPosOffset -1 to the
        // limits 2.4 and -2.4 gives 1.4 and -3.4, exactly maxPosY and minPosY. The spring is given
        // scale bounds 0.5 and 2.
        ArrowPlayerScript player = archer.AddComponent<ArrowPlayerScript>().Set("yMoveLimits", new Vector2(-2.4f, 2.4f));
        lift.AddComponent<LifterScript>()
            .Set("playerObj", archer).Set("playerPosOffset", -1f).Set("liftSpring", spring)
            .Set("liftMaxScale", 2f).Set("liftMinScale", 0.5f).Set("maxPosY", 1.4f).Set("minPosY", -3.4f);
        GameObject bow = Kit.Sprite("Bow", archer.transform, 0.6f, 0, "bow", 0.4f, 1.4f).gameObject;
        // The archer is listed as a follow object with offset -0.6, the mirror of the bow's 0.6
        // place on the archer.
        DragWithMouse bowDrag = bow.AddComponent<DragWithMouse>()
            .Set("dragConstraint", 2).Set("followObjects", new[] { archer }).Set("followObjectOffsets", new[] { new Vector2(-0.6f, 0) });
        // ArrowEnd and the loaded arrow sit at the same spot, 0.6 ahead of the bow. So the
        // holder's end reference matches where the loaded arrow rests.
        GameObject arrowEnd = Kit.Make("ArrowEnd", bow.transform, 0.6f, 0);
        GameObject arrow = Arrow("Arrow", bow.transform, 0.6f, 0);
        arrow.GetComponent<ArrowScript>().Set("forceInitPositionOnStart", true);
        // The aiming line starts 1.4 ahead of the bow. Its dots lie at 0, 0.8 and 1.6 along it,
        // and its end marker at 2.4.
        GameObject line = Kit.Make("ShootLine", bow.transform, 1.4f, 0);
        Transform[] dots = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            dots[i] = Kit.Sprite("Dot" + i, line.transform, i * 0.8f, 0, "dot", 0.1f, 0.1f).transform;
        }
        line.AddComponent<ShootDottedLineScript>().trails = dots;
        line.GetComponent<ShootDottedLineScript>().endPos = Kit.Make("LineEnd", line.transform, 2.4f, 0).transform;

        // There are four rows of nine empty slots; each row starts at x -3 and slots are 1.1
        // apart. The last slot is at 5.8 (-3 + 8 × 1.1), short of the bull's-eye at 7.4 and the
        // bounds trigger at 8.2.
        GameObject rows = Kit.Make("Rows", null, 0, 0);
        GameObject[] rowObjects = new GameObject[4];
        for (int r = 0; r < 4; r++)
        {
            rowObjects[r] = Kit.Make("Row" + r, rows.transform, -3, RowHeights[r]);
            for (int s = 0; s < 9; s++)
            {
                Kit.Make("Slot" + s, rowObjects[r].transform, s * 1.1f, 0);
            }
        }
        // Kit.Box returns the collider, so BullsEyeScript is added through its gameObject.
        Kit.Box<BoxCollider2D>(Kit.Sprite("BullsEye", null, 7.4f, 0, "bullseye", 0.4f, 6).gameObject, 0.4f, 6, true)
            .gameObject.AddComponent<BullsEyeScript>();
        GameObject bounds = Kit.Make("BoundsArea", null, 8.2f, 0);
        Kit.Box<BoxCollider2D>(bounds, 2, 10, true);

        GameObject particle = Kit.Sprite("Spark", prefabs, 0, 0, "spark", 0.2f, 0.2f).gameObject;
        particle.AddComponent<Particle2D>();
        // This emitter does not loop. It gives two particles every 0.1 s, fading from white to
        // clear, with speeds between (-2, 1) and (2, 3), a scale range of 1 to 0.2 and gravity -3.
        ParticleEmitter2D particles = Kit.Make("Particles", null, 0, 3).AddComponent<ParticleEmitter2D>()
            .Set("isLoop", false).Set("particleSprite", particle).Set("emitInterval", 0.1f).Set("numParticlePerEmit", 2)
            .Set("startColor", Color.white).Set("endColor", new Color(1, 1, 1, 0)).Set("minSpeed", new Vector2(-2, 1))
            .Set("maxSpeed", new Vector2(2, 3)).Set("scaleRange", new Vector2(1, 0.2f)).Set("gravity", new Vector2(0, -3))
            .Set("rotateSpeedRange", new Vector2(-5, 5));
        SpriteRenderer kid = Kit.Sprite("KidJump", null, -4, -4, "kid-boy");
        kid.gameObject.AddComponent<Animator>();
        kid.gameObject.AddComponent<ResetAnimator>().FemaleSprite = new Sprite("kid-girl");

        // The manager is made only here, after the objects it will reference, and goes straight to
        // the bounds script and the balloon generator.
        ArrowGameManager manager = Kit.Make("GameManager", null).AddComponent<ArrowGameManager>();
        bounds.AddComponent<BoundsAreaScript>().Set("manager", manager);
        BalloonGeneratorScript generator = Kit.Make("Balloons", null).AddComponent<BalloonGeneratorScript>();
        generator.BalloonRows = rowObjects;
        generator.balloonPrefabs = balloons;
        generator.balloonParent = Kit.Make("BalloonParent", null);
        generator.arrowGameManager = manager;
        // Four reload icons sit centred on the quiver at x -0.45, -0.15, 0.15 and 0.45, as many as
        // the starting numArrowsRemaining.
        GameObject[] reloadIcons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            reloadIcons[i] = Kit.Sprite("ReloadArrow" + i, quiver, 0.3f * i - 0.45f, 0.8f, "arrow-icon", 0.2f, 0.8f).gameObject;
        }
        ArrowHolderScript holder = Kit.Make("ArrowHolder", null).AddComponent<ArrowHolderScript>()
            .Set("BowHolderClickArea", quiver.GetComponent<SpriteRenderer>()).Set("ArrowPrefab", arrowPrefab)
            .Set("ArrowStartPosReference", quiver.gameObject).Set("ArrowEndPosReference", arrowEnd)
            .Set("ReloadText", Kit.Label("ReloadText", canvas, "Reload").gameObject).Set("ReloadButton", Kit.Button("Reload", canvas, null).gameObject)
            .Set("ReloadArrows", reloadIcons).Set("manager", manager);

        Text ready = Kit.Label("ReadyText", canvas, "Ready? Shoot!");
        Button shoot = Kit.Button("Shoot", canvas, manager.ReleaseTheArrow);
        // Up and Down share one release handler. The flag passed on press picks the direction:
        // true for up, false for down.
        EventTrigger up = Kit.Control("Up", canvas, () => player.OnMoveButtonDown(true), player.OnMoveButtonUp);
        EventTrigger down = Kit.Control("Down", canvas, () => player.OnMoveButtonDown(false), player.OnMoveButtonUp);
        Kit.Button("Back", canvas, manager.GotoPreviousMenu);
        manager.infotext = Kit.Label("InfoText", canvas, "");
        GameOverScreenScript gameOver = Kit.GameOver(canvas, manager.ReloadGame, manager.OnLoadNextLevelClicked, manager.GotoPreviousMenu);
        // The manager gets five rounds and starts with four arrows, the same count as the reload
        // icons.
        manager.maxNumOfRounds = 5;
        manager.numArrowsRemaining = 4;
        // PlayerUpBtn and PlayerDownBtn are read with GetComponent<Button> from the objects that
        // Kit.Control made.
        manager.Set("targetBoardScript", boardScript).Set("activeArrow", arrow.GetComponent<ArrowScript>())
            .Set("ArrowPlayer", player).Set("Bow", bow).Set("ShootLine", line).Set("ReadyToShootText", ready.gameObject)
            .Set("arrowHolder", holder).Set("balloonGenerator", generator).Set("gameoverScript", gameOver.gameObject)
            .Set("playerDragScript", bowDrag).Set("particleEmitter2D", particles).Set("kidJump", kid.gameObject)
            .Set("ArrowShootButton", shoot.gameObject).Set("PlayerUpBtn", up.GetComponent<Button>())
            .Set("PlayerDownBtn", down.GetComponent<Button>())
            .Set("GameMusic", Kit.Clip("arrow-music")).Set("ArrowPullSFX", Kit.Clip("pull")).Set("ArrowReleaseSFX", Kit.Clip("release"))
            .Set("BalloonPopSFX", Kit.Clip("pop")).Set("wrongAnswerSFX", Kit.Clip("wrong")).Set("correctAnswerSFX", Kit.Clip("correct"))
            .Set("GameCompleteSFX", Kit.Clip("complete"));
    }

    /// <summary>An arrow tagged "Arrow" with a trigger and a kinematic body.</summary>
    private static GameObject Arrow(string name, Transform parent, float x, float y)
    {
        GameObject arrow = Kit.Sprite(name, parent, x, y, "arrow", 1.2f, 0.2f).gameObject;
        arrow.tag = "Arrow";
        Kit.Box<BoxCollider2D>(arrow, 1.2f, 0.2f, true);
        Kit.Body(arrow, RigidbodyType2D.Kinematic, 0);
        arrow.AddComponent<ArrowScript>();
        return arrow;
    }
}
