/*
 * Runs an ice cream purchase over two screens. On the first, IcecreamScript reports a tapped ice
 * cream, whose price is remembered. The buy button then starts the camera, hand and ice cream
 * tweens, and OnCameraMovingCompleted switches to the payment screen. There, tapped currencies are
 * copied into a stack in the hand, their wallet counts go down, and the running total is shown;
 * the buy button compares that total with the price. After a correct payment the same button calls
 * ReturnToPreviousScreen, which clears the stack, advances the round, rolls new prices and plays
 * the tweens back.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class IcecreamBuyManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] icecreams;
    private Vector3[] icecreamsInitPos;
    [SerializeField]
    private Vector3 icecreamTargetPos;

    [SerializeField]
    private TwoDigitNumber[] icecreamPriceTags;
    [SerializeField]
    private GameObject[] currencyPrefabs;

    /// <summary>
    /// Parallel to currencyPrefabs and availableCurrencies: index i holds the value of currency i,
    /// and lookups by value take the first match.
    /// </summary>
    [SerializeField]
    private int[] currencyValues;

    [SerializeField]
    private GameObject correctAnim;
    [SerializeField]
    private GameObject wrongAnim;
    [SerializeField]
    private GameObject hand;

    [SerializeField]
    private GameObject buyButton;

    [SerializeField]
    private Text dialogText;

    [SerializeField]
    private GameObject addedCurrencies;


    [SerializeField]
    private int[] icecreamPrices;

    [SerializeField]
    private int[] availableCurrencies;

    [SerializeField]
    private int addedCurrencyValue;

    /// <summary>
    /// Copied from the tapped ice cream's price tag rather than from icecreamPrices, so it matches
    /// the number the player sees.
    /// </summary>
    private int currentIcecreamPrice;

    private int numOfCurrenciesAdded = 0;

    [SerializeField]
    private int currentRound = 0;
    public int NumOfCurrenciesAdded { get { return numOfCurrenciesAdded; } }

    [SerializeField]
    private int maxNumOfrounds = 4;

    /// <summary>
    /// Stays -1 until an ice cream is tapped; the buy button only appears after that tap or after a
    /// currency pick.
    /// </summary>
    private int selectedIcecreamId = -1;

    /// <summary>
    /// Screen ids compared with currentScreen; OnCameraMovingCompleted is the only place that
    /// switches between them.
    /// </summary>
    private static int ICECREAM_SELECT_SCREEN = 0;
    private static int CURRENCY_SELECT_SCREEN = 1;

    private int currentScreen = ICECREAM_SELECT_SCREEN;

    private bool isCameraAnimating = false;

    private bool isIcecreamBought = false;
    public bool IsIcecreamBought { get { return isIcecreamBought; } }

    [SerializeField]
    private Vector3 moneyInHandPos;
    // Use this for initialization
    void Start()
    {
        dialogText.gameObject.SetActive(false);

        correctAnim.SetActive(false);
        wrongAnim.SetActive(false);

        buyButton.SetActive(false);
        hand.SetActive(false);
        SetRandomIcecreamPrices();
        
    }

    public void GotoPreviousMenu() {
        GameManager.Instance.GotoPreviousScene();
    }

    private void SetRandomIcecreamPrices()
    {
        // Prices are rolled first and then shuffled, so the shuffle only changes which ice cream
        // gets which price. The loop expects icecreamPriceTags and icecreamPrices to be at least
        // as long as icecreams.
        GenerateRandomPrices();
        ShuffleArray(icecreamPrices);
        for (int i = 0; i < icecreams.Length; i++)
        {
            icecreamPriceTags[i].SetNumber(icecreamPrices[i]);
        }
    }

    private void GenerateRandomPrices()
    {
        int startingNum = 10;
        int endingNum = 80;

        // All counts start at zero, so a slot a round leaves unset, such as slot 3 in round 0,
        // ends up hidden below.
        availableCurrencies[0] = 0;
        availableCurrencies[1] = 0;
        availableCurrencies[2] = 0;
        availableCurrencies[3] = 0;


        // Each round raises the price range and sets how many of each of the four currencies the
        // player holds; a round outside 0 to 4 keeps the 10 to 80 range and no currency at all.
        if (currentRound == 0)
        {
            startingNum = 12;
            endingNum = 20;

            availableCurrencies[0] = 4;
            availableCurrencies[1] = 2;
            availableCurrencies[2] = 3;

        }
        else if (currentRound == 1)
        {
            startingNum = 18;
            endingNum = 34;

            availableCurrencies[0] = 5;
            availableCurrencies[1] = 4;
            availableCurrencies[2] = 4;
            availableCurrencies[3] = 1;
        }
        else if (currentRound == 2)
        {
            startingNum = 35;
            endingNum = 48;

            availableCurrencies[0] = 4;
            availableCurrencies[1] = 2;
            availableCurrencies[2] = 4;
            availableCurrencies[3] = 3;
        }
        else if (currentRound == 3)
        {
            startingNum = 45;
            endingNum = 64;

            availableCurrencies[0] = 4;
            availableCurrencies[1] = 2;
            availableCurrencies[2] = 3;
            availableCurrencies[3] = 5;
        }
        else if (currentRound == 4)
        {
            startingNum = 60;
            endingNum = 90;

            availableCurrencies[0] = 6;
            availableCurrencies[1] = 3;
            availableCurrencies[2] = 6;
            availableCurrencies[3] = 7;
        }

        for (int i = 0; i < 4; i++)
        {         
            // Random.Range with ints excludes the upper bound, hence the +1: in round 0 each price
            // is one of 12 to 20 inclusive.
            icecreamPrices[i] = Random.Range(startingNum, endingNum+1);
            if (availableCurrencies[i] == 0)
            {
                currencyPrefabs[i].SetActive(false);
            }
            else {
                currencyPrefabs[i].SetActive(true);
            }
        }
    }

    private void ShuffleArray(int[] array)
    {
        // Fisher-Yates shuffle: each slot swaps with a random slot at or after it, so every
        // ordering is equally likely. With four entries, i = 0 picks from indexes 0 to 3, while i
        // = 3 can only swap with itself.
        for (int i = 0; i < array.Length; i++)
        {
            int temp = array[i];
            int randomIndex = Random.Range(i, array.Length);
            array[i] = array[randomIndex];
            array[randomIndex] = temp;
        }

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnIcecreamButtonClicked(int icecreamId)
    {
        selectedIcecreamId = icecreamId;
        buyButton.SetActive(true);
        currentIcecreamPrice = icecreamPriceTags[icecreamId].Value;
    }

    public void OnCurrencyClicked(int currencyValue, Vector3 coinPos, bool isPlacedInHand)
    {
        // Only currencies still in the wallet are taken; a copy already in the hand is ignored.
        if (!isPlacedInHand)
        {
            buyButton.SetActive(true);
            // A new copy of the matching template is spawned at the tap and made unclickable, so
            // the wallet template stays in place for further picks.
            GameObject addedCurren = GameObject.Instantiate(getPrefabBasedOnValue(currencyValue), coinPos, new Quaternion());
            addedCurren.GetComponent<CurrencyScript>().IsPlacedInHand = true;
            addedCurren.GetComponent<CurrencyScript>().SetClickable(false);

            addedCurren.transform.DOMove(moneyInHandPos, 0.5f);
            addedCurren.transform.SetParent(addedCurrencies.transform);
            // Each later copy draws above the earlier ones, and numOfCurrenciesAdded also equals
            // the child index the copy gets under addedCurrencies.
            addedCurren.GetComponent<SpriteRenderer>().sortingOrder = numOfCurrenciesAdded;
            addedCurrencyValue += currencyValue;
            numOfCurrenciesAdded++;
            UpdateCurrencyCount(currencyValue);
            updateAddedValue();
        }
    }

    public void RemoveLastAddedCurrency() {
        if (numOfCurrenciesAdded > 0)
        {
            numOfCurrenciesAdded--;

            // Relies on copies being appended as last child in the order they were added, so the
            // child at the decremented count is the newest; its own Value is subtracted and given
            // back to the wallet count.
            GameObject addedCurren = addedCurrencies.transform.GetChild(numOfCurrenciesAdded).gameObject;
            addedCurrencyValue -= addedCurren.GetComponent<CurrencyScript>().Value;
            RestoreCurrencyCount(addedCurren.GetComponent<CurrencyScript>().Value);
            addedCurren.GetComponent<CurrencyScript>().ReturnAndDestroy();
            updateAddedValue();
        }
    }

    private void UpdateCurrencyCount(int currencyValue)
    {
        for (int i = 0; i < currencyPrefabs.Length; i++)
        {
            if (currencyValues[i] == currencyValue)
            {
                availableCurrencies[i]--;
                // A template is hidden once its count reaches zero so no more of it can be picked;
                // RestoreCurrencyCount shows it again.
                if (availableCurrencies[i] <= 0)
                {
                    currencyPrefabs[i].SetActive(false);
                }
                break;
            }
        }        
    }

    private void RestoreCurrencyCount(int currencyValue)
    {
        for (int i = 0; i < currencyPrefabs.Length; i++)
        {
            if (currencyValues[i] == currencyValue)
            {
                availableCurrencies[i]++;
                currencyPrefabs[i].SetActive(true);            
                break;
            }
        }
    }

    private void updateAddedValue()
    {
        dialogText.text = addedCurrencyValue + "$";
    }

    private GameObject getPrefabBasedOnValue(int currencyValue)
    {
        for (int i = 0; i < currencyPrefabs.Length; i++)
        {
            if (currencyValues[i] == currencyValue)
            {
                return currencyPrefabs[i];
            }
        }
        // Returns null when no currency has that value.
        return null;
    }

    public void OnBuyButtonClicked()
    {
        // The first press sends the selected ice cream to icecreamTargetPos and asks for its
        // price. currentScreen only changes in OnCameraMovingCompleted, so until that runs this
        // method keeps treating presses as first-screen presses.
        if (currentScreen == ICECREAM_SELECT_SCREEN)
        {
            buyButton.SetActive(false);
            hand.SetActive(true);
            hand.GetComponent<DOTweenAnimation>().DORestart(false);
            isCameraAnimating = true;
            Camera.main.GetComponent<DOTweenAnimation>().DORestartAllById("movetonext");
            dialogText.text = "Just "+currentIcecreamPrice +"$ \nPlease";
            icecreams[selectedIcecreamId].transform.DOMove(icecreamTargetPos, 2f);
                        
        }
        else {
            // After a correct payment the button reads Buy Again and starts the next round;
            // otherwise it checks the money in the hand.
            if (isIcecreamBought)
            {
                ReturnToPreviousScreen();
            }
            else
            {
                CheckForAddedCurrencyValue();
            }
        }
    }

    private void CheckForAddedCurrencyValue()
    {
        buyButton.SetActive(true);
        // Only an exact match counts. With price 27, a hand of 20 gives diff 7 and asks for 7$
        // more, while 30 gives diff -3 and the over-amount message. The button stays visible so
        // the player can adjust and check again.
        if (addedCurrencyValue == currentIcecreamPrice)
        {
            //right
            correctAnim.SetActive(true);
            dialogText.text = "Enjoy the \nIcecream";
            isIcecreamBought = true;
            buyButton.GetComponentInChildren<Text>().text = "Buy Again";
        }
        else
        {
            //wrong
            int diff = currentIcecreamPrice - addedCurrencyValue;
            if (diff > 0)
            {
                dialogText.text = "Need " +diff+"$ \nmore Please";
            }
            else {
                dialogText.text = "Its more than\nthe right amount";
            }
            wrongAnim.SetActive(true);
        }
    }

    public void ReturnToPreviousScreen()
    {
        // The hand copies are destroyed without restoring wallet counts, because
        // SetRandomIcecreamPrices below resets availableCurrencies for the new round.
        ClearAddedCurrencies();
        numOfCurrenciesAdded = 0;
        addedCurrencyValue = 0;
        isIcecreamBought = false;

        currentRound++;
        // With maxNumOfrounds at its default of 4, rounds run 0 to 4 and then wrap back to 0.
        if (currentRound > maxNumOfrounds)
        {
            currentRound = 0;
        }
        SetRandomIcecreamPrices();       
        
        correctAnim.SetActive(false);
        dialogText.gameObject.SetActive(false);
        buyButton.GetComponentInChildren<Text>().text = "Buy";
        buyButton.SetActive(false);

        hand.GetComponent<DOTweenAnimation>().DOPlayBackwards();
        isCameraAnimating = true;
        Camera.main.GetComponent<DOTweenAnimation>().DORestartAllById("movetoprevious");
        icecreams[selectedIcecreamId].GetComponent<IcecreamScript>().ResetPosition();
    }

    private void ClearAddedCurrencies()
    {
        ClearChildren(addedCurrencies);
    }

    public void ClearChildren(GameObject parent)
    {
        // Destroy takes effect at the end of the frame, so the children stay in place during the
        // loop and index i still reaches each one.
        for (int numChild = parent.transform.childCount, i = 0; i < numChild; i++)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }
    }

    public void OnCameraMovingCompleted() {
        Debug.Log("OnCameraMovingCompleted");
        isCameraAnimating = false;
        // Each call flips to the other screen; the dialog is shown only on arriving at the payment
        // screen.
        if (currentScreen == ICECREAM_SELECT_SCREEN)
        {
            currentScreen = CURRENCY_SELECT_SCREEN;
            dialogText.gameObject.SetActive(true);
        }
        else {
            currentScreen = ICECREAM_SELECT_SCREEN;
        }
    }
}
