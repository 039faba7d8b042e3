/*
 * Handles one apple. A Player-tagged trigger restarts its "scaledown" tween and reports the
 * apple's position to the manager given by SetManager. Reset reactivates it and replays "scaleup".
 */
using DG.Tweening;
using UnityEngine;

public class AppleScript : MonoBehaviour
{
    [SerializeField]
    private AppleJumpGameManager manager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetManager(AppleJumpGameManager gameManager)
    {
        manager = gameManager;
    }

    public void Reset()
    {
        gameObject.SetActive(true);
        DOTween.Restart(gameObject, "scaleup");
    }

    public void DisableApple()
    {
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            Debug.Log("apple collected");
            DOTween.Restart(gameObject, "scaledown");
            // manager must be assigned in the Inspector or through SetManager before any Player
            // contact.
            manager.OnAppleCollected(transform.position);
        }
    }
}
