/*
 * The candy-jump activity (jumpgame), built in code in place of its scene file. The runner runs
 * along the ground between two walls; each level holds a row of candies and a raised platform.
 * The door stands near the start; the camera follows the runner between its limits.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the candy-collecting platformer in code and wires it to AppleJumpGameManager. Three level
/// objects, each with a platform and a row of candies, are built up front; only the first stays
/// active, and the manager gets all three as levelArray. The runner has a dynamic body and a
/// trigger at its feet, and a shadow follows it along x. The camera tracks the runner between two
/// markers while hills and clouds get parallax offsets. A hidden door and two particle emitters
/// complete the manager's references.
/// </summary>
public static class JumpScene
{
    public static void Build()
    {
        Camera cam = Kit.Camera();
        Transform prefabs = Kit.Prefabs();
        Transform canvas = Kit.Make("Canvas", null).transform;
        GameObject hills = Kit.Sprite("Hills", null, 0, -1, "hills", 30, 4).gameObject;
        GameObject clouds = Kit.Sprite("Clouds", null, 0, 3, "clouds", 30, 2).gameObject;

        GameObject ground = Kit.Sprite("Ground", null, 6, -4, "ground", 30, 1).gameObject;
        ground.tag = "platform";
        Kit.Box<BoxCollider2D>(ground, 30, 1);
        foreach (float x in new[] { -8.5f, 20.5f })
        {
            GameObject wall = Kit.Sprite(x < 0 ? "LeftWall" : "RightWall", null, x, 0, "wall", 1, 10).gameObject;
            wall.tag = "bounds";
            Kit.Box<BoxCollider2D>(wall, 1, 10);
        }

        AppleJumpGameManager manager = Kit.Make("GameManager", null).AddComponent<AppleJumpGameManager>();
        // Candy counts per level are 11, 16 and 23; each count also becomes that level's
        // numApples.
        int[] candies = { 11, 16, 23 };
        AppleLevelManager[] levels = new AppleLevelManager[3];
        for (int l = 0; l < 3; l++)
        {
            GameObject level = Kit.Make("Level" + l, null);
            // Platforms move right level by level, to x 4, 8 and 12.
            GameObject platform = Kit.Sprite("Platform", level.transform, 4 + 4 * l, -1, "platform", 3, 0.5f).gameObject;
            platform.tag = "platform";
            Kit.Box<BoxCollider2D>(platform, 3, 0.5f);
            GameObject container = Kit.Make("Candies", level.transform);
            for (int i = 0; i < candies[l]; i++)
            {
                // Candies spread over 22 units from x -5 with a step of 22/count. Level 0 places
                // 11 candies 2 apart, from -5 to 15, and level 2 places 23 about 0.96 apart. The
                // float literal 22f keeps the division from truncating.
                GameObject candy = Kit.Sprite("Candy" + i, container.transform, -5 + 22f * i / candies[l], -2.9f, "candy", 0.6f, 0.6f).gameObject;
                Kit.Box<BoxCollider2D>(candy, 0.6f, 0.6f, true);
                candy.AddComponent<AppleScript>().SetManager(manager);
                // Each candy gets two tweens, with ids scaleup (to scale one) and scaledown (to
                // zero).
                Kit.Tween(candy, "scaleup", DOTweenAnimation.AnimationType.Scale, Vector3.one, 0.3f);
                Kit.Tween(candy, "scaledown", DOTweenAnimation.AnimationType.Scale, Vector3.zero, 0.3f);
            }
            levels[l] = level.AddComponent<AppleLevelManager>().Set("appleContainer", container).Set("numApples", candies[l]);
            // Only level 0 starts active; levels 1 and 2 are built but hidden.
            level.SetActive(l == 0);
        }

        GameObject runner = Kit.Sprite("Runner", null, -6, -2.5f, "runner", 0.8f, 1.2f).gameObject;
        runner.tag = "Player";
        // The runner is tagged Player. Its Feet child, 0.65 below its centre, has a 0.6 by 0.2
        // trigger and becomes the groundCheck.
        Kit.Box<BoxCollider2D>(runner, 0.8f, 1.2f);
        Kit.Body(runner, RigidbodyType2D.Dynamic);
        GameObject art = Kit.Make("RunnerArt", runner.transform);
        art.AddComponent<Animator>();
        GameObject feet = Kit.Make("Feet", runner.transform, 0, -0.65f);
        Kit.Box<BoxCollider2D>(feet, 0.6f, 0.2f, true);
        GameObject shadow = Kit.Sprite("Shadow", null, -6, -3.45f, "shadow", 0.8f, 0.2f).gameObject;
        shadow.AddComponent<FollowScript>().Set("xFollow", true).Set("FollowTarget", runner.transform);
        // The animated art is a child of the runner, so the Animator and the body live on
        // different objects. velocity and jumpForce are passed as they stand.
        PlatformerPlayerScript player = runner.AddComponent<PlatformerPlayerScript>().Set("velocity", new Vector2(2.5f, 0))
            .Set("jumpForce", -450f).Set("jumpSprite", new Sprite("runner-jump")).Set("player", art)
            .Set("groundCheck", feet.AddComponent<GroundDetect>()).Set("JumpSFX", Kit.Clip("jump")).Set("playerShadow", shadow);

        GameObject door = Kit.Sprite("Door", null, 0, -2.5f, "door", 1, 2).gameObject;
        Kit.Box<BoxCollider2D>(door, 1, 2, true);
        door.AddComponent<NextDoorScript>().Set("manager", manager);
        // The door starts inactive, and nothing in this method turns it on.
        door.SetActive(false);
        GameObject spark = Kit.Sprite("Spark", prefabs, 0, 0, "spark", 0.2f, 0.2f).gameObject;
        spark.AddComponent<Particle2D>();
        // CandyFX gets fxSource as its source object while WinFX gets none; fxSource also goes to
        // the manager as particleSourcePos.
        GameObject fxSource = Kit.Make("CandyFXSource", null);
        GameObject score = Kit.Sprite("ScoreIcon", null, -7.5f, 4.2f, "candy").gameObject;
        GameOverScreenScript gameOver = Kit.GameOver(canvas, manager.RestartGame, manager.RestartGame, manager.GotoPreviousMenu);
        // appleCollectAnim is the tween Kit.Tween returns for the score icon: scale 1.3 for 0.15 s
        // with 2 Yoyo loops.
        manager.Set("scoreText", Kit.Label("Score", canvas, ":0")).Set("titleText", Kit.Label("Title", canvas, ""))
            .Set("nextLevelButton", Kit.Button("NextLevel", canvas, manager.LoadNextLevel, "Next level").gameObject)
            .Set("appleCollectAnim", Kit.Tween(score, "punch", DOTweenAnimation.AnimationType.Scale, new Vector3(1.3f, 1.3f, 1), 0.15f, false, 2, LoopType.Yoyo))
            .Set("doorToNextLevel", door).Set("levelArray", levels).Set("player", player)
            .Set("particleFX", Emitter("CandyFX", spark, fxSource)).Set("LevelWinParticleFX", Emitter("WinFX", spark, null))
            .Set("particleSourcePos", fxSource).Set("showWayArrow", Kit.Sprite("WayArrow", canvas, 0, 0, "way-arrow").gameObject)
            .Set("gameoverscreenScript", gameOver)
            .Set("CollectSFX", Kit.Clip("collect")).Set("GameCompleteSFX", Kit.Clip("complete")).Set("LevelCompleteSFX", Kit.Clip("level-complete"))
            .Set("EnterDoorSFX", Kit.Clip("door")).Set("MusicBGM", Kit.Clip("jump-music"));
        Kit.Button("Back", canvas, manager.GotoPreviousMenu);
        // The camera is bounded by markers at x 0 and 11.9 and set to horizontal only.
        // parallaxInitPos starts as two zero vectors, one per parallax object, and hills and
        // clouds get offsets 2 and 4.
        cam.gameObject.AddComponent<CameraTrackScript>().Set("leftPos", Kit.Make("CameraLeft", null, 0, 0))
            .Set("rightPos", Kit.Make("CameraRight", null, 11.9f, 0)).Set("target", runner)
            .Set("parallaxObjects", new[] { hills, clouds }).Set("parallaxInitPos", new Vector3[2])
            .Set("parallaxOffsets", new[] { 2f, 4f }).Set("horizontalOnly", true);
    }

    /// <summary>
    /// Both emitters share the same settings: no loop, three particles every 0.05 s, white fading
    /// to clear, and gravity -4. Only the name and source object differ.
    /// </summary>
    private static ParticleEmitter2D Emitter(string name, GameObject particle, GameObject source)
    {
        return Kit.Make(name, null, 0, 2).AddComponent<ParticleEmitter2D>()
            .Set("isLoop", false).Set("particleSprite", particle).Set("sourceObj", source).Set("emitInterval", 0.05f)
            .Set("numParticlePerEmit", 3).Set("startColor", Color.white).Set("endColor", new Color(1, 1, 1, 0))
            .Set("minSpeed", new Vector2(-2, 1)).Set("maxSpeed", new Vector2(2, 3)).Set("scaleRange", new Vector2(1, 0.2f))
            .Set("gravity", new Vector2(0, -4)).Set("rotateSpeedRange", new Vector2(-5, 5));
    }
}
