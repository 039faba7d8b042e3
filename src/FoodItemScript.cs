/*
 * A food item sprite that pops in, becomes clickable and can be selected. Start hides its price
 * and selection markers. Clicks only count once ScaleUp's tween has finished and shown the price.
 * A click inside the sprite tells the FoodItemManager and marks the item selected, which blocks
 * further clicks until DeselectItem.
 */
using UnityEngine;
using DG.Tweening;

public class FoodItemScript : MonoBehaviour {

    private SpriteRenderer sprRdr;

    [SerializeField]
    private GameObject priceObj;
    [SerializeField]
    private ThreeDigitNumber priceTag;

    /// <summary>
    /// Stays false until the scale-in tween completes, so Update ignores clicks before and during
    /// ScaleUp.
    /// </summary>
    private bool isActive=false;
    [SerializeField]
    private GameObject selectItemButton;

    [SerializeField]
    private GameObject itemSelectIndicator;

    [HideInInspector]
    public FoodItemManager manager;
    [SerializeField]
    private Sprite[] itemSprites;
    public int itemID;

    private bool isSelected = false;

    private Vector3 initPosition;

    public int GetPrice()
    {
        return priceTag.Value;
    }

    // Use this for initialization
    void Start ()
    {
        // Captured once here; ResetPosition returns the item to this point after TweenMoveTo.
        initPosition = transform.position;
        priceObj.SetActive(false);
        selectItemButton.SetActive(false);
        itemSelectIndicator.SetActive(false);

        sprRdr = GetComponent<SpriteRenderer>();
    }

    public void HideIndicators()
    {
        selectItemButton.SetActive(false);
        itemSelectIndicator.SetActive(false);
    }

    public void SetItem(int id)
    {
        itemID = id;
        // sprRdr is assigned in Start, so this needs Start to have run; id indexes itemSprites
        // directly.
        sprRdr.sprite = itemSprites[id];
    }

    public void ScaleUp(float delay)
    {
        // Starting from zero makes the tween grow the item from nothing to full size after the
        // given delay.
        transform.localScale = Vector3.zero;
        transform.DOScale(1, 1.25f).SetDelay(delay).SetEase(Ease.OutBack).OnComplete(OnScaleInComplete).Play();
    }

    private void OnScaleInComplete()
    {
        isActive = true;
        priceObj.SetActive(true);
    }

    public void TweenMoveTo(Vector3 toPos,float tweenTime) {

        transform.DOMove(toPos,tweenTime).SetEase(Ease.OutBack).OnComplete(OnMoveComplete).Play();

    }

    void OnMoveComplete()
    {
        Debug.Log("Moved to price");
    }

    public void ResetPosition() {
        transform.position = initPosition;
    }

    public void SetPrice(int price) {
        priceTag.SetNumber(price);
    }

    void Update ()
    {
        if (isActive && !isSelected)
        {
           
            if (Input.GetMouseButtonDown(0))
            {          
                Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // ScreenToWorldPoint gives the camera's depth; copying the item's z lets the 3D
                // bounds test compare only x and y.
                clickPos.z = transform.position.z;

                if (sprRdr.bounds.Contains(clickPos))
                {
                    Debug.Log("Food Item " + itemID + " clicked");
                    // The manager is told first, then this item shows its own indicators; a
                    // missing manager only skips the notification.
                    if (manager)
                    {
                        manager.OnItemClicked(itemID);
                    }
                    selectItem();
                }
                
                
            }
        }
    }

    private void selectItem() {
        isSelected = true;
        itemSelectIndicator.SetActive(true);
        selectItemButton.SetActive(true);
    }

    public void DeselectItem() {
        isSelected = false;
        itemSelectIndicator.SetActive(false);
        selectItemButton.SetActive(false);
    }
}
