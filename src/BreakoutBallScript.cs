/*
 * Keeps the ball on the paddle reference until launched, then makes it a Dynamic body and pushes
 * it through the sibling AddForce component. Hitting a brick adds its value to the manager's sum
 * and shrinks the brick. Hitting an object tagged bounds puts the ball back on the paddle and lets
 * the manager judge the round.
 */
using UnityEngine;

public class BreakoutBallScript : MonoBehaviour
{
	[SerializeField]
	private BreakoutGameManager manager;
	private Rigidbody2D rigidBody2D;

	private AddForce addForceScript;
	public bool isForceApplied;
	
	[SerializeField]
	private GameObject padPosReference;
	

	// Start is called before the first frame update
	void Start()
	{
		rigidBody2D = GetComponent<Rigidbody2D>();
		addForceScript = GetComponent<AddForce>();
		// Kinematic while waiting, so forces and gravity don't move it off the paddle.
		rigidBody2D.bodyType = RigidbodyType2D.Kinematic;
	}
	public void SetAngle(float angle)
	{
		addForceScript.Angle = angle;
	}
	public void SetForce(Vector2 force)
	{
		addForceScript.ForceToApply = force;
	}
	void Update()
	{
		//keep pos
		
		if (!isForceApplied)
		{
			transform.position = padPosReference.transform.position;
		}


	}

	private void ResetBall()
	{
		transform.position = padPosReference.transform.position;
		
		isForceApplied = false;
		
		// Velocity is cleared before switching back to Kinematic so the next launch starts only
		// from the new force.
		rigidBody2D.velocity = Vector2.zero;
		rigidBody2D.bodyType = RigidbodyType2D.Kinematic;

	}
	public void LaunchBall()
	{
		isForceApplied = true;
		rigidBody2D.bodyType = RigidbodyType2D.Dynamic;
		addForceScript.ApplyForce();

		manager.OnBallLaunched();
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		Debug.Log("Collision with other object");

		if (other.gameObject.GetComponent<BrickScript>() != null)
		{
			Debug.Log("Brick collide");
			Debug.Log("Brick value = " + other.gameObject.GetComponent<BrickScript>().BrickValue);
			manager.AddBrickCount(other.gameObject.GetComponent<BrickScript>().BrickValue);
			
			other.gameObject.GetComponent<BrickScript>().Destroy();
		}
		else if (other.gameObject.CompareTag("bounds"))
		{
			Debug.Log("Ball hit the bounds");
			ResetBall();
			manager.BallHitBounds();
		}
		
		
	}
}
