/*
 * Drives the activity carousel. Each entry in gameThumbPanels is a panel that sits in a left,
 * centre or right slot, and currentGameThumb indexes the centred one. Buttons and a swipe-polling
 * coroutine both step that index through ShowNextThumb and ShowPrevThumb, which slide the old
 * panel off, bring the new one in and briefly disable Play. Start totals the saved stars, applies
 * lock state from the purchase flag and, when the player returns from an activity, snaps the
 * carousel to GameManager.currentGameID. StartGame refuses a locked panel and otherwise records
 * the index before loading that activity's scene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ActivitySelectScript : MonoBehaviour
{
    public MenuSectionPanelScript[] gameThumbPanels;
    /// <summary>
    /// Index into gameThumbPanels, levelTitleNames, sceneNames and numStarsToUnlock, so those
    /// arrays are expected to line up by index.
    /// </summary>
    public int currentGameThumb = 0;

    /// <summary>
    /// Swipe thresholds: the horizontal travel in screen pixels must exceed minSwipeDist within
    /// maxSwipeTime seconds of the touch beginning.
    /// </summary>
    public float minSwipeDist;
    public float maxSwipeTime;
    /// <summary>
    /// Swipe state is kept across frames of the coroutine and cleared once a swipe fires, so one
    /// drag steps the carousel only once.
    /// </summary>
    private bool couldBeSwipe;
    private Vector3 startPos;
    private float swipeStartTime;

    [SerializeField]
    private string[] sceneNames;
    [SerializeField]
    private string[] levelTitleNames;
    [SerializeField]
    private int[] numStarsToUnlock;

    [SerializeField]
    private Text levelTitleText;
    [SerializeField]
    private Button nextActivityBtn;
    [SerializeField]
    private Button prevActivityBtn;
    [SerializeField]
    private Button PlayLevelBtn;

    [SerializeField]
    private Text StarScoreText;
    public AudioClip MenuMusic;
    public AudioClip ButtonClickSFX;
    public AudioClip WrongClickSFX;

    [SerializeField]
    private GameObject moreButton;

    public void GotoPreviousMenu()
    {
        GameManager.Instance.GotoScene("menuscreen");
    }
    void Start()
    {
        GameManager.Instance.SetCurrentScreen();
        // The carousel starts at panel 0, so Previous stays disabled until a step or
        // ChangeToPreviousGameThumb moves it on.
        prevActivityBtn.interactable = false;
        SetupStarScoreText();
       
        StartCoroutine(checkHorizontalSwipes());
        Debug.Log("GameManager.Instance.currentGameID" + GameManager.currentGameID);
        // A non-zero id means an activity other than the first was launched earlier, so the
        // carousel snaps back to it; id 0 needs nothing because index 0 is already centred.
        if (GameManager.currentGameID > 0)
        {
            ChangeToPreviousGameThumb();
        }
    }

    void ChangeToPreviousGameThumb()
    {

        // Panels before the target snap to the left slot, the target snaps to the centre, and
        // later panels keep their place. For example, id 2 of 4 moves panels 0 and 1 left, centres
        // panel 2, and leaves both arrow buttons enabled.
        for (int i = 0; i < gameThumbPanels.Length; i++)
        {
            if (i < GameManager.currentGameID)
            {
                gameThumbPanels[i].MoveToLeft(true);
                continue;
            }

            if (i == GameManager.currentGameID)
            {
                gameThumbPanels[i].MoveToCenter(true);
                currentGameThumb = i;
                levelTitleText.text = levelTitleNames[currentGameThumb];
                nextActivityBtn.interactable = true;
                prevActivityBtn.interactable = true;

                if (currentGameThumb == 0)
                {
                    prevActivityBtn.interactable = false;
                    
                }
                if (currentGameThumb == gameThumbPanels.Length - 1)
                {
                    nextActivityBtn.interactable = false;
                }
            }
        }

    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            GotoPreviousMenu();
        }
    }

    public void OnMoreButtonClicked()
    {
        Application.OpenURL("https://dalvoro.typeform.com/to/wXfFWU");
    }

    private void SetupStarScoreText()
    {
        
        int numStars = 0;
        int maxStars = 0;

        // Each panel is worth up to 5 stars, saved under numstars plus its index. With 4 panels
        // holding 3, 5, 0 and 0 stars, the text reads 8/20 and moreButton shows because 8 is at
        // least 7.
        for (int i = 0; i < gameThumbPanels.Length; i++)
        {
            maxStars += 5;
            numStars += PlayerPrefs.GetInt( "numstars" + i.ToString(), 0);
        }

        if(numStars >= 7)
        {
            moreButton.SetActive(true);
        }
        else
        {
            moreButton.SetActive(false);
        }

        CheckForLevelUnlocks(numStars);
        StarScoreText.text = numStars.ToString() + "/" + maxStars.ToString();

    }

    private void CheckForLevelUnlocks(int numStarCollected)
    {
        int purchased = PlayerPrefs.GetInt("GamePurchased", 0);
        // The loop starts at 1, so the first activity is never locked; while GamePurchased is 0,
        // every later panel is locked.
        for (int i = 1; i < gameThumbPanels.Length; i++)
        {
            if(purchased == 0)
                gameThumbPanels[i].LockTheIcon(numStarsToUnlock[i]);
            else
                gameThumbPanels[i].UnLockTheIcon();
        }
    }

    public void LevelsPurchased()
    {
        PlayerPrefs.SetInt("GamePurchased", 1);
        // Re-applies lock state now that the flag is 1, which unlocks every panel after index 0.
        CheckForLevelUnlocks(0);
    }

    public void ShowNextThumb()
    {
        // The bounds check keeps the index in range both for button clicks and for calls from the
        // swipe coroutine.
        if( currentGameThumb < gameThumbPanels.Length - 1 )
        {
            SoundManager.PlaySFXRandomized(ButtonClickSFX);
            gameThumbPanels[currentGameThumb].MoveToLeft(false);
            currentGameThumb++;
            levelTitleText.text = levelTitleNames[currentGameThumb];
            prevActivityBtn.interactable = true;
            if(currentGameThumb == gameThumbPanels.Length - 1)
            {
                nextActivityBtn.interactable = false;
            }
            // Play stays disabled for 1.25 s, which outlasts the 1 s panel slide.
            PlayLevelBtn.interactable = false;
            StartCoroutine(activatePlayButton(1.25f));
            gameThumbPanels[currentGameThumb].MoveToCenter();
        }
    }

    public void ShowPrevThumb()
    {

        if (currentGameThumb > 0)
        {
            SoundManager.PlaySFXRandomized(ButtonClickSFX);
            gameThumbPanels[currentGameThumb].MoveToRight(false);
            currentGameThumb--;
            levelTitleText.text = levelTitleNames[currentGameThumb];
            nextActivityBtn.interactable = true;
            if (currentGameThumb == 0)
            {
                prevActivityBtn.interactable = false;
            }

            PlayLevelBtn.interactable = false;
            StartCoroutine(activatePlayButton(1.25f));
            gameThumbPanels[currentGameThumb].MoveToCenter();
        }
    }

    IEnumerator activatePlayButton(float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayLevelBtn.interactable = true;
    }
    public void StartGame(int gameID)
    {


        // A locked centred panel only shakes its lock and plays the wrong sound. An unlocked one
        // stores its index in the static currentGameID, so Start can restore the carousel on
        // return, and records this screen as the previous one before loading.
        if (gameThumbPanels[currentGameThumb].isLocked)
        {
            Debug.Log("Activity Locked");

            gameThumbPanels[currentGameThumb].ShakeLock();
            SoundManager.PlaySFXRandomized(WrongClickSFX);

            return;
        }
       
        GameManager.currentGameID = currentGameThumb;
        GameManager.Instance.SetPreviousScreenToCurrentScene();
        GameManager.Instance.GotoScene(sceneNames[currentGameThumb]);
    }

    /// <summary>
    /// Polls Input.touches once per frame, forever. Began records the start point and time, and
    /// every touch is then tested against the distance and time limits.
    /// </summary>
    IEnumerator checkHorizontalSwipes()
    {
        while (true)
        {
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        couldBeSwipe = true;
                        startPos = touch.position;
                        swipeStartTime = Time.time;
                        break;
                    case TouchPhase.Moved:
                        break;
                    case TouchPhase.Canceled:
                        couldBeSwipe = false;
                        break;
                }

                float deltaTime = Time.time - swipeStartTime;
                float deltaPos = Mathf.Abs(touch.position.x - startPos.x);
                if (couldBeSwipe && deltaTime < maxSwipeTime && deltaPos > minSwipeDist)
                {
                    couldBeSwipe = false;
                    // Rightward travel shows the previous activity and leftward travel shows the
                    // next. For example, a touch starting at x 100 and now at x 400, with
                    // minSwipeDist 200, travels 300 with sign +1, so ShowPrevThumb runs.
                    if (Mathf.Sign(touch.position.x - startPos.x) == 1.0f)
                    {
                        Debug.Log("Right-swipe");
                        if (currentGameThumb > 0)
                        {
                            ShowPrevThumb();
                        }
                    }
                    else
                    {
                        Debug.Log("Left-swipe");
                        
                        if(currentGameThumb < gameThumbPanels.Length - 1)
                        {
                            ShowNextThumb();
                        }

                    }
                }
            }
            yield return null;
        }
    }
}
