/*
 * Game piece that wraps a NumberScript with glow and result-symbol objects. A red glow shows while
 * a number is displayed, a green glow with the correct symbol marks a right answer, a replayed
 * wrong symbol marks a wrong one, and a yellow glow marks the idle state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TrafficPost : MonoBehaviour
{
    [SerializeField]
    private NumberScript numberScript;

    [SerializeField]
    private GameObject correctSymbol;
    [SerializeField]
    private GameObject wrongSymbol;

    [SerializeField]
    private GameObject redGlow;
    [SerializeField]
    private GameObject yellowGlow;
    [SerializeField]
    private GameObject greenGlow;

    /// <summary>
    /// Reads the value from numberScript rather than keeping its own copy.
    /// </summary>
    public int Value { get { return numberScript.Value; } }
    void Start()
    {
        // The yellow glow keeps its scene state; only the red and green glows and both symbols are
        // cleared at start.
        redGlow.SetActive(false);
        greenGlow.SetActive(false);
        correctSymbol.SetActive(false);
        wrongSymbol.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetNumber(int num)
    {
        numberScript.SetNumber(num);
    }

    public void ShowNumber()
    {
        redGlow.SetActive(true);
        yellowGlow.SetActive(false);
        // Restarts the DOTween animation with id scalein on the number object, replaying it from
        // the beginning.
        DOTween.Restart(numberScript.gameObject, "scalein", true);
    }
    public void ShowCorrectAnim()
    {
        // Hides the number and swaps the red glow for green; HideCorrectAnim later returns the
        // piece to the yellow glow.
        HideNumber();
        redGlow.SetActive(false);
        greenGlow.SetActive(true);
        correctSymbol.SetActive(true);
    }

    public void HideCorrectAnim()
    {
        yellowGlow.SetActive(true);
        greenGlow.SetActive(false);
        correctSymbol.SetActive(false);
    }
    public void ShowWrongAnim()
    {
        wrongSymbol.SetActive(true);
        wrongSymbol.GetComponent<DOTweenAnimation>().DORestart();
    }
    public void HideWrongAnim()
    {
        wrongSymbol.SetActive(false);
    }
    public void HideNumber()
    {
        numberScript.HideNumber();
    }
}
