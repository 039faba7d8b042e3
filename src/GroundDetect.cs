using UnityEngine;

public class GroundDetect : MonoBehaviour
{
    public bool isGroundDetected;
    public LayerMask platformLayer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "platform")
        {
            isGroundDetected = true;
            Debug.Log("On Trigger Enter");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
