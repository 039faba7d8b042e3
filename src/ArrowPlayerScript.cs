/*
 * Moves the object up or down while a move button is held and drives its Animator's bow states;
 * button handlers set flags that Update reads each frame, and the bow methods set Animator
 * parameters.
 */
using UnityEngine;

public class ArrowPlayerScript : MonoBehaviour
{
    /// <summary>
    /// x is the lowest and y the highest allowed world y position.
    /// </summary>
    [SerializeField]
    private Vector2 yMoveLimits;
    [SerializeField]
    private float maxMoveSpeed = 2f;
    private float moveSpeed = 2f;

    private bool isMoving;
    private bool isMovingUp; // up if true, down if false

    public bool isEnabled = true;

    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void OnBowReleaseComplete()
    {
        anim.SetBool("pullbow", false);
        anim.SetTrigger("toidle");
    }

    public void PullBow()
    {
        anim.SetBool("pullbow", true);
    }

    public void ReleaseBow()
    {
        anim.SetBool("pullbow", false);
        anim.SetTrigger("releasebow");
    }

    /// <summary>
    /// A later press replaces the direction of an earlier one; movement continues until
    /// OnMoveButtonUp.
    /// </summary>
    public void OnMoveButtonDown(bool isUpButton)
    {
        isMoving = true;
        isMovingUp = isUpButton;
    }

    public void OnMoveButtonUp()
    {
        isMoving = false;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 currentPos = transform.position;
        if (isEnabled && isMoving)
        {
            // Scaled by frame time: at speed 2 and a 0.5 s frame, y changes by 1.
            currentPos.y += isMovingUp ? maxMoveSpeed * Time.deltaTime : -maxMoveSpeed * Time.deltaTime;

            // limit the movement
            if (currentPos.y < yMoveLimits.x) currentPos.y = yMoveLimits.x;
            else if (currentPos.y > yMoveLimits.y) currentPos.y = yMoveLimits.y;

            transform.position = currentPos;
        }
    }
}
