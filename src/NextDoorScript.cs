using UnityEngine;

public class NextDoorScript : MonoBehaviour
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

    private void OnTriggerEnter2D(Collider2D other)
    {
        if( other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Door To Next Level");
            manager.OnEnterDoorToNextLevel();
        }
    }
}
