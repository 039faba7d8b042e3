/*
 * A tappable ice cream. A click on its own collider restarts its bounce tween and reports its id
 * to IcecreamBuyManager. ResetPosition stops the bounce and puts it back where Start found it.
 */
using UnityEngine;
using DG.Tweening;

public class IcecreamScript : MonoBehaviour {

    [SerializeField]
    LayerMask m_DragLayers;
    [SerializeField]
    IcecreamBuyManager manager;

    BoxCollider2D selfCollider;

    [SerializeField]
    int icecreamID;

    Vector3 initPos;
    // Use this for initialization
    void Start () {
        selfCollider = GetComponent<BoxCollider2D>();
        initPos = gameObject.transform.position;
    }

    public void ResetPosition()
    {
        DOTween.Rewind("yoyo", true);
        gameObject.transform.position = initPos;
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0)) {
            // Every ice cream runs this same check, so only the one whose collider lies under the
            // pointer, within m_DragLayers, reacts.
            Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition), m_DragLayers);

            if (!hit)
                return;

            if (hit == selfCollider) {
                Debug.Log("Icecream Click");
                // Rewinding every tween with this id first stops any other ice cream still
                // bouncing before this one restarts.
                DOTween.Rewind("yoyo",true);
                DOTween.Restart(gameObject, "yoyo",true,-1);
                manager.OnIcecreamButtonClicked(icecreamID);
                
            }
        }
        
    }

    
}
