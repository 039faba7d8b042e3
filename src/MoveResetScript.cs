using UnityEngine;

public class MoveResetScript : MonoBehaviour
{
    [SerializeField]
    private Vector2 moveSpeedRange;
    private float moveSpeed;
    [SerializeField]
    private Vector2 resetBounds;
    [SerializeField]
    private float resetDistance;

    // Start is called before the first frame update
    void Start()
    {
        moveSpeed = Random.Range(moveSpeedRange.x, moveSpeedRange.y);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 transPos = transform.position;
        transPos.x += moveSpeed * Time.deltaTime;
        if(moveSpeed < 0 && transPos.x < resetBounds.x){
            transPos.x += resetDistance;
        }
        transform.position = transPos;
    }
}
