/*
 * Supplies arrows. ReloadArrow spends one from the manager's count and updates the icons. It then
 * tweens a new prefab instance from the start marker to the end marker and hands it to
 * ArrowGameManager.OnArrowReloadComplete when the move ends. EnableInput restarts the "YOYO" tween
 * and reload rewinds it.
 */
using DG.Tweening;
using UnityEngine;

public class ArrowHolderScript : MonoBehaviour
{
    [SerializeField]
    private bool isWaitingForInput;

    [SerializeField]
    private SpriteRenderer BowHolderClickArea;

    [SerializeField]
    GameObject ArrowPrefab;

    [SerializeField]
    GameObject ArrowStartPosReference;

    [SerializeField]
    GameObject ArrowEndPosReference;

    [SerializeField]
    GameObject ReloadText;

    [SerializeField]
    GameObject ReloadButton;

    [SerializeField]
    GameObject[] ReloadArrows;

    [SerializeField]
    private ArrowGameManager manager;

    /// <summary>
    /// The most recent arrow, held until its move tween completes and it is passed to the manager.
    /// </summary>
    GameObject newArrow;

    // Start is called before the first frame update
    void Start()
    {
        ReloadText.SetActive(false);
        ReloadButton.SetActive(false);
        SetNumArrowsLeft();
    }

    void SetNumArrowsLeft()
    {
        // Shows the first numArrowsRemaining icons. For example, 4 icons with 2 remaining leaves
        // icons 0 and 1 visible.
        for(int i=0;i< ReloadArrows.Length;i++)
        {
            if (i < manager.numArrowsRemaining)
            {
                ReloadArrows[i].SetActive( true);
            }
            else
            {
                ReloadArrows[i].SetActive( false);
            }
        }
      
       
    }

    public void EnableInput()
    {
        DOTween.Restart("YOYO");
        isWaitingForInput = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ReloadArrow()
    {
        // Decremented before the icons are refreshed, so the display already excludes the arrow
        // being created.
        manager.numArrowsRemaining--;
        SetNumArrowsLeft();
        CreateAndTweenArrow();
        isWaitingForInput = false;
        
        DOTween.Rewind("YOYO");
    }

   
    void CreateAndTweenArrow()
    {
        newArrow = Instantiate(ArrowPrefab, ArrowStartPosReference.transform.position, ArrowStartPosReference.transform.rotation);
        // Only the move tween reports completion. The 0.75 s rotation has ended by then, and the
        // 0.70 s scale ended earlier.
        newArrow.transform.DOMove(ArrowEndPosReference.transform.position, 0.75f).OnComplete(OnArrowTweenCompleted);
        newArrow.transform.DORotate(Vector3.zero, 0.75f);
        newArrow.transform.DOScale(new Vector3(1.31f, 1.31f, 1.31f), 0.70f);
    }

    void OnArrowTweenCompleted()
    {
        Debug.Log("Arrow Tween Completed");
        manager.OnArrowReloadComplete(newArrow);
    }
   
}
