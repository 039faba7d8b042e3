/*
 * Shows a number with two digit sprites, hiding the tens digit below 10, and keeps the number for
 * Value.
 */
using UnityEngine;

public class TwoDigitNumber : MonoBehaviour
{
    private int value;
    public int Value
    {
        get { return value; }
    }

    [SerializeField]
    public Sprite[] numberSprites;

    [SerializeField]
    private SpriteRenderer leftDigit;
    [SerializeField]
    private SpriteRenderer rightDigit;
    // Use this for initialization
    void Start ()
    {
		
	}

    public void SetNumber(int num) {
        value = num;
        // For 42, tens is 4 and units is 2; for 7, tens is 0, which is still assigned but hidden.
        // tens indexes numberSprites directly, so num / 10 must stay within that array.
        int units = num % 10;
        int tens = num / 10;

        leftDigit.gameObject.SetActive(num >= 10);
        leftDigit.sprite = numberSprites[tens];
        rightDigit.sprite = numberSprites[units];
    }
}
