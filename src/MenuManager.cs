/*
 * Main menu controller wired to UI buttons. It restarts the menu music, toggles the settings and
 * info panels, flips music and sound mute in SoundManager and swaps the icons to match, opens the
 * store page and loads the activity screen. Escape closes the info panel if it is open and
 * otherwise quits the app.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject settingsPanel;
    /// <summary>
    /// Tracks the settings panel apart from its active state, so the panel must start hidden for
    /// the toggle to stay in step.
    /// </summary>
    private bool isSettingsActive;
    public Sprite musicNormal;
    public Sprite musicOff;
    public Sprite sfxNormal;
    public Sprite sfxOff;
    public Image musicImg;
    public Image sfxImg;
    public GameObject infoPanel;
    public GameObject darkBG;
    public AudioClip MenuMusic;
    public AudioClip ButtonClickSFX;


    void Start()
    {
        SoundManager.StopBGM();
        SoundManager.SetBGMVolume(0.65f);
        SoundManager.PlayBGM(MenuMusic);
        // The sprites placed in the scene are taken as the unmuted icons, replacing the inspector
        // values, before the icon is chosen from the current mute state.
        musicNormal = musicImg.sprite;
        sfxNormal = sfxImg.sprite;
        musicImg.sprite = (SoundManager.IsMusicMuted) ? musicOff : musicNormal;
        sfxImg.sprite = (SoundManager.IsSFXMuted) ? sfxOff : sfxNormal;
    }

    public void RateTheGame()
    {
        SoundManager.PlaySFXRandomized(ButtonClickSFX);
        Debug.Log("Rate the Game Please");
        // Marks the game as rated once and saves at once; the store page opens on every call
        // either way.
        if(PlayerPrefs.GetInt("hasRated",0) == 0)
        {
            PlayerPrefs.SetInt("hasRated", 1);
            PlayerPrefs.Save();

        }

        Application.OpenURL("market://details?id=com.dalvoro.mathgamelab");
    }

    public void ShowInfoPanel()
    {
        SoundManager.PlaySFXRandomized(ButtonClickSFX);
        // Opening info also toggles the settings panel, which closes it when info is opened from
        // settings.
        ToggleSettings();
        infoPanel.SetActive(true);
        darkBG.SetActive(true);
    }
    public void HideInfoPanel()
    {
        SoundManager.PlaySFXRandomized(ButtonClickSFX);
        infoPanel.SetActive(false);
        darkBG.SetActive(false);
    }
    public void ToggleMusic()
    {
        SoundManager.PlaySFXRandomized(ButtonClickSFX);
        if (SoundManager.IsMusicMuted == false)
        {
            
            SoundManager.DisableMusicImmediate();
        }
        else
        {
            SoundManager.EnableMusicImmediate();
        }
        musicImg.sprite = (SoundManager.IsMusicMuted) ? musicOff : musicNormal;

    }
    public void ToggleSFX()
    {

        
        if (SoundManager.IsSFXMuted == false)
        {     
            SoundManager.DisableSoundImmediate();
        }
        else
        {
            SoundManager.EnableSoundImmediate();
        }
        // Unlike ToggleMusic, this method plays the click after the mute state has changed.
        SoundManager.PlaySFXRandomized(ButtonClickSFX);
        sfxImg.sprite = (SoundManager.IsSFXMuted) ? sfxOff : sfxNormal;
    }

    public void ToggleSettings()
    {
        SoundManager.PlaySFXRandomized(ButtonClickSFX);
        if (!isSettingsActive)
        {
            settingsPanel.SetActive(true);
        }
        else
        {
            settingsPanel.SetActive(false);

        }
        isSettingsActive = !isSettingsActive;
    }
    public void SelectClass(int classid)
    {
        Debug.Log("Class Selected " + classid);
    }

    public void GotoActivitySelectScreen()
    {
        SoundManager.PlaySFXRandomized(ButtonClickSFX);
        GameManager.Instance.GotoScene("activityselectscreen");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (infoPanel.activeSelf)
            {
                HideInfoPanel();
            }
            else
                Application.Quit();
        }
    }
}
