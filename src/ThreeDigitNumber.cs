/*
 * Shows a non-negative number of up to three digits with one sprite renderer per place, hiding the
 * higher places while the number is below 10 or 100.
 */
using DG.Tweening;
using UnityEngine;

public class ThreeDigitNumber : MonoBehaviour
{
    private int value;
    public int Value { get { return value; } }

    [SerializeField]
    public Sprite[] numberSprites;
    [SerializeField]
    SpriteRenderer onesDigit;
    [SerializeField]
    SpriteRenderer tensDigit;
    [SerializeField]
    SpriteRenderer hundredsDigit;

    public void SetNumber(int num)
    {
        value = num;
        int ones = num % 10;
        // For 347 this gives ones 7, tens 47 / 10 = 4 and hundreds 3. For 42 the tens digit is 4
        // and the hidden hundreds renderer gets sprite 0.
        int tens = (num > 99 ? (num % 100) : num) / 10;
        int hundreds = num / 100;

        tensDigit.gameObject.SetActive(num >= 10);
        hundredsDigit.gameObject.SetActive(num >= 100);

        onesDigit.sprite = numberSprites[ones];
        tensDigit.sprite = numberSprites[tens];
        hundredsDigit.sprite = numberSprites[hundreds];
    }

    private void Awake()
    {
        SetNumber(0);
    }
    void Update()
    {

    }
}
