/*
 * When horizontalOnly is set, the camera follows the target's x each frame, clamped between
 * leftPos and rightPos. Each parallax object shifts left from its starting position by its own
 * offset times the fraction of the range the camera has moved since start.
 */
using UnityEngine;

public class CameraTrackScript : MonoBehaviour
{
    [SerializeField]
    private GameObject leftPos;

    [SerializeField]
    private GameObject rightPos;

    [SerializeField]
    private GameObject target;

    private float initXPosValue = 0;

    [SerializeField]
    private Vector3 noFollowDistance;


    [SerializeField]
    private GameObject[] parallaxObjects;

    [SerializeField]
    private Vector3[] parallaxInitPos;

    [SerializeField]
    private float[] parallaxOffsets;
    [SerializeField]
    private bool horizontalOnly;
    private float maxXDiff = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        initXPosValue = transform.position.x;

        // Width of the camera range. For example, leftPos at -5 and rightPos at 15 give 20, and
        // the divisor below assumes it is nonzero.
        maxXDiff = rightPos.transform.position.x - leftPos.transform.position.x;
        Debug.Log("max Diff="+maxXDiff);
        for (int i = 0; i< parallaxObjects.Length;i++)
        {
            // parallaxInitPos must be at least as long as parallaxObjects. Its Inspector values
            // are overwritten with the actual starting positions.
            parallaxInitPos[i] = parallaxObjects[i].transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (horizontalOnly)
        {
            float xDiff = Mathf.Abs(target.transform.position.x - transform.position.x);

            Vector3 newPos = transform.position;

            // xDiff is an absolute value, so this holds whenever the x positions differ.
            if (xDiff > 0)
            {
                newPos.x = target.transform.position.x;

                if (newPos.x > rightPos.transform.position.x)
                {
                    newPos.x = rightPos.transform.position.x;

                }

                if (newPos.x < leftPos.transform.position.x)
                {
                    newPos.x = leftPos.transform.position.x;
                }

                transform.position = newPos;
                
            }

            // For example, with the camera starting at 0 and now at 10 on a width of 20, the ratio
            // is 0.5. An object with offset 4 then sits 2 units left of its start.
            float xDiffRatio = (newPos.x - initXPosValue) / maxXDiff;
            Debug.Log("xDiffRatio = " + xDiffRatio);

            for (int i = 0; i < parallaxObjects.Length; i++) {

                Vector3 newParallaxPos = parallaxInitPos[i];
                newParallaxPos.x -= parallaxOffsets[i] * xDiffRatio;
                parallaxObjects[i].transform.position = newParallaxPos;
            }

        }
    }
}
