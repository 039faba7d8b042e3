/*
 * Represents one balloon. When an Arrow-tagged collider enters it, it sets the explode animator
 * flag and reports the hit to the ArrowGameManager assigned by the generator. It then spawns a
 * number showing the running hit count.
 */
using UnityEngine;

public class BalloonScript : MonoBehaviour
{
    ArrowGameManager gameManager;

    public GameObject NumberPrefab;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetGameManager(ArrowGameManager arrowGameManager)
    {
        gameManager = arrowGameManager;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Balloon Trigger");
        if(other.gameObject.CompareTag("Arrow"))
        {
            Debug.Log("Arrow Collided. Burst");
               gameObject.GetComponent<Animator>().SetBool("explode", true);
            gameManager.OnBalloonHit();

            GameObject go = Instantiate(NumberPrefab, gameObject.transform.position, Quaternion.identity);
            // Read after OnBalloonHit has incremented it, so the first balloon popped in a round
            // shows 1.
            go.GetComponent<NumberScript>().SetNumber(gameManager.NumBalloonsHit);
        }
    }

    public void RemoveBalloonGameObject()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
