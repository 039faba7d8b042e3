/*
 * A numbered brick whose value is shown on a TwoDigitNumber. Destroy shrinks it to zero with
 * DOTween and then disables it, and Restore re-enables it and scales it back to 0.74.
 */
using DG.Tweening;
using UnityEngine;

public class BrickScript : MonoBehaviour
{
	[SerializeField]
	private int brickValue;
	[SerializeField]
	private TwoDigitNumber displayNumber;

	public int BrickValue
	{
		get
		{
			return brickValue;
		}
	}
	
	// Start is called before the first frame update
	void Start()
	{
		SetValue(brickValue);
	}
	public void SetValue(int value)
	{
		brickValue = value;
		displayNumber.SetNumber(brickValue);
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void Destroy()
	{
		transform.DOScale(new Vector3(0,0,0), 0.45f).SetEase(Ease.InBack).OnComplete(
			onDestroyComplete
			
		);
		
	}

	/// <summary>
	/// Disabling instead of destroying lets Restore reuse the same brick next round.
	/// </summary>
	void onDestroyComplete()
	{
		gameObject.SetActive(false);
	}

	public void Restore()
	{
		gameObject.SetActive(true);
		
		transform.DOScale(new Vector3(0.74f, 0.74f, 0.74f), 0.35f).SetEase(Ease.OutBack);
	}
}
