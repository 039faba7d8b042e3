/*
 * Drives the menu and activity-select screens with presses, keys and swipes. It covers the
 * settings toggles, the info panel, Escape closing a panel and then quitting, and mute lasting
 * across scenes. It also covers GameManager moving between scenes, the carousel's stars, locks and
 * end stops, centring on the last played activity, and a completed purchase unlocking everything.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuTogglesPanelsMuteRatesAndQuits()
    {
        Play.Scene("menuscreen");
        Play.Do("press Settings", "press Music", "press Sound");
        Assert.True(SoundManager.IsMusicMuted);
        Assert.True(SoundManager.IsSFXMuted);
        Assert.Equal("music-off", Play.Find("Music").GetComponent<Image>().sprite.name);
        Play.Do("press Info");
        Assert.False(Play.Shown("SettingsPanel"));
        Assert.True(Play.Shown("InfoPanel"));
        Play.Do("key Escape");
        Assert.False(Play.Shown("InfoPanel"));
        // Pressing Rate returns output containing a market link and saves hasRated as 1.
        Assert.Contains("open market://", Play.Do("press Rate"));
        Assert.Equal(1, PlayerPrefs.GetInt("hasRated", 0));
        Play.Do("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MuteLastsIntoOtherScreensAndTheMenuRestartsItsMusic()
    {
        Play.Scene("menuscreen");
        SoundManager.SetBGMVolume(1f);
        Play.Do("press Settings", "press Music", "press Play");
        Assert.Equal("activityselectscreen", SceneManager.GetActiveScene().name);
        Assert.True(SoundManager.IsMusicMuted);
        Play.Do("press Back");
        AudioSource music = Play.Find("SoundManager/BGM").GetComponent<AudioSource>();
        // After returning to the menu the music volume is expected to be 0.65, not the 1 set
        // before.
        Assert.Equal(0.65f, music.volume);
        Assert.True(music.isPlaying && music.loop && music.mute);
        Assert.Equal("music-off", Play.Find("MenuManager").GetComponent<MenuManager>().musicImg.sprite.name);
        int sounds = Play.Sfx.played.Count;
        Play.Do("press Settings", "press Sound", "press Sound");
        Assert.False(SoundManager.IsSFXMuted);
        // Two Sound presses leave sound unmuted and add exactly two played sounds.
        Assert.Equal(sounds + 2, Play.Sfx.played.Count);
    }

    [Fact]
    public void GameManagerNavigatesBetweenScenes()
    {
        Play.Scene("menuscreen");
        GameManager.Instance.GotoScene("activityselectscreen");
        Play.Do("wait 0.1");
        // The previous screen is recorded while activity select is showing, so GotoPreviousScene
        // comes back to it.
        GameManager.Instance.SetPreviousScreenToCurrentScene();
        GameManager.Instance.GotoScene("menuscreen");
        Play.Do("wait 0.1");
        Assert.Equal("menuscreen", SceneManager.GetActiveScene().name);
        GameManager.Instance.GotoPreviousScene();
        Play.Do("wait 0.1");
        Assert.Equal("activityselectscreen", SceneManager.GetActiveScene().name);
        GameObject before = Play.Find("ActivitySelect");
        GameManager.Instance.ReloadCurrentScene();
        Play.Do("wait 0.1");
        Assert.Equal("activityselectscreen", SceneManager.GetActiveScene().name);
        // Comparing the old object to null detects that it was destroyed by the reload, while a
        // new ActivitySelect is shown.
        Assert.True(before == null && Play.Shown("ActivitySelect"));
    }

    [Fact]
    public void CarouselStepsCountsStarsAndKeepsLockedActivitiesShut()
    {
        // Clearing first means only the two counts set here show: 5 + 3 = 8 of 35.
        PlayerPrefs.DeleteAll();
        Play.Scene("menuscreen");
        PlayerPrefs.SetInt("numstars0", 5);
        PlayerPrefs.SetInt("numstars6", 3);
        Play.Do("press Play");
        Assert.Equal("8/35", Play.Text("StarScore"));
        Assert.True(Play.Shown("More"));
        Assert.Contains("open https://", Play.Do("press More"));
        Assert.True(Play.Shown("Panel1/Lock"));
        Assert.Equal("Purchase full version", Play.Text("Panel1/Lock/LockText"));
        Play.Do("swipe left");
        Assert.Equal("Train Wagons", Play.Text("Title"));
        Assert.True(Play.Find("Prev").GetComponent<Button>().interactable);
        // Play is refused during the swipe. After 1.3 s it works, but Buy on the locked panel
        // plays "wrong" and the scene stays put.
        Assert.Contains("not interactable", Play.Do("press Play"));
        Play.Do("wait 1.3", "press Play", "press Buy", "wait 0.5");
        Assert.Equal("wrong", Play.Sfx.played[Play.Sfx.played.Count - 1].name);
        Assert.Equal("activityselectscreen", SceneManager.GetActiveScene().name);
        Assert.True(Play.Shown("Panel1/Lock"));
        Play.Do("swipe right", "wait 1.3");
        Assert.Equal("Balloon Arrows", Play.Text("Title"));
        Assert.False(Play.Find("Prev").GetComponent<Button>().interactable);
        Play.Do("key Escape");
        Assert.Equal("menuscreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StepsStopAtTheEndsAndFewStarsHideMore()
    {
        Play.Scene("activityselectscreen");
        Assert.Equal("0/35", Play.Text("StarScore"));
        Assert.False(Play.Shown("More"));
        Play.Do("press Prev");
        // Prev on the first panel is pressed first, then seven Next presses reach "Brick Sums",
        // where Next is disabled.
        for (int i = 0; i < 7; i++)
        {
            Play.Do("press Next");
        }
        Assert.Equal("Brick Sums", Play.Text("Title"));
        Assert.False(Play.Find("Next").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ReturningFromAnActivityCentresItsPanel()
    {
        Play.Scene("menuscreen");
        GameManager.currentGameID = 3;
        Play.Do("press Play");
        Assert.Equal("Food Van", Play.Text("Title"));
        // The current panel sits at x 0 and the one before it sits 1000 to the left.
        Assert.Equal(0f, ((RectTransform)Play.Find("Panel3").transform).anchoredPosition.x);
        Assert.Equal(-1000f, ((RectTransform)Play.Find("Panel2").transform).anchoredPosition.x);
    }

    [Fact]
    public void APaidPurchaseUnlocksEveryActivity()
    {
        Play.Scene("activityselectscreen");
        // Invoking onPurchaseComplete directly stands for a finished purchase; GamePurchased is
        // then 1, the lock is gone and Play records game 1.
        Play.Find("Buy").GetComponent<IAPButton>().onPurchaseComplete.Invoke();
        Play.Do("wait 0.3", "press Next", "wait 1.3", "press Play");
        Assert.Equal(1, PlayerPrefs.GetInt("GamePurchased", 0));
        Assert.False(Play.Shown("Panel1/Lock"));
        Assert.Equal(1, GameManager.currentGameID);
    }
}
