/*
 * Drives a 2D car from press-and-release buttons. ForwardDown or BackwardDown start motion in a
 * direction and OnButtonUp stops it; while moving, Update spins the front wheel with torque and
 * repeats an engine sound.
 */
using UnityEngine;

public class CarControlScript : MonoBehaviour
{
    [SerializeField] Rigidbody2D frontWheelRB;
    [SerializeField] Rigidbody2D backWheelRB;

    private bool isMoving;
    private bool isMoveFWD;
    
    [SerializeField]
    private float maxRotationSpeed = 1f;
    private bool isInputEnabled = true;

    public bool IsInputEnabled
    {
        get { return isInputEnabled; }
        set { isInputEnabled = value; }
    }
    // Start is called before the first frame update
    private void Start() {
    }
    
    public void ForwardDown()
    {
        isMoving = true;
        isMoveFWD = true;
    }
    
    public void BackwardDown()
    {
        isMoving = true;
        isMoveFWD = false;
    }

    public void OnButtonUp()
    {
        isMoving = false;
    }

    [SerializeField] private AudioClip engineSFX;
    private float sfxTimer;
    private float sfxTimeThreshold = 0.12f;

    // Update is called once per frame
    private void Update() {
        if (isInputEnabled) {
            if (isMoving) {
                sfxTimer += Time.deltaTime;
                // Plays the engine clip about once per 0.12 seconds while moving instead of every
                // frame.
                if (sfxTimer > sfxTimeThreshold)
                {
                    sfxTimer = 0;
                    SoundManager.PlaySFX(engineSFX);
                }
                // Negative torque turns the wheel clockwise, which is forward, and scaling by
                // deltaTime keeps the push per second steady across frame rates.
                frontWheelRB.AddTorque((isMoveFWD ? -1.0f : 1.0f) * maxRotationSpeed * Time.deltaTime);
            }
        }
    }
}
