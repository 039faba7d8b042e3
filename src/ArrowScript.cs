/*
 * Moves one arrow along x. While enabled it flies right at ArrowSpeed. While pulling it slides
 * left at SpeedOfPulling until it is PullLength behind initXPos, then stops and sets
 * isPulledMaximum. SetInitPos must record the rest x before pulling, and StartMoving turns on the
 * collider for flight.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    [SerializeField]
    bool isEnabled;

    [SerializeField]
    bool isLeftBow;

    public bool IsLeftBow
    {
        get
        {
            return isLeftBow;
        }
    }

    [SerializeField]
    bool isPulling;

    [SerializeField]
    float ArrowSpeed = 10.0f;

    [SerializeField]
    float PullLength = 0.2f;

    [SerializeField]
    float SpeedOfPulling = 0.5f;
    public bool isPulledMaximum;

    public bool IsPulling
    {
        get
        {
            return isPulling;
        }
    }

    float initXPos;

    [SerializeField]
    private bool forceInitPositionOnStart;
    private BoxCollider2D boxCollider;
    // Start is called before the first frame update
    void Start()
    {
        boxCollider = GetComponent<BoxCollider2D>();
        // Stays off until StartMoving, so the arrow triggers no balloons while on the bow.
        boxCollider.enabled = false;

        if (forceInitPositionOnStart)
        {
            SetInitPos();
        }
    }

    public void SetInitPos()
    {
        initXPos = gameObject.transform.position.x;
    }

    public void StartMoving()
    {
        isLeftBow = true;
        isEnabled = true;
        boxCollider.enabled = true;
    }

    public void StopMoving()
    {
        isEnabled = false;
    }

    public void StartPulling()
    {
        // At full pull, further calls do nothing until ReleasePulling clears the flag.
        if (!isPulledMaximum)
        {
            isPulling = true;
        }
    }

    /// <summary>
    /// Clears both pull flags and snaps the arrow back to its recorded rest x.
    /// </summary>
    public void ReleasePulling()
    {
        isPulledMaximum = false;
        isPulling = false;
        Vector3 p = gameObject.transform.position;
        p.x = initXPos;
        gameObject.transform.position = p;
    }

    // Update is called once per frame
    void Update()
    {
        // Flight takes precedence; once enabled, the pull branch never runs.
        if (isEnabled)
        {
            if (ArrowSpeed > 0)
            {
                Vector3 p = gameObject.transform.position;
                p.x += Time.deltaTime * ArrowSpeed;

                gameObject.transform.position = p;
                
            }
        }
        else if (isPulling)
        {
            Vector3 p = gameObject.transform.position;
            p.x -= Time.deltaTime * SpeedOfPulling;

            // For example, with initXPos 0, PullLength 0.2 and speed 0.5, x would pass -0.2 after
            // 0.4 s. It is clamped to -0.2 and pulling stops.
            if ((initXPos - p.x) > PullLength)
            {
                
                isPulledMaximum = true;
                isPulling = false;
                p.x = initXPos - PullLength;
            }

            gameObject.transform.position = p;
        }
    }
}
