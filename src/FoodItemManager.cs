/*
 * Manages the food items on offer and the hand-off to payment. Start links each item back to this
 * manager and hides it, and ShowFoodItems pops the items in. OnItemClicked records the choice,
 * ConfirmItemSelect moves the chosen item to MoveToPos and opens the wallet, and ResetAndShowItems
 * undoes this for the next round. selectItemID is the shared state that the price lookup and these
 * steps rely on.
 */
using UnityEngine;
using DG.Tweening;

public class FoodItemManager : MonoBehaviour
{
    [SerializeField]
    private FoodItemScript[] foodItems;
    /// <summary>
    /// Index into foodItems; it stays 0 until an item is clicked, so the first item counts as
    /// selected by default.
    /// </summary>
    private int selectItemID = 0;
    [SerializeField]
    private Transform MoveToPos;
    [SerializeField]
    private GameObject wallet;
    [SerializeField]
    private GameObject cookHandStraight;
    [SerializeField]
    private GameObject cookHandDown;
    [SerializeField]
    private GameObject currencyPriceDisplay;
    [SerializeField]
    private GameObject leftDialog;
    [SerializeField]
    private GameObject rightDialog;
    [SerializeField]
    private BoyScript boy;
    [SerializeField]
    private AudioClip ClickSFX;
    // Start is called before the first frame update
    void Start()
    {
        rightDialog.SetActive(false);
        currencyPriceDisplay.SetActive(false);
        cookHandDown.SetActive(false);
        wallet.SetActive(false);
        for(int i = 0; i < foodItems.Length; i++){
            foodItems[i].manager = this;
            foodItems[i].gameObject.SetActive(false);
        }
    }

    public void SetFoodItemPrices(int[] itemPrices){
        for(int i = 0; i < foodItems.Length; i++){
            foodItems[i].SetPrice(itemPrices[i]);
        }
    }

    public void ShowFoodItems(){
        for(int i = 0; i < foodItems.Length; i++){
            // Staggered by 0.45 seconds per index: item 0 starts at once and item 3 after 1.35
            // seconds.
            foodItems[i].ScaleUp(i * 0.45f);
            foodItems[i].gameObject.SetActive(true);
        }
    }

    public int GetSelectedFoodPrice(){
        return foodItems[selectItemID].GetPrice();
    }

    public void OnItemClicked(int itemID){
        SoundManager.PlaySFX(ClickSFX);
        selectItemID = itemID;
        for(int i = 0; i < foodItems.Length; i++){
            // Only the other items are deselected; the clicked one is left as it is.
            if(i != itemID){
                foodItems[i].DeselectItem();
            }
        }
    }

    public void ConfirmItemSelect(){
        SoundManager.PlaySFX(ClickSFX);
        foodItems[selectItemID].HideIndicators();
        foodItems[selectItemID].TweenMoveTo(MoveToPos.position, 1.25f);
        cookHandStraight.SetActive(false);
        cookHandDown.SetActive(true);
        for(int i = 0; i < foodItems.Length; i++){
            if(i != selectItemID){
                foodItems[i].gameObject.SetActive(false);
            }
        }
        leftDialog.SetActive(false);
        rightDialog.SetActive(true);
        currencyPriceDisplay.SetActive(true);
        boy.TweenToZoomPos2();
        boy.SetEmotion("confused");
        wallet.SetActive(true);
        // DORestart replays the wallet's tween from the start each round; HideWallet plays the
        // same tween backwards.
        wallet.GetComponent<DOTweenAnimation>().DORestart();
    }

    public void HideWallet(){
        currencyPriceDisplay.SetActive(false);
        wallet.GetComponent<DOTweenAnimation>().DOPlayBackwards();
    }

    public void ResetAndShowItems(){
        // This must run before selectItemID is reset to 0, or the wrong item would be moved back.
        foodItems[selectItemID].ResetPosition();
        ShowFoodItems();
        rightDialog.SetActive(false);

        selectItemID = 0;
        for(int i = 0; i < foodItems.Length; i++){
            foodItems[i].DeselectItem();
        }
        boy.TweenToZoomPos1();
        boy.SetEmotion("smile");
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
