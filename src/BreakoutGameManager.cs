/*
 * Runs a breakout sum puzzle: each round shows a target number, activates one randomly chosen
 * brick group and gives its bricks values. The player launches the ball once to hit bricks whose
 * values add up. The ball reports each hit to AddBrickCount and its fall to BallHitBounds, which
 * compares the sum with the target and shows the result with the next button. ResetScene then
 * clears the sum, restores the bricks and sets up a new round.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BreakoutGameManager : MonoBehaviour {
    [SerializeField] private int addedCount = 0;
    [SerializeField] private float arrowAngle = 0;
    [SerializeField] private bool overrideArrowAngle = false;

    [SerializeField] private GameObject arrowOnBall;
    [SerializeField] private GameObject correctAnim;
    [SerializeField] private GameObject wrongAnim;

    [SerializeField] private TwoDigitNumber sumDisplay;

    [SerializeField] private Text targetText;

    private int targetCount;
    [SerializeField] private GameObject NextButton;

    [SerializeField] private GameObject activeBricksGroup;
    [SerializeField] private GameObject[] bricksGroups;
    [SerializeField] private int[] targetCounts;

    private int numLevels;
    private int currentLevel;

    [SerializeField] private BreakoutBallScript ballScript;

    public void OnBallLaunched()
    {
        arrowOnBall.SetActive(false);
    }

    // Start is called before the first frame update
    private void Start() {
        numLevels = bricksGroups.Length;
        
        sumDisplay.SetNumber(addedCount);

        if (overrideArrowAngle == true) {
            arrowOnBall.transform.Rotate(0, 0, arrowAngle);
            ballScript.SetAngle(arrowAngle);
        }

        correctAnim.SetActive(false);
        wrongAnim.SetActive(false);
        NextButton.SetActive(false);

        SetTargetCountAndBricks();
    }

    /// <summary>
    /// A new group is drawn at random, and if it matches the previous one the next index is used
    /// instead, wrapping to 0. With 3 groups and previous 2, a repeat draw of 2 becomes 0.
    /// </summary>
    private void SetTargetCountAndBricks() {
        if (currentLevel < 0) {
            currentLevel = 0;
        }
        else {
            int prevLevel = currentLevel;
            currentLevel = Random.Range(0, numLevels);

            if (currentLevel == prevLevel) {
                currentLevel++;
                if (currentLevel > numLevels - 1) {
                    currentLevel = 0;
                }
            }
        }

        //set target 
        
        
        targetCount = targetCounts[Random.Range(0, targetCounts.Length)];
        targetText.text = targetCount.ToString();

        
        activeBricksGroup = bricksGroups[currentLevel];
        
        int numBricks = activeBricksGroup.transform.childCount;
        
        int[] randValues = null;
        // Each value set sums to its target; for example, 10+6+8 is 24 and 4+8+7+9 is 28, so
        // hitting every brick gives the right answer.
        if (numBricks == 3)
            
        {
            if (targetCount == 24)
            {
                randValues = new int[] { 10, 6, 8 };
            }
            else if (targetCount == 28)
            {
                randValues = new int[] { 12, 7, 9 };
            }
        }
        else if (numBricks == 4)
        {
            
            if (targetCount == 24)
            
            {
                randValues = new int[] { 9, 1, 6, 8 };
            }
            else if (targetCount == 28)
            {
                randValues = new int[] { 4,8,7,9 };
            }
            
        }
        
        
        for (int i = 0; i < numBricks; ++i) {
            Debug.Log("restore brick");
            var brick = activeBricksGroup.transform.GetChild(i).gameObject.GetComponent<BrickScript>();
            
            //set target value 
            brick.SetValue(randValues[i]);
            brick.Restore();


        }
        // The group is enabled only after every brick has its value and restore tween.
        activeBricksGroup.SetActive(true);
    }

    // Update is called once per frame
    private void Update() {
        // Launch needs a mouse release while the ball is parked and no result is showing.
        if (!ballScript.isForceApplied && !NextButton.activeSelf && Input.GetMouseButtonUp(0)){
            ballScript.LaunchBall();
        }
    }

    public void AddBrickCount(int brickValue) {
        addedCount += brickValue;
        Debug.Log("Brick value = " + addedCount);
        sumDisplay.SetNumber(addedCount);
    }

    public void BallHitBounds() {
        NextButton.SetActive(true);

        // Only an exact match counts; stopping short or going over both show the wrong animation.
        if (targetCount == addedCount) {
            Debug.Log("Good Job");
            correctAnim.SetActive(true);
           
        }
        else {
            wrongAnim.SetActive(true);
        }
    }

    public void ResetScene() {
        addedCount = 0;
        sumDisplay.SetNumber(addedCount);
     
        correctAnim.SetActive(false);
        wrongAnim.SetActive(false);
        NextButton.SetActive(false);

        arrowOnBall.SetActive(true);
        
        int numBricks = activeBricksGroup.transform.childCount;

        for (int i=0; i <numBricks; ++i) {
            Debug.Log("restore brick");
            activeBricksGroup.transform.GetChild(i).gameObject.GetComponent<BrickScript>().Restore();

        }
        // The current group is hidden before a new one is chosen, since the next pick may differ.
        activeBricksGroup.SetActive(false);
        SetTargetCountAndBricks();
    }


}
