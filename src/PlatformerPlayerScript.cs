/*
 * Controls an auto-running player. Each frame it writes the stored horizontal velocity into the
 * Rigidbody2D while keeping the physics y speed. It reverses on hitting "bounds" and jumps on a
 * mouse press when GroundDetect reports ground. A jump swaps the sprite, hides the shadow and sets
 * animator flags until ground is detected again.
 */
using UnityEngine;

public class PlatformerPlayerScript : MonoBehaviour
{
    [SerializeField]
    private Vector2 velocity;

    [SerializeField]
    private float jumpForce;

    private SpriteRenderer sprite;

    [SerializeField]
    private Sprite jumpSprite;

    private Sprite normalSprite;

    private Rigidbody2D rigidBody2D;

    private Vector3 initPos;

    private bool isJumping;

    private Animator playerAnim;

    [SerializeField]
    private GameObject player;

    [SerializeField]
    private GroundDetect groundCheck;
    [SerializeField]
    private AudioClip JumpSFX;

    [SerializeField]
    private GameObject playerShadow;
    // Start is called before the first frame update
    void Start()
    {
        rigidBody2D = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();

        normalSprite = sprite.sprite;

        initPos = transform.position;

        playerAnim = player.GetComponent<Animator>();
    }

    public void Reset()
    {
        // Forces x positive so Reset faces right, unless x is zero.
        velocity.x = Mathf.Abs(velocity.x) ;
        SetPlayerDirection();
        transform.position = initPos;

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the physics-driven y so gravity and the jump force still act; only x is imposed.
        velocity.y = rigidBody2D.velocity.y;

        rigidBody2D.velocity = velocity;

        if (isJumping)
        {
            // Sets the falling flag once the y speed turns positive, the opposite sign to the
            // force added in jump().
            if (velocity.y > 0)
            {
                playerAnim.SetBool("isjumpfalling", true);
            }

            // GroundDetect sets this again only on entering a "platform"-tagged trigger, which
            // ends the jump.
            if (groundCheck.isGroundDetected)
            {
                playerAnim.SetBool("isjumpfalling", false);
                playerAnim.SetBool("isjumping", false);
                playerShadow.SetActive(true);
                isJumping = false;

                sprite.sprite = normalSprite;
            }
                
        }
        else
        {
            playerAnim.SetBool("isjumping", false);

            if (Mathf.Abs(velocity.x) > 0.2f)
            {
                playerAnim.SetBool("isrunning", true);
            }
            else
            {
                playerAnim.SetBool("isrunning", false);
            }
        }

        if (Input.GetMouseButtonDown(0) && !isJumping)
        {
            if (groundCheck.isGroundDetected)
                jump();
        }
    }

    void jump()
    {
        Debug.Log("Jump");
        SoundManager.PlaySFXRandomized(JumpSFX);
        playerShadow.SetActive(false);
        // GroundDetect never clears the flag itself, so without this the landing check would pass
        // on the next frame.
        groundCheck.isGroundDetected = false;
        playerAnim.SetBool("isjumping", true);
        // Uses the default force mode for a single frame, so the impulse depends on jumpForce and
        // the body's mass.
        rigidBody2D.AddForce(new Vector2(0,-jumpForce));
        isJumping = true;
        sprite.sprite = jumpSprite;
    }

    

    private void OnCollisionEnter2D(Collision2D other)
    {
        
        if (other.gameObject.CompareTag("bounds"))
        {
            
            // Reverses the run direction, then flips the sprite to match.
            velocity.x = -velocity.x;
            
            SetPlayerDirection();
        }
    }

    void SetPlayerDirection()
    {
        Vector3 pScale = player.transform.localScale;

        // A zero x leaves the facing unchanged.
        if (velocity.x > 0)
        {
            pScale.x = Mathf.Abs(pScale.x);
        }
        else if (velocity.x < 0)
        {
            pScale.x = -Mathf.Abs(pScale.x);
        }
        
        player.transform.localScale = pScale;
    }
}
