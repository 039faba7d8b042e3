/*
 * The main menu and the activity carousel, built in code in place of their scene files.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
    public static readonly string[] ActivityScenes =
    {
        "arrowgame", "traingame", "applegame", "foodgame", "jumpgame", "icecreamgame", "brickgame"
    };

    private static readonly string[] Titles =
    {
        "Balloon Arrows", "Train Wagons", "Apple Basket", "Food Van", "Candy Jump", "Ice-cream Shop", "Brick Sums"
    };

    public static void BuildMenu()
    {
        Kit.Camera();
        Kit.Sprite("Background", null, 0, 0, "menu-background", 18, 10);
        for (int i = 0; i < 3; i++)
        {
            Kit.Sprite("Cloud" + i, null, -6 + 6 * i, 3.5f - i * 0.4f, "cloud", 2, 1).gameObject.AddComponent<MoveResetScript>()
                .Set("moveSpeedRange", new Vector2(-0.6f, -0.2f))
                .Set("resetBounds", new Vector2(-11, 11))
                .Set("resetDistance", 22f);
        }
        Transform canvas = Kit.Make("Canvas", null).transform;
        MenuManager menu = Kit.Make("MenuManager", null).AddComponent<MenuManager>();
        Kit.Label("Title", canvas, "Maths Game Lab");
        Kit.Button("Play", canvas, menu.GotoActivitySelectScreen);
        Kit.Button("Settings", canvas, menu.ToggleSettings);
        Kit.Button("Rate", canvas, menu.RateTheGame);
        GameObject settings = Kit.Make("SettingsPanel", canvas);
        Image music = Kit.Button("Music", settings.transform, menu.ToggleMusic).GetComponent<Image>();
        Image sound = Kit.Button("Sound", settings.transform, menu.ToggleSFX).GetComponent<Image>();
        music.sprite = new Sprite("music-on");
        sound.sprite = new Sprite("sound-on");
        Kit.Button("Info", settings.transform, menu.ShowInfoPanel);
        GameObject dark = Kit.Make("DarkBackground", canvas);
        dark.AddComponent<Image>().sprite = new Sprite("dark");
        GameObject info = Kit.Make("InfoPanel", canvas);
        Kit.Label("About", info.transform, "Counting and adding games for children.");
        Kit.Button("CloseInfo", info.transform, menu.HideInfoPanel);
        settings.SetActive(false);
        dark.SetActive(false);
        info.SetActive(false);
        menu.settingsPanel = settings;
        menu.musicImg = music;
        menu.sfxImg = sound;
        menu.musicOff = new Sprite("music-off");
        menu.sfxOff = new Sprite("sound-off");
        menu.infoPanel = info;
        menu.darkBG = dark;
        menu.MenuMusic = Kit.Clip("menu-music");
        menu.ButtonClickSFX = Kit.Clip("click");
    }

    public static void BuildActivitySelect()
    {
        Kit.Camera();
        Transform canvas = Kit.Make("Canvas", null, 0, 0).transform;
        ActivitySelectScript select = Kit.Make("ActivitySelect", null).AddComponent<ActivitySelectScript>();
        RectTransform left = Anchor("LeftAnchor", canvas, -1000);
        RectTransform center = Anchor("CenterAnchor", canvas, 0);
        RectTransform right = Anchor("RightAnchor", canvas, 1000);
        MenuSectionPanelScript[] panels = new MenuSectionPanelScript[ActivityScenes.Length];
        for (int i = 0; i < panels.Length; i++)
        {
            GameObject panel = new GameObject("Panel" + i, typeof(RectTransform));
            panel.transform.SetParent(canvas);
            ((RectTransform)panel.transform).anchoredPosition = (i == 0 ? center : right).anchoredPosition;
            panel.AddComponent<Image>().sprite = new Sprite(ActivityScenes[i] + "-thumb");
            GameObject locked = Kit.Make("Lock", panel.transform);
            Text lockText = Kit.Label("LockText", locked.transform, "");
            GameObject lockIcon = Kit.Make("LockIcon", locked.transform);
            lockIcon.AddComponent<Image>().sprite = new Sprite("lock");
            Kit.Tween(lockIcon, "shake", DOTweenAnimation.AnimationType.Rotate, new Vector3(0, 0, 15), 0.08f, false, 4, LoopType.Yoyo);
            panels[i] = panel.AddComponent<MenuSectionPanelScript>()
                .Set("leftPanelScreenPos", left)
                .Set("centerPanelScreenPos", center)
                .Set("rightPanelScreenPos", right)
                .Set("lockedPanel", locked)
                .Set("lockIcon", lockIcon)
                .Set("unlockStarText", lockText);
        }
        Text title = Kit.Label("Title", canvas, Titles[0]);
        Text stars = Kit.Label("StarScore", canvas, "");
        Button next = Kit.Button("Next", canvas, select.ShowNextThumb);
        Button prev = Kit.Button("Prev", canvas, select.ShowPrevThumb);
        Button play = Kit.Button("Play", canvas, () => select.StartGame(select.currentGameThumb));
        Kit.Button("Back", canvas, select.GotoPreviousMenu);
        GameObject more = Kit.Button("More", canvas, select.OnMoreButtonClicked).gameObject;
        IAPButton buy = Kit.Button("Buy", canvas, null, "Buy full version").gameObject.AddComponent<IAPButton>();
        buy.productId = "com.mathgamelab.fullversion";
        buy.onPurchaseComplete.AddListener(select.LevelsPurchased);
        select.gameThumbPanels = panels;
        select.minSwipeDist = 200;
        select.maxSwipeTime = 0.5f;
        select.MenuMusic = Kit.Clip("menu-music");
        select.ButtonClickSFX = Kit.Clip("click");
        select.WrongClickSFX = Kit.Clip("wrong");
        select.Set("sceneNames", ActivityScenes)
            .Set("levelTitleNames", Titles)
            .Set("numStarsToUnlock", new[] { 0, 3, 6, 9, 12, 15, 18 })
            .Set("levelTitleText", title)
            .Set("nextActivityBtn", next)
            .Set("prevActivityBtn", prev)
            .Set("PlayLevelBtn", play)
            .Set("StarScoreText", stars)
            .Set("moreButton", more);
    }

    private static RectTransform Anchor(string name, Transform parent, float x)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        RectTransform rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(x, 0);
        return rect;
    }
}
