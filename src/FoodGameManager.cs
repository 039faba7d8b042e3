/*
 * Runs the food-truck payment game over several rounds. Start sets up music and hides the result
 * UI, then GenerateRandomPrices fills four item prices and the wallet's currency counts for the
 * current round. After the player picks an item and pays, OnConfirmPriceButtonClicked compares the
 * selected item's price with the wallet total. A correct answer reveals the next button, whose
 * handler starts the next round or, once currentRound reaches 4, turns the wrong tries into a star
 * rating.
 */
using UnityEngine;

public class FoodGameManager : MonoBehaviour
{
    [SerializeField]
    private FoodCameraManager camManager;
    [SerializeField]
    private FoodItemManager foodItemManager;
    [SerializeField]
    private WalletManager walletManager;
    [SerializeField]
    private BoyScript boy;
    [SerializeField]
    private GameObject dialogBoxLeft;
    [SerializeField]
    private SpriteRenderer dialogBoxTextRight;
    [SerializeField]
    private Sprite payMoneyText;
    [SerializeField]
    private Sprite thankYouText;
    [SerializeField]
    private GameObject wrongSymbol;
    [SerializeField]
    private GameObject correctSymbol;
    [SerializeField]
    private GameObject nextButton;
    [SerializeField]
    private GameOverScreenScript gameoverPanel;
    [SerializeField]
    private GameObject gameoverPanelObj;
    /// <summary>
    /// The round index, 0 to 3, picks the price range and currency counts; round 3 is the last,
    /// since the next-button handler ends the game when the index reaches 4.
    /// </summary>
    public int currentRound = 3;
    /// <summary>
    /// Counts every wrong confirm across all rounds; it is read only to rate the game.
    /// </summary>
    private int numWrongTries = 0;
    /// <summary>
    /// Per-denomination counts handed to the wallet, one slot for each of seven denominations.
    /// </summary>
    private int[] availableCurrencies = new int[7];
    
    [SerializeField]
    private AudioClip GameMusic;
    [SerializeField]
    private AudioClip CorrectSFX;
    [SerializeField]
    private AudioClip ErrorSFX;
    [SerializeField]
    private AudioClip ClickSFX;
    [SerializeField]
    private AudioClip GameCompleteSFX;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.StopBGM();
        SoundManager.SetBGMVolume(0.45f);
        SoundManager.PlayBGM(GameMusic);

        // Registers this manager so the camera can report its finished zoom.
        camManager.manager = this;
        correctSymbol.SetActive(false);
        wrongSymbol.SetActive(false);
        nextButton.SetActive(false);
        dialogBoxLeft.SetActive(false);

        GenerateRandomPrices();
    }

    public void GotoPreviousMenu(){
        GameManager.Instance.GotoPreviousScene();
    }
    public void RestartGame(){
        GameManager.Instance.ReloadCurrentScene();
    }

    private void GenerateRandomPrices(){
        int[] itemsPrices = new int[4];
        int minVal = 10;
        int maxVal = 80;

        // Cleared first so slots a round does not set stay zero; rounds outside 0 to 3 get an
        // empty wallet with prices from 10 to 80.
        availableCurrencies[0] = 0;
        availableCurrencies[1] = 0;
        availableCurrencies[2] = 0;
        availableCurrencies[3] = 0;
        availableCurrencies[4] = 0;
        availableCurrencies[5] = 0;
        availableCurrencies[6] = 0;

        if(currentRound == 0){
            minVal = 10;
            maxVal = 40;
            availableCurrencies[0] = 4;
            availableCurrencies[1] = 2;
            availableCurrencies[2] = 3;
            availableCurrencies[3] = 3;
            availableCurrencies[4] = 2;
        }else if(currentRound == 1){
            minVal = 25;
            maxVal = 85;
            availableCurrencies[0] = 3;
            availableCurrencies[1] = 2;
            availableCurrencies[2] = 2;
            availableCurrencies[3] = 2;
            availableCurrencies[4] = 1;
            availableCurrencies[5] = 1;
        }else if(currentRound == 2){
            minVal = 45;
            maxVal = 125;
            availableCurrencies[0] = 3;
            availableCurrencies[1] = 2;
            availableCurrencies[2] = 2;
            availableCurrencies[3] = 2;
            availableCurrencies[4] = 1;
            availableCurrencies[5] = 2;
        }else if(currentRound == 3){
            minVal = 95;
            maxVal = 375;
            availableCurrencies[0] = 3;
            availableCurrencies[1] = 2;
            availableCurrencies[2] = 2;
            availableCurrencies[3] = 2;
            availableCurrencies[4] = 3;
            availableCurrencies[5] = 2;
            availableCurrencies[6] = 2;
        }

        //Generate Random Prices
        for(int i = 0; i < 4; i++){
            // Random.Range with ints excludes the upper bound, hence the +1; in round 0 each price
            // is 10 to 40 inclusive.
            itemsPrices[i] = Random.Range(minVal, maxVal+1);
        }

        // Four prices are produced, so the item manager must hold no more than four items.
        foodItemManager.SetFoodItemPrices(itemsPrices);

        //Generate Currencies
        walletManager.SetCurrencyCount(availableCurrencies);
    }

    public void OnConfirmPriceButtonClicked(){
        // The match must be exact, so paying more than the price counts as wrong.
        if(foodItemManager.GetSelectedFoodPrice() == walletManager.GetAddedCurrency()){
            Debug.Log("Correct Price");
            SoundManager.PlaySFX(CorrectSFX);
            dialogBoxTextRight.sprite = thankYouText;
            nextButton.SetActive(true);
            correctSymbol.SetActive(true);
            wrongSymbol.SetActive(false);
            boy.SetEmotion("smile");
            walletManager.HideConfirmButton();
            foodItemManager.HideWallet();
        }else{
            Debug.Log("Wrong Price");
            SoundManager.PlaySFX(ErrorSFX);
            numWrongTries++;
            // The expression is temporary and reverts after three seconds.
            boy.SetEmotion("omg", true);
            wrongSymbol.SetActive(true);
        }
    }

    public void OnNextButtonClicked(){
        nextButton.SetActive(false);
        currentRound++;
        if(currentRound >= 4){
            Debug.Log("Show Game Over");
            int numstars = 5;
            // Stars by total wrong tries: 0 gives 5, 1 to 2 give 4, 3 to 5 give 3, 6 to 8 give 2,
            // and 9 or more give 1. For example, 4 wrong tries give 3 stars.
            if(numWrongTries > 8){
                numstars = 1;
            }else if(numWrongTries > 5){
                numstars = 2;
            }else if(numWrongTries > 2){
                numstars = 3;
            }else if(numWrongTries > 0){
                numstars = 4;
            }
            int oldBest = PlayerPrefs.GetInt("numstars3", 0);
            // Keeps the best rating under this key; an equal score is written again.
            if(numstars >= oldBest){
                PlayerPrefs.SetInt("numstars3", numstars);
                PlayerPrefs.Save();
            }
            SoundManager.PlaySFX(GameCompleteSFX);
            gameoverPanelObj.SetActive(true);
            gameoverPanel.ShowGameoverscreen(numstars, numstars);
        }else{
            SoundManager.PlaySFX(ClickSFX);
            correctSymbol.SetActive(false);
            dialogBoxLeft.SetActive(true);
            dialogBoxTextRight.sprite = payMoneyText;

            // New prices and currency counts are set before the wallet and items are reset for the
            // round.
            GenerateRandomPrices();
            walletManager.ResetWallet();
            foodItemManager.ResetAndShowItems();
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnCameraZoomedIn(){
        dialogBoxLeft.SetActive(true);
        foodItemManager.ShowFoodItems();
        boy.TweenToZoomPos1();
    }
}
