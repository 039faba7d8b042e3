/*
 * Runs the balloon-arrow counting game. Each round shows a target count, then holds the arrow in
 * pull while a countdown arms the shot. Releasing the arrow sends it through the balloons, and
 * when it leaves the area the hit count is compared with the target. ArrowHolderScript animates in
 * a fresh arrow and calls OnArrowReloadComplete, BalloonGeneratorScript supplies layouts and
 * counts, and TargetCountBoardScript reports when the target display closes. A wrong answer
 * rebuilds the same level, a correct one advances it, and after maxNumOfRounds shots the score is
 * shown and stored as stars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArrowGameManager : MonoBehaviour
{
    private int score;

    /// <summary>
    /// Zeroed on each reload and raised once per balloon trigger. BalloonScript reads it through
    /// NumBalloonsHit to label the popped balloon.
    /// </summary>
    private int numBalloonsHit;

    public int NumBalloonsHit
    {
        get
        {
            return numBalloonsHit;
        }
    }
    /// <summary>
    /// Taken from the current layout's per-row counts, so it always equals one row's balloon count.
    /// </summary>
    private int targetBalloonCount;

    private int currentRound = 0;

    /// <summary>
    /// Counts finished shots and is compared with maxNumOfRounds in OnArrowOutOfArea.
    /// </summary>
    private int numRounds = 0;

    public int maxNumOfRounds;

    [SerializeField]
    float maxArrowDelayTime = 4.0f;

    /// <summary>
    /// Seconds left before the pulled arrow is armed. It is reset to maxArrowDelayTime each time it
    /// runs out.
    /// </summary>
    float arrowReleaseCountDown = 4.0f;

    [SerializeField]
    private TargetCountBoardScript targetBoardScript;

    [SerializeField]
    ArrowScript activeArrow;

    // Logic for player
    [SerializeField]
    ArrowPlayerScript ArrowPlayer;

    [SerializeField]
    GameObject Bow;

    [SerializeField]
    GameObject ShootLine;

    /// <summary>
    /// True from countdown expiry until OnArrowOutOfArea clears it; ReleaseTheArrow ignores presses
    /// while it is false.
    /// </summary>
    [SerializeField]
    bool arrowReadyToRelease;

    [SerializeField]
    GameObject ReadyToShootText;

    [SerializeField]
    ArrowHolderScript arrowHolder;

    [SerializeField]
    BalloonGeneratorScript balloonGenerator;

    [SerializeField]
    GameObject gameoverScript;

    [SerializeField]
    DragWithMouse playerDragScript;

    [SerializeField]
    private ParticleEmitter2D particleEmitter2D;

    [SerializeField]
    private GameObject kidJump;

    [SerializeField]
    private GameObject ArrowShootButton;

    private bool isKidJumpShown;
    /// <summary>
    /// Read by ArrowHolderScript to show arrow icons, and decremented there on each reload.
    /// </summary>
    public int numArrowsRemaining = 4;

    public Text infotext;

    /// <summary>
    /// Set on a wrong answer. SetTargetCount consumes it and rebuilds the current level instead of
    /// advancing.
    /// </summary>
    private bool isGameRestart;

    /// <summary>
    /// While true, UpdateArrowShootInput does nothing, so pulling and the countdown wait for the
    /// board to zoom out.
    /// </summary>
    private bool isTargetCountShowing;

    [SerializeField]
    private AudioClip GameMusic;

    [SerializeField]
    private AudioClip ArrowPullSFX;

    [SerializeField]
    private AudioClip ArrowReleaseSFX;

    [SerializeField]
    private AudioClip BalloonPopSFX;

    [SerializeField]
    private AudioClip wrongAnswerSFX;

    [SerializeField]
    private AudioClip correctAnswerSFX;

    [SerializeField]
    private AudioClip GameCompleteSFX;

    private bool isGameOver = false;

    [SerializeField]
    private Button PlayerUpBtn;
    [SerializeField]
    private Button PlayerDownBtn;

    /// <summary>
    /// Cleared when the shot is armed so the countdown stops, and set again when the next arrow is
    /// seated.
    /// </summary>
    private bool isArrowPullingActive;
    void Awake()
    {

        arrowReleaseCountDown = maxArrowDelayTime;
        ReadyToShootText.SetActive(false);

    }

    // Start is called before the first frame update
    void Start()
    {
        

        SoundManager.StopBGM();
        SoundManager.SetBGMVolume(0.45f);
        SoundManager.PlayBGM(GameMusic);

        kidJump.SetActive(false);

        gameoverScript.transform.localScale = Vector3.zero;
        infotext.gameObject.SetActive(false);

        // The board uses this reference to call OnTargetCountZoomedOut.
        targetBoardScript.gameManager = this;

        ShootLine.SetActive(false);
        ArrowShootButton.SetActive(false);

        isArrowPullingActive = true;

       
        // First round: with no restart flag and no level-up, the layout built in the generator's
        // Awake is kept.
        SetTargetCount();

    }

    public void ReloadGame() {
        GameManager.Instance.ReloadCurrentScene();
    }

    public void GotoPreviousMenu() {
        GameManager.Instance.GotoPreviousScene();
    }

    /// <summary>
    /// Picks the round's target and shows it on the board. After a wrong answer the current level
    /// is rebuilt. With levelUp the generator advances, and if it reports the last level was
    /// passed, this returns before drawing a target, so the board is not shown again.
    /// </summary>
    void SetTargetCount(bool levelUp =false)
    {
        infotext.gameObject.SetActive(false);

        if (isGameRestart)
        {
            isGameRestart = false;
            
            balloonGenerator.ReloadLevel();
        }
        
        if (levelUp)
        {
            if (balloonGenerator.LoadNextLevel())
            {
                Debug.Log("Game Over");
                return;
            }
               
        }
             
        // For example, at level 0 the rows hold the shuffled counts {1,3,4,5}, and one of the four
        // is returned at random.
        targetBalloonCount = balloonGenerator.GetRandomCount();
        
        targetBoardScript.ShowTargetZoomed(targetBalloonCount);
        isTargetCountShowing = true;
    }

    public void OnLoadNextLevelClicked()
    {
        Debug.Log("Load Next Level");
        ReloadGame();
    }

    public void OnBalloonHit()
    {
        SoundManager.PlaySFXRandomized(BalloonPopSFX);
        numBalloonsHit = numBalloonsHit + 1;
    }

    public void OnArrowOutOfArea()
    {
        infotext.gameObject.SetActive(true);
        // Only an exact match counts; a target of 4 with 5 hits is wrong.
        if (numBalloonsHit == targetBalloonCount)
        {
            score = score + 1;
            infotext.text = "Correct";
            particleEmitter2D.Play(1.25f);
            SoundManager.PlaySFXRandomized(correctAnswerSFX);
            // The jumping-kid reward appears once, on the third correct answer.
            if (score >= 3 && !isKidJumpShown)
            {
                isKidJumpShown = true;
                kidJump.SetActive(true);
            }
           
        }
        else
        {
            SoundManager.PlaySFXRandomized(wrongAnswerSFX);
            infotext.text = "Wrong";
            isGameRestart = true;
        }
       
        // The flown arrow is destroyed here; the reload coroutine below creates the next one.
        Destroy(activeArrow.gameObject);
        activeArrow = null;
       
        numRounds = numRounds + 1;

        // Game over is only scheduled. The reload coroutine still starts in both branches.
        if (numRounds >= maxNumOfRounds)
        {
            Debug.Log("Show Game Over");
            StartCoroutine(ShowGameOverAfterDelay(3.0f));
        }
        else
        {
            // Disarms the shot and restarts the holder's input tween. Bow dragging stays off until
            // OnArrowReloadComplete seats a new arrow.
            arrowReadyToRelease = false;
            arrowHolder.EnableInput();
            Bow.GetComponent<DragWithMouse>().IsDragEnabled = false;
        }

        // After 3 s the holder spends an arrow and tweens a new one in, which leads back to
        // OnArrowReloadComplete and the next target.
        StartCoroutine(AutoReloadArrowAfterDelay(3.0f));
        
    }

    IEnumerator AutoReloadArrowAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        arrowHolder.ReloadArrow();
    }

    IEnumerator ShowGameOverAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.PlaySFX(GameCompleteSFX, false);
        isGameOver = true;

        gameoverScript.transform.localScale = Vector3.one;

        // Stars equal the number of correct answers.
        int curStarCount = score;
        gameoverScript.GetComponent<GameOverScreenScript>().ShowGameoverscreen(curStarCount, score);


        // The stored best under "numstars0" is replaced only when the new count is equal or
        // higher.
        int prevStarCount = PlayerPrefs.GetInt("numstars0", 0);

        if (curStarCount >= prevStarCount)
        {
            PlayerPrefs.SetInt("numstars0", curStarCount);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Called by the holder when the new arrow's move tween ends. It re-enables the player
    /// controls, clears the hit count, and picks the next target: the same level after a wrong
    /// answer, the next level otherwise. It then seats the arrow on the bow.
    /// </summary>
    public void OnArrowReloadComplete(GameObject arrow)
    {
        ArrowPlayer.isEnabled = true;
        PlayerUpBtn.interactable = true;
        PlayerDownBtn.interactable = true;
        numBalloonsHit = 0;
        if (isGameRestart)
           SetTargetCount(false);
        else
            SetTargetCount(true);

       
        
        activeArrow = arrow.GetComponent<ArrowScript>();
        // Records the arrow's seated x as the rest point used for pulling and snapping back.
        activeArrow.SetInitPos();

        // The world position is saved and restored around SetParent, so the arrow stays where the
        // tween left it under the bow.
        Vector3 p = arrow.transform.position;
        arrow.transform.SetParent(Bow.transform);
        arrow.transform.position = p;
        arrow.transform.localScale = new Vector3(1.78f,1.78f,1.78f);


        Bow.GetComponent<DragWithMouse>().IsDragEnabled = true;
        isArrowPullingActive = true;
    }

    public void OnTargetCountZoomedOut()
    {
        isTargetCountShowing = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape returns to the previous menu only until the game-over screen is up.
        if (!isGameOver &&  Input.GetKeyDown(KeyCode.Escape) ) {
            GotoPreviousMenu();
        }
        UpdateArrowShootInput();
    }

    /// <summary>
    /// Hides the shoot button in every case. Only an armed shot starts the arrow flying, releases
    /// the bow and locks the up/down buttons until the next reload.
    /// </summary>
    public void ReleaseTheArrow()
    {
        ArrowShootButton.SetActive(false);
        if (arrowReadyToRelease)
                {
                    ArrowPlayer.isEnabled = false;

                    PlayerUpBtn.interactable = false;
                    PlayerDownBtn.interactable = false;

                    ReadyToShootText.SetActive(false);
                    activeArrow.StartMoving();
           
                    ArrowPlayer.ReleaseBow();
                    SoundManager.PlaySFXRandomized(ArrowReleaseSFX);
                    ShootLine.SetActive(false);
                }
    }
    /// <summary>
    /// Runs each frame once the board has zoomed out and an arrow is still on the bow. It starts
    /// the pull and counts down; at zero it arms the shot, shows the shoot line, text and button,
    /// and stops counting. With the default 4 s, arming happens four seconds after the arrow is
    /// seated.
    /// </summary>
    void UpdateArrowShootInput()
    {
        if (!isTargetCountShowing)
        {
            if (activeArrow != null && !activeArrow.IsLeftBow && isArrowPullingActive)
            {
                // After full pull, StartPulling leaves IsPulling false, so this branch runs every
                // frame. The isPulledMaximum check keeps the pull sound from repeating.
                if (!activeArrow.IsPulling)
                {
                    activeArrow.StartPulling();
                    ArrowPlayer.PullBow();
                    if (!activeArrow.isPulledMaximum)
                    {
                        SoundManager.PlaySFXRandomized(ArrowPullSFX);
                    }

                }
                arrowReleaseCountDown -= Time.deltaTime;
                if(arrowReleaseCountDown <=0)
                {
                   
                        arrowReleaseCountDown = maxArrowDelayTime;
                        arrowReadyToRelease = true;

                        ShootLine.SetActive(true);
                        isArrowPullingActive = false;
                        ReadyToShootText.SetActive(true);
                        ArrowShootButton.SetActive(true);


                }
               
            }



           

        }
    }


}
