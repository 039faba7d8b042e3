using UnityEngine;

public class BullsEyeScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Bullseye Trigger");
        if(other.gameObject.CompareTag("Arrow")){
            Debug.Log("Arrow Collided. Stop");
            other.gameObject.GetComponent<ArrowScript>().StopMoving();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
