/*
 * One carousel panel that moves between three anchor positions taken from scene RectTransforms and
 * shows or hides a lock overlay. A move either snaps anchoredPosition or tweens it over one second
 * with DOTween. The activity screen reads isLocked to block launching, and ShakeLock replays a
 * DOTween animation on the lock icon.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MenuSectionPanelScript : MonoBehaviour
{
    
    [SerializeField]
    private RectTransform leftPanelScreenPos;
    [SerializeField]
    private RectTransform centerPanelScreenPos;
    [SerializeField]
    private RectTransform rightPanelScreenPos;
    RectTransform panelRectTransform;
    [SerializeField]
    private GameObject lockedPanel;
    [SerializeField]
    private GameObject lockIcon;

    [SerializeField]
    private Text unlockStarText;
    public bool isLocked = false;
    private void Awake()
    {
        // Cached in Awake so the move methods already have it when the activity screen's Start
        // calls them; the overlay starts hidden until LockTheIcon runs.
        panelRectTransform = gameObject.GetComponent<RectTransform>();

        lockedPanel.SetActive(false);
    }

    public void LockTheIcon( int numStarToUnlock)
    {
        lockedPanel.SetActive(true);
        isLocked = true;
        unlockStarText.text = "Purchase full version";
    }

    public void UnLockTheIcon()
    {

        // Unlocking waits 0.2 s before it hides the overlay and clears isLocked, so StartGame
        // still treats the panel as locked during that delay.
        StartCoroutine("DisableLocks");
    }

    IEnumerator DisableLocks()
    {
        yield return new WaitForSeconds(0.2f);
        lockedPanel.SetActive(false);
        isLocked = false;
    }

    public void ShakeLock()
    {
        // Needs a DOTweenAnimation on lockIcon; restarting replays the shake from the beginning
        // even if it is mid-play.
        lockIcon.GetComponent<DOTweenAnimation>().DORestart();
    }
    void Update()
    {

    }

    public void SetEnable(bool b)
    {
        gameObject.SetActive(b);
    }

    /// <summary>
    /// instantMove snaps without animation and is used when the carousel is restored on scene
    /// start; otherwise a 1 s tween runs.
    /// </summary>
    public void MoveToCenter(bool instantMove = false)
    {
        if (instantMove)
        {
            panelRectTransform.anchoredPosition = centerPanelScreenPos.anchoredPosition;
        }
        else
        {
            panelRectTransform.DOAnchorPos(centerPanelScreenPos.anchoredPosition, 1f).Play();
        }
    }

    public void MoveToLeft(bool instantMove = false)
    {
        Debug.Log("Move To Left");
        if (instantMove)
        {
            panelRectTransform.anchoredPosition = leftPanelScreenPos.anchoredPosition;
        }
        else
        {
            panelRectTransform.DOAnchorPos(leftPanelScreenPos.anchoredPosition, 1f).Play();
        }
    }

    public void MoveToRight(bool instantMove = false)
    {
        if (instantMove)
        {
            panelRectTransform.anchoredPosition = rightPanelScreenPos.anchoredPosition;
        }
        else
        {
            panelRectTransform.DOAnchorPos(rightPanelScreenPos.anchoredPosition, 1f).Play();
        }
    }
}
