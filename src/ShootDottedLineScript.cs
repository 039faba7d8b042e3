using UnityEngine;

public class ShootDottedLineScript : MonoBehaviour
{
    public float dotsSpeed = 2f;
    public Transform[] trails;
    public Transform endPos;
    private int numTrails;
    // Start is called before the first frame update
    void Start()
    {
        numTrails = trails.Length;
    }

    // Update is called once per frame
    void Update()
    {
        float moveAmount = dotsSpeed * Time.deltaTime;
        for(int i = 0; i < numTrails; i++){
            Vector3 currentPos = trails[i].position;
            currentPos.x += moveAmount;
            if(currentPos.x > endPos.position.x){
                currentPos.x = transform.position.x;
            }
            trails[i].position = currentPos;
        }
    }
}
