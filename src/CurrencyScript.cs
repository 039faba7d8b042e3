/*
 * A clickable currency piece with a face value. On each mouse press it checks whether the press
 * landed on its own collider within the drag layers. If so, it reports its value, position and
 * in-hand flag to the wallet manager when one is assigned, otherwise to the ice-cream manager.
 * ReturnAndDestroy sends it back to its starting point and removes it.
 */
using UnityEngine;
using DG.Tweening;
public class CurrencyScript : MonoBehaviour
{
    [SerializeField]
    private int value;
    public int Value{
        get{return value;}
        set{
            this.value = value;
        }
    }
    [SerializeField]
    private LayerMask m_DragLayers;

    [SerializeField]
    private WalletManager manager;
    [SerializeField]
    private IcecreamBuyManager icecreamManager;
    private Collider2D selfCollider;
    private SpriteRenderer sprite;
    /// <summary>
    /// Captured in Awake, so this is where the piece stood when created, and it is the target of
    /// ReturnAndDestroy.
    /// </summary>
    private Vector3 initPos;
    private bool isPlacedInHand = false;
    public bool IsPlacedInHand{
        get{return isPlacedInHand;}
        set{isPlacedInHand = value;}
    }
    private void Awake() {
        selfCollider = GetComponent<Collider2D>();
        sprite = GetComponent<SpriteRenderer>();
        initPos = transform.position;
    }
    /// <summary>
    /// A disabled collider is not found by OverlapPoint in Update, so the piece stops reporting
    /// clicks.
    /// </summary>
    public void SetClickable(bool enable){
        selfCollider.enabled = enable;
    }
    public void ReturnAndDestroy(){
        gameObject.transform.DOMove(initPos, 0.5f).OnComplete(onReturnComplete);
    }
    private void onReturnComplete(){
        Debug.Log("Currency On Return complete");
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown (0)){
            Vector2 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            
            // Every piece runs the same query for the same point, so the one collider returned
            // decides which single piece, if any, reports the click.
            var collider = Physics2D.OverlapPoint (point, m_DragLayers);
            if (!collider){
                return;
            }
            if (collider == selfCollider){
                Debug.Log("Currency Click");
                if (manager)
                    manager.OnCurrencyClicked(value, transform.position, isPlacedInHand);
                else
                    icecreamManager.OnCurrencyClicked(value, transform.position, isPlacedInHand);
            }
        }        
    }
}
