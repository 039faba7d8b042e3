/*
 * Shows the target count enlarged near the centre, shrinks it back after a delay, and then
 * notifies the ArrowGameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TargetCountBoardScript : MonoBehaviour
{
    [SerializeField]
    private Text targetText;
    private RectTransform rectTransform;
    private Vector3 initPos;
    [SerializeField]
    private Vector3 centerPos;
    public ArrowGameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();    
        // World position taken at Start; the zoom-out returns here with DOMove, while the zoom-in
        // moves to the local centerPos.
        initPos = rectTransform.position;
    }

    public void ShowTargetZoomed(int count){
        targetText.text = count + "";
        rectTransform.DOSizeDelta(new Vector2(190f, 190f), 1).SetEase(Ease.OutBack).Play();
        rectTransform.DOLocalMove(centerPos, 1).SetEase(Ease.OutBack).Play();
        // The 3-second wait runs alongside the 1-second zoom-in, so the board stays enlarged for
        // about 2 seconds. The manager hears back roughly 4 seconds after the call.
        StartCoroutine(ZoomOutAfterDelay(3f));
    }

    private IEnumerator ZoomOutAfterDelay(float delay){
        yield return new WaitForSeconds(delay);
        ZoomOutTargetCount();
    }

    public void ZoomOutTargetCount(){
        rectTransform.DOSizeDelta(new Vector2(105f, 105f), 1).SetEase(Ease.OutBack).Play();
        rectTransform.DOMove(initPos, 1).SetEase(Ease.OutBack).Play().OnComplete(OnTargetZoomedOut);
    }

    private void OnTargetZoomedOut(){
        gameManager.OnTargetCountZoomedOut();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
