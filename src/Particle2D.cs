/*
 * Animates one pooled sprite particle. StartEmit places, resets and activates it. Each frame,
 * Update moves it by its speed, bends the speed by gravity, and blends color and scale from their
 * start values to their end values as its age nears Life. It deactivates itself once that age
 * passes Life.
 */
using UnityEngine;

public class Particle2D : MonoBehaviour {
  private SpriteRenderer sprite;
  [SerializeField]
  private float lifeTimer;
  public float Life = 1.0f;
  [SerializeField]
  private bool isAlive;
  public bool IsAlive {
    get { return isAlive; }
  }
  public float startScale = 1f;
  public float endScale = 1f;
  public Vector2 speed;
  public Vector2 gravity;
  public Color startColor;
  public Color endColor;
  public float rotateValue = 0f;

  private Vector2 initSpeed;

  // Start is called before the first frame update
  void Start() {
    initSpeed = speed;
    sprite = GetComponent<SpriteRenderer>();
  }

  public void SetSpeed(Vector2 newSpeed) {
    speed = newSpeed;
    initSpeed = speed;
  }

  public void StartEmit(Vector3 pos) {
    gameObject.transform.position = pos;
    isAlive = true;
    lifeTimer = 0;
    gameObject.transform.localScale = new Vector3(startScale, startScale, startScale);
    gameObject.transform.rotation = new Quaternion();
    gameObject.SetActive(true);
  }

  // Update is called once per frame
  void Update() {
    if(isAlive) {
      // Fraction of life used, e.g. 0.5 s into a 2 s Life gives 0.25; Color.Lerp and Mathf.Lerp
      // clamp it to the 0 to 1 range.
      float ratio = (lifeTimer/ Life);
      // lerp movement
      Vector3 pos = gameObject.transform.position;
      pos.y += speed.y * Time.deltaTime;
      pos.x += speed.x * Time.deltaTime;
      gameObject.transform.position = pos;

      speed.x += gravity.x * Time.deltaTime;
      speed.y += gravity.y * Time.deltaTime;


      // lerp color
      sprite.color = Color.Lerp(startColor, endColor, ratio);

      // lerp scale
      float lerp = Mathf.Lerp(startScale, endScale, ratio);
      gameObject.transform.localScale = new Vector3(lerp, lerp, lerp);
      // Rotation is applied per frame, not scaled by deltaTime, so the spin rate follows the frame
      // rate.
      gameObject.transform.Rotate(Vector3.forward, rotateValue);

      lifeTimer += Time.deltaTime;
      if(lifeTimer > Life) {
        lifeTimer = 0;
        isAlive = false;
        gameObject.SetActive(false);
      }
    }
  }
}
