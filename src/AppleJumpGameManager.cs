/*
 * Runs a candy-collecting platformer across the levels in levelArray. Each level gets a random
 * target count, and pickups reported through OnAppleCollected raise the score; once the target is
 * met, the exit door appears. Entering the door hides the player and shows a button that calls
 * LoadNextLevel, which swaps to the next level and resets the count, target and player. On the
 * last level the door instead ends the game, stores the best star count and opens the game-over
 * screen. currentLevel, the collected count and the star count are shared across these calls.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppleJumpGameManager : MonoBehaviour
{
    [SerializeField]
    private Text scoreText;
    
    [SerializeField]
    private Text titleText;
    

    [SerializeField]
    private GameObject nextLevelButton;

    [SerializeField]
    private DOTweenAnimation appleCollectAnim;

    [SerializeField] 
    private int numApplesCollected;

    [SerializeField]
    private GameObject doorToNextLevel;

    [SerializeField]
    private AppleLevelManager[] levelArray;
    [SerializeField]
    private int currentLevel;
    [SerializeField] private int numApplesToCollect = 11;

    /// <summary>
    /// Starts at five and is never refilled, so each level left with more candies than its target
    /// costs one star for the whole run.
    /// </summary>
    private int numStarCollected = 5;

    [SerializeField]
    private PlatformerPlayerScript player;

    [SerializeField]
    private ParticleEmitter2D particleFX;

    [SerializeField]
    private ParticleEmitter2D LevelWinParticleFX;
    
    [SerializeField]
    private GameObject particleSourcePos;

    [SerializeField]
    private GameObject showWayArrow;
    
    [SerializeField]
    GameOverScreenScript gameoverscreenScript;

	
	private bool isGameOver;

	[SerializeField]
	private AudioClip CollectSFX;
	[SerializeField]
	private AudioClip GameCompleteSFX;
	[SerializeField]
	private AudioClip LevelCompleteSFX;
	[SerializeField]
	private AudioClip EnterDoorSFX;
	[SerializeField]
	private AudioClip MusicBGM;

	public void GotoPreviousMenu()
	{
		GameManager.Instance.GotoPreviousScene();

	}

	public void RestartGame()
	{
		
		GameManager.Instance.ReloadCurrentScene();
	}

    // Start is called before the first frame update
    void Start()
    {
	    SoundManager.StopBGM();
	    SoundManager.SetBGMVolume(0.45f);
	    SoundManager.PlayBGM(MusicBGM);
        showWayArrow.SetActive(false);
        nextLevelButton.SetActive(false);
       
        SetNumApplesToCollect();
    }

    private void SetNumApplesToCollect()
    {
        if (currentLevel == 0)
        {
            // The integer Random.Range excludes its upper bound, so this yields 8 to 11 and the
            // cap at 11 keeps it there. Level 1 gives 13 to 16, and level 2 draws 20 to 25 and
            // caps it at 23.
            numApplesToCollect = Random.Range(8, 12);
            numApplesToCollect = numApplesToCollect > 11 ? 11 : numApplesToCollect;
        }
        else if (currentLevel == 1)
        {
            numApplesToCollect = Random.Range(13, 17);
            numApplesToCollect = numApplesToCollect > 16 ? 16 : numApplesToCollect;
            
        }
        else if (currentLevel == 2)
        {
            numApplesToCollect = Random.Range(20, 26);
            numApplesToCollect = numApplesToCollect > 23 ? 23 : numApplesToCollect;
        
        }
        levelArray[currentLevel].SetActiveApples(numApplesToCollect);
        titleText.text = "Collect " + numApplesToCollect + " Candies !";
    }
    
    void Update()
    {
        //handle show the way
        if (doorToNextLevel.activeSelf && !nextLevelButton.activeSelf)//when door is active & not complete the mission
        {		
            // The arrow shows only while the door is open and the level isn't finished, and only
            // once the camera has moved right of x 3.87.
            if (Camera.main.transform.position.x > 3.87f)//if position of the player is passed the door
            {
                showWayArrow.SetActive(true);
            }
            else
            {
                showWayArrow.SetActive(false);
            }
        }
    }



    public void OnAppleCollected(Vector3 applePos)
    {
	    SoundManager.PlaySFXRandomized(CollectSFX);
        particleSourcePos.transform.position = applePos;
        particleFX.Play(0.15f);
        
        numApplesCollected++;
        appleCollectAnim.DORestart();
        scoreText.text = ":" + numApplesCollected;

        if (numApplesCollected >= numApplesToCollect)
        {
			// Checking the door's state makes the win sound and particles play only once per
			// level, even though extra pickups keep passing the target test.
			if (doorToNextLevel.activeSelf == false)
			{
				SoundManager.PlaySFX(LevelCompleteSFX);
				LevelWinParticleFX.Play(1.2f);
                
                doorToNextLevel.SetActive(true);
			}
           
        }
    }

    public void OnEnterDoorToNextLevel()
    {
        showWayArrow.SetActive(false);

        player.gameObject.SetActive(false);
		nextLevelButton.SetActive(true);
        if (numApplesCollected > numApplesToCollect)
        {
            numStarCollected--;
        }
        
        // Reaching the last index ends the game here, and isGameOver then makes LoadNextLevel
        // return early.
        if (currentLevel >=levelArray.Length-1)
        {
	        SoundManager.PlaySFX(GameCompleteSFX);
	        int oldScore = PlayerPrefs.GetInt("numstars4", 0);
	        // The saved value is replaced when the new score is equal or higher, keeping the best
	        // result under this key.
	        if (numStarCollected >= oldScore)
	        {
		        PlayerPrefs.SetInt("numstars4", numStarCollected);
		        PlayerPrefs.Save();
	        }
	        gameoverscreenScript.ShowGameoverscreen(numStarCollected,numStarCollected);

	        isGameOver = true;
        }
        else
        {
	        SoundManager.PlaySFX(EnterDoorSFX);
        }

    }
    
    public void LoadNextLevel()
    {
	    if (isGameOver)
	    {
		    return;
	    }

        doorToNextLevel.SetActive(false);
        nextLevelButton.SetActive(false);

        levelArray[currentLevel].gameObject.SetActive(false);
        
        currentLevel++;
        
        // If the index runs past the end it wraps to 0 and returns without activating any level.
        if (currentLevel >= levelArray.Length)
        {
            currentLevel = 0;
            return;
        }

        levelArray[currentLevel].gameObject.SetActive(true);
        levelArray[currentLevel].ResetApples();
        numApplesCollected = 0;
        scoreText.text = ":" + numApplesCollected;
        
        SetNumApplesToCollect();
        
        ResetCharacter();
        
    }

    void ResetCharacter()
    {
        player.Reset();
		player.gameObject.SetActive(true);

    }
}
