/*
 * Counts objects entering its trigger, hands each to the manager, and judges the total one second
 * after the last entry. An exact match to the target is correct and more is wrong, while fewer
 * leaves the verdict to the manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BasketScript : MonoBehaviour
{
    public int numOfApplesCollected = 0;
    public float checkDelayTimer = 0;
    
    
    [SerializeField]
    private CollectAppleGameManager manager;

    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (checkDelayTimer > 0)
        {
            checkDelayTimer -= Time.deltaTime;
            // Setting -1 stops the countdown so the check runs once per quiet period; each new
            // entry restarts it at 1 second.
            if (checkDelayTimer < 0)
            {
                checkDelayTimer = -1;
                CheckTheNumberOfCollectedApples();
            }
                
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Something inside basket");
        numOfApplesCollected++;
        manager.SetAppleCollectedText(numOfApplesCollected);
        manager.CollectApple(other.gameObject);
        checkDelayTimer = 1.0f;
    }

    public void CheckTheNumberOfCollectedApples()
    {
        if (numOfApplesCollected == manager.TargetValue)
        {
            //Correct
            numOfApplesCollected = 0;
            manager.ShowCorrectAnimation();
        }
        else
        {
            if (numOfApplesCollected > manager.TargetValue)
            {
                numOfApplesCollected = 0;
                manager.ShowWrongAnimation();
            }
        }
    }
}
