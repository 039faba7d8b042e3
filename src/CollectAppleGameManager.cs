/*
 * Runs a counting game over a fixed number of rounds. Each round spawns six apple trees at
 * shuffled positions with shuffled counts and sets a target number. Clicking trees drops apples,
 * which the basket reports back through SetAppleCollectedText and CollectApple. A verdict comes
 * either from the basket or from CheckForAppleEmpty, four seconds after every tree is used.
 * ShowNextValue then clears the round and starts another, or after maxNumRounds saves the best
 * score and opens the game-over screen; isAnswerStatusShowing stops the delayed check from
 * overriding a verdict already shown.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CollectAppleGameManager : MonoBehaviour
{
    [SerializeField]
    private int targetValue;

    [SerializeField]
    private Text CollectAppleCountText;

    [SerializeField]
    private GameObject AppleOnTreePrefab;

    [SerializeField]
    private GameObject[] ApplePrefabs;

    [SerializeField]
    private GameObject[] ApplePositions;
    private int[] applePositionIndex;
    private int[] appleGroupIndex;

    [SerializeField] 
    private GameObject correctSymbol;
    [SerializeField]
    private GameObject wrongSymbol;

    [SerializeField] 
    private GameObject CollectedApplesGroup;

    [SerializeField]
    private GameObject ApplesGroupsInTree;

    [SerializeField]
    private GameObject NextButton;

    [SerializeField]
    private Text AppleCollectText;

    [SerializeField]
    private GameObject TutorialObj;
    
    [SerializeField]
    private GameOverScreenScript gameOverScreen;

    private int numAnswersCorrect;

    private bool isGameOver;
    /// <summary>
    /// Setting this also refreshes the target label, so the label follows the value.
    /// </summary>
    public int TargetValue
    {
        get
        {
            return targetValue;
        }
        set
        {
            targetValue = value;
            SetTargetNumber();
        }
        
    }
	
	// Start is called before the first frame update
	void Start()
    {
        SoundManager.StopBGM();
        SoundManager.SetBGMVolume(0.45f);
        SoundManager.PlayBGM(GameMusic);
        correctSymbol.SetActive(false);
        wrongSymbol.SetActive(false);
        NextButton.SetActive(false);
        SetTargetNumber();
        SetGroupOfApplesOnTree();

        ChooseRandomTargetValue();

        AppleCollectText.text = "0";

    }
    public void GotoPreviousMenu()
    {
        GameManager.Instance.GotoPreviousScene();

    }

    public void RestartGame()
    {
        
        GameManager.Instance.ReloadCurrentScene();
    }
    
    [SerializeField] private int maxNumRounds = 5;
    private int numGameRound;
    private int numApplesOnTreeUsed;
    private bool isAnswerStatusShowing;
    
    [SerializeField] 
    private AudioClip GameMusic;

    [SerializeField] private AudioClip CorrectSFX;
    [SerializeField] private AudioClip ErrorSFX;
    [SerializeField] private AudioClip ClickSFX;
    [SerializeField] private AudioClip GameCompleteSFX;


    public void ShowNextValue()
    {
        SoundManager.PlaySFX(ClickSFX);
        numApplesOnTreeUsed = 0;
        isAnswerStatusShowing = false;
        
        SetAppleCollectedText(0);
        NextButton.SetActive(false);

        numGameRound++;
        // Rounds count from 0, so with 5 rounds the fifth call to this method ends the game.
        if (numGameRound >= maxNumRounds)
        {
            SoundManager.PlaySFX(GameCompleteSFX);
            isGameOver = true;
            int oldScore = PlayerPrefs.GetInt("numstars2", 0);
            // The best score is kept under this key; an equal score is written again.
            if (numAnswersCorrect >= oldScore)
            {
                PlayerPrefs.SetInt("numstars2", numAnswersCorrect);
                PlayerPrefs.Save();
            }

            gameOverScreen.ShowGameoverscreen(numAnswersCorrect,numAnswersCorrect);
        }
        else
        {
            correctSymbol.SetActive(false);
            wrongSymbol.SetActive(false);

            ClearChildren(ApplesGroupsInTree);
            ClearChildren(CollectedApplesGroup);

            SetGroupOfApplesOnTree();
            ChooseRandomTargetValue();
        }
    }

    public void ShowCorrectAnimation()
    {

        SoundManager.PlaySFX(CorrectSFX);
        isAnswerStatusShowing = true;
        // Only correct verdicts add to the score shown and saved at the end.
        numAnswersCorrect++;
        correctSymbol.SetActive(true);
        NextButton.SetActive(true);
    }

    public void ShowWrongAnimation()
    {
        SoundManager.PlaySFX(ErrorSFX);
        isAnswerStatusShowing = true;
        wrongSymbol.SetActive(true);
        NextButton.SetActive(true);
    }

    public void OnAppleOnTreeDestroyed()
    {
        numApplesOnTreeUsed++;
        
        // appleGroupIndex holds six entries, one per spawned tree, so this fires once all six have
        // emptied.
        if (numApplesOnTreeUsed >= appleGroupIndex.Length)
        {
            StartCoroutine(CheckForAppleEmpty(4.0f));
        }
    }

    IEnumerator CheckForAppleEmpty(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isAnswerStatusShowing == false)
        {
            // Reads the count back from the label, which SetAppleCollectedText writes as a plain
            // integer.
            int collectedApplesCount = int.Parse(AppleCollectText.text);
            Debug.Log("collectedApplesCount="+collectedApplesCount);
            if (collectedApplesCount == targetValue)
            {
                ShowCorrectAnimation();
            } else {

                ShowWrongAnimation();
            }
        }
    }

    private void ChooseRandomTargetValue()
    {
        int totalApples = 0;
        // The integer range gives 3 to 5 groups, and the target sums the NumOfApples of that many
        // leading entries of ApplePrefabs, which must hold at least that many.
        int numGroups = Random.Range(3, 6);
        for (int i = 0; i <numGroups ; ++i)
        {
            totalApples += ApplePrefabs[i].GetComponent<AppleGroupScript>().NumOfApples;
        }
        TargetValue = totalApples;
    }
    
        
    
    private void SetGroupOfApplesOnTree() 
    {
        appleGroupIndex = new int[] { 0, 1, 2, 3, 4, 5 };
        ShuffleArray(appleGroupIndex);

        applePositionIndex = new int[ApplePositions.Length];
        for (int i = 0; i < ApplePositions.Length; ++i) {
            applePositionIndex[i] = i;
        }
        ShuffleArray(applePositionIndex);

        GenerateApplesOnPositions();
    }

    void GenerateApplesOnPositions()
    {
        int[] randomApples = null;

        // Values 3 and 4 out of 0 to 4 pick the first set, so it is chosen two times in five; the
        // sets total 24 and 23 apples.
        if (Random.Range(0, 5)>2)
        {
             randomApples = new int[] { 1, 2, 3, 5, 6, 7 };

        }
        else
        {
             randomApples = new int[] { 1, 2, 3, 4, 8, 5 };
        }
        
        ShuffleArray(randomApples);
        
        for (int i = 0; i < appleGroupIndex.Length; ++i)
        {
            GameObject group = Instantiate(AppleOnTreePrefab, ApplesGroupsInTree.transform);

            // ApplePositions needs at least six entries, since each tree takes a distinct shuffled
            // position index.
            group.transform.position = ApplePositions[applePositionIndex[i]].transform.position;
            group.GetComponent<AppleOnTreeScript>().SetCount(randomApples[i]);

            group.GetComponent<AppleOnTreeScript>().manager = this;

            // Staggers the grow-in by 0.2 seconds per tree.
            group.GetComponent<AppleOnTreeScript>().ScaleUp(i*0.2f);

        }
    }

    public void SetAppleCollectedText(int numOfApplesCollected)
    {
        if (TutorialObj) TutorialObj.SetActive(false);
        AppleCollectText.text = "" + numOfApplesCollected;
    }

    void ShuffleArray(int[] array)
    {
        // Swaps each slot with a random slot from itself to the end, giving a uniform shuffle in
        // place.
        int p = array.Length;
        for (int i = 0; i < p; i++) {
            int t = array[i];
            int r = Random.Range(i, p);
            array [i] = array [r];
            array [r] = t;
        }
    }

    void SetTargetNumber() 
    {
        CollectAppleCountText.text = "" + targetValue;
    }

	private void Update()
	{
		if (!isGameOver)
		{
			// Escape returns to the previous menu only until the game is over.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				GotoPreviousMenu();
			}
		}
			
	}

	public void CollectApple(GameObject apple)
    {
        apple.transform.SetParent(CollectedApplesGroup.transform);
    }

    public void ClearChildren(GameObject parent)
    {
        int numChild = parent.transform.childCount;

        // Destroy takes effect at the end of the frame, so the child count and indices stay valid
        // through the loop.
        for (int i = 0; i < numChild; ++i)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }
    }
}
