using UnityEngine;

public class FallAppleScript : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start() {
    }

    private void OnCollisionEnter2D(Collision2D collision2D)
    {
        if (collision2D.gameObject.tag == "ground")
        {
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    private void Update() {
    }
}
