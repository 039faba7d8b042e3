/*
 * Pushes the attached Rigidbody2D once, either with a fixed inspector vector or with a force of
 * length maxForce along an angle in degrees. It can fire automatically in Start or when ApplyForce
 * is called.
 */
using UnityEngine;

public class AddForce : MonoBehaviour
{
	private enum Forcetype
	{
		DirectForce = 0,
		AngleForce = 1
	}

	[SerializeField]
	private Forcetype forcetype;
	[SerializeField]
	private Vector2 forceToApply;
	[SerializeField]
	private float angle;
	[SerializeField]
	private bool addForceOnStart;
	[SerializeField]
	private float maxForce = 100f;

	public Vector2 ForceToApply
	{
		get
		{
			return forceToApply;
		}
		set
		{
			forceToApply = value;
		}
	}

	public float Angle
	{
		get
		{
			return angle;
		}
		set
		{
			angle = value;
		}
	}

	// Start is called before the first frame update
	void Start()
	{
		if (addForceOnStart)
		{
			ApplyForce();
		}
	}

	public void ApplyForce()
	{
		if (forcetype == Forcetype.DirectForce)
		{
			GetComponent<Rigidbody2D>().AddForce(forceToApply);
		}
		else if (forcetype == Forcetype.AngleForce)
		{
			float radians = Mathf.Deg2Rad * angle;
			// The angle path overwrites forceToApply, so ForceToApply later returns this computed
			// vector. For example, angle 45 with maxForce 100 gives about (70.7, 70.7).
			forceToApply.x = maxForce * Mathf.Cos(radians);
			forceToApply.y = maxForce * Mathf.Sin(radians);
			Debug.Log("force " + forceToApply.x + "," + forceToApply.y);
			GetComponent<Rigidbody2D>().AddForce(forceToApply);
		}
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
