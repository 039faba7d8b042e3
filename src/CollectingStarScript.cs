/*
 * Implements a reusable collecting star. CollectFrom marks it busy, shows it at the given point
 * and restarts its "scaleyoyo" tween. OnScaleYoyoComplete then moves it to endPoint with an InBack
 * ease; on arrival it frees itself, notifies TrainCountManager and hides.
 */
using DG.Tweening;
using UnityEngine;

public class CollectingStarScript : MonoBehaviour
{
    public bool isCollecting;

    [SerializeField]
    private Transform endPoint;

    [SerializeField]
    private float moveTweenTime = 0.5f;

    [SerializeField]
    private TrainCountManager manager;

    public void CollectFrom(Vector3 pos)
    {
        isCollecting = true;
        gameObject.SetActive(true);
        DOTween.Restart(gameObject, "scaleyoyo");
        transform.position = pos;
    }

    /// <summary>
    /// Until this runs, the star stays busy, because isCollecting is cleared only when the move
    /// completes.
    /// </summary>
    public void OnScaleYoyoComplete()
    {
        transform.DOMove(endPoint.position, moveTweenTime).SetEase(Ease.InBack).OnComplete(OnMoveToEndComplete).Play();

    }

    private void OnMoveToEndComplete()
    {
        isCollecting = false;
        manager.OnStarGetsCollected();
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
