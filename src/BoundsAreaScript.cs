using UnityEngine;

public class BoundsAreaScript : MonoBehaviour
{
    [SerializeField]
    private ArrowGameManager manager;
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
        Debug.Log("Out of Bounds");
        if(other.gameObject.CompareTag("Arrow")){
            Debug.Log("Arrow Collided. Delete");
            manager.OnArrowOutOfArea();
        }
    }
}
