/*
 * The train-wagon activity (traingame), built in code in place of its scene file. Three trains
 * roll in from the left to stop before their traffic posts; wagons sit behind each engine.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class TrainScene
{
    public const int WagonLayer = 8;

    public static void Build()
    {
        Kit.Camera();
        Transform canvas = Kit.Make("Canvas", null).transform;
        Sprite[] digits = Kit.Digits();
        Sprite[] wagonSprites = { new Sprite("wagon-red", 1, 0.8f), new Sprite("wagon-blue", 1, 0.8f), new Sprite("wagon-green", 1, 0.8f) };
        GameObject dragWagon = Kit.Sprite("DragWagon", null, 0, -6, "wagon-red", 1, 0.8f).gameObject;
        dragWagon.tag = "dragobj";
        Kit.Box<BoxCollider2D>(dragWagon, 1, 0.8f, true);
        Kit.Body(dragWagon, RigidbodyType2D.Kinematic, 0);
        dragWagon.AddComponent<DragWithMouse>();
        WagonScript dragged = dragWagon.AddComponent<WagonScript>().Set("wagonSprites", wagonSprites);
        dragged.isMoving = true;
        // Made after the dragged wagon, so a drop is seen in the frame the button goes up.
        TrainCountManager manager = Kit.Make("TrainManager", null).AddComponent<TrainCountManager>();
        dragged.Set("manager", manager);

        TrainScript[] trains = new TrainScript[3];
        TrafficPost[] posts = new TrafficPost[3];
        GameObject[] goButtons = new GameObject[3];
        Transform[] starts = new Transform[3];
        for (int t = 0; t < 3; t++)
        {
            float y = 3 - 3 * t;
            GameObject train = Kit.Sprite("Train" + t, null, -20, y, "engine", 1.4f, 1).gameObject;
            Kit.Box<BoxCollider2D>(train, 8.4f, 1.6f, true).offset = new Vector2(-3.4f, 0);
            WagonScript[] wagons = new WagonScript[6];
            for (int w = 0; w < 6; w++)
            {
                GameObject wagon = Kit.Sprite("Wagon" + w, train.transform, -1.3f - 1.1f * w, 0, "wagon-red", 1, 0.8f).gameObject;
                Kit.Box<BoxCollider2D>(wagon, 1, 0.8f, false, WagonLayer);
                wagons[w] = wagon.AddComponent<WagonScript>().Set("manager", manager).Set("wagonSprites", wagonSprites);
                wagons[w].m_DragLayers = 1 << WagonLayer;
                wagons[w].wagonID = w;
                wagons[w].trainID = t;
                wagons[w].isMoving = true;
            }
            GameObject highlight = Kit.Sprite("Highlight", train.transform, 0, 0.9f, "arrow-down", 0.4f, 0.4f).gameObject;
            highlight.SetActive(false);
            TrainScript script = train.AddComponent<TrainScript>();
            Kit.Tween(train, "movein", DOTweenAnimation.AnimationType.Move, new Vector3(3, y, 0), 2, false, 1, LoopType.Restart, script.OnTrainArriveCompleted);
            Kit.Tween(train, "moveout", DOTweenAnimation.AnimationType.Move, new Vector3(24, y, 0), 2, false, 1, LoopType.Restart, script.OnTrainLeaveCompleted);
            trains[t] = script.Set("wagons", wagons).Set("manager", manager).Set("arrowHighlight", highlight)
                .Set("mecAnimSystem", train.AddComponent<Animator>()).Set("trainID", t);

            GameObject post = Kit.Sprite("Post" + t, null, 6, y, "traffic-post", 0.6f, 1.6f).gameObject;
            GameObject numberObj = Kit.Sprite("Number", post.transform, 0, 0.4f, "0", 0.5f, 0.7f).gameObject;
            numberObj.transform.localScale = Vector3.zero;
            NumberScript number = numberObj.AddComponent<NumberScript>();
            number.numberSprites = digits;
            Kit.Tween(numberObj, "scalein", DOTweenAnimation.AnimationType.Scale, Vector3.one, 0.3f);
            GameObject wrong = Kit.Sprite("Wrong", post.transform, 1, 0, "cross").gameObject;
            Kit.Tween(wrong, "shake", DOTweenAnimation.AnimationType.Rotate, new Vector3(0, 0, 20), 0.1f, false, 4, LoopType.Yoyo);
            wrong.AddComponent<DelayDeactivate>();
            posts[t] = post.AddComponent<TrafficPost>().Set("numberScript", number)
                .Set("correctSymbol", Kit.Sprite("Correct", post.transform, 1, 0, "tick").gameObject).Set("wrongSymbol", wrong)
                .Set("redGlow", Kit.Sprite("RedGlow", post.transform, 0, -0.4f, "glow-red").gameObject)
                .Set("yellowGlow", Kit.Sprite("YellowGlow", post.transform, 0, -0.4f, "glow-yellow").gameObject)
                .Set("greenGlow", Kit.Sprite("GreenGlow", post.transform, 0, -0.4f, "glow-green").gameObject);
            int id = t;
            goButtons[t] = Kit.Button("Go" + t, canvas, () => manager.OnGoButtonPressed(id), "Go").gameObject;
            starts[t] = post.transform;
        }

        Text score = Kit.Label("Score", canvas, "0");
        Transform scoreIcon = Kit.Sprite("ScoreStar", null, -7.5f, 4.3f, "star").transform;
        CollectingStarScript[] stars = new CollectingStarScript[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Kit.Sprite("FlyingStar" + i, null, 0, 0, "star").gameObject;
            stars[i] = star.AddComponent<CollectingStarScript>().Set("endPoint", scoreIcon).Set("manager", manager);
            Kit.Tween(star, "scaleyoyo", DOTweenAnimation.AnimationType.Scale, new Vector3(1.5f, 1.5f, 1), 0.3f, false, 2, LoopType.Yoyo,
                stars[i].OnScaleYoyoComplete);
            star.SetActive(false);
        }
        CollectStarManagerScript collector = Kit.Make("StarCollector", null).AddComponent<CollectStarManagerScript>()
            .Set("collectingStars", stars).Set("startPoints", starts);

        Kit.Button("Back", canvas, manager.GotoPreviousMenu);
        GameOverScreenScript gameOver = Kit.GameOver(canvas, manager.RestartScene, manager.RestartScene, manager.GotoPreviousMenu);
        manager.Set("wagonCountData", new[] { new Vector3(2, 4, 3), new Vector3(5, 2, 2), new Vector3(1, 4, 4), new Vector3(3, 3, 4) })
            .Set("targetCountData", new[] { new Vector3(3, 3, 3), new Vector3(4, 3, 2), new Vector3(3, 4, 2), new Vector3(2, 5, 3) })
            .Set("trafficPosts", posts).Set("dragWagon", dragWagon).Set("goButtons", goButtons).Set("trainArray", trains)
            .Set("scoreText", score).Set("collectStarsManager", collector).Set("gameoverPanel", gameOver.gameObject)
            .Set("gameoverText", Kit.Label("GameOverText", gameOver.transform, "Well done!"))
            .Set("GameMusic", Kit.Clip("train-music")).Set("TrainWhistleSFX", Kit.Clip("whistle")).Set("TrainEngineSFX", Kit.Clip("engine"))
            .Set("WrongSFX", Kit.Clip("wrong")).Set("CollectStarSFX", Kit.Clip("star")).Set("GameCompleteSFX", Kit.Clip("complete"));
    }
}
