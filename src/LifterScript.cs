/*
 * Keeps this lifter at the player's height plus an offset, and stretches a spring sprite in
 * proportion to that height between configured limits.
 */
using UnityEngine;

public class LifterScript : MonoBehaviour
{
    [SerializeField]
    private GameObject playerObj;
    [SerializeField]
    private float playerPosOffset;
    [SerializeField]
    private GameObject liftSpring;
    [SerializeField]
    private float liftMaxScale;
    [SerializeField]
    private float liftMinScale;
    [SerializeField]
    private float maxPosY;
    [SerializeField]
    private float minPosY;
    private float maxDistance;
    private float maxScaleRange;
    // Start is called before the first frame update
    void Start()
    {
        maxDistance = maxPosY - minPosY;
        maxScaleRange = liftMaxScale - liftMinScale;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 currentPos = gameObject.transform.position;
        currentPos.y = playerObj.transform.position.y + playerPosOffset;

        gameObject.transform.position = currentPos;
        // Height is normalised over minPosY to maxPosY and clamped by Lerp. With min 0 and max 4,
        // a y of 1 gives 0.25, so scales from 1 to 3 yield 1.5.
        float yscale = Mathf.Lerp(liftMinScale, liftMaxScale, (currentPos.y - minPosY)/maxDistance);
        liftSpring.transform.localScale = new Vector3(1, yscale, 1);
    }
}
