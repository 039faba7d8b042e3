/*
 * Handles paying from a wallet of seven currency templates. SetCurrencyCount fills the counts and
 * shows only the templates the player holds. Each tapped template is copied into one of two
 * stacks, coins or notes, and the total is shown on priceDisplay. RemoveLastAddedCurrency takes
 * the last copy off a stack and gives it back to the wallet count. GetAddedCurrency exposes the
 * total, and ResetWallet empties both stacks.
 */
using UnityEngine;
using DG.Tweening;

public class WalletManager : MonoBehaviour
{

    [SerializeField]
    private GameObject[] walletCurrencies;


    [SerializeField]
    private Transform addedCoinsContainer;
    [SerializeField]
    private Transform addedCurrencyContainer;

    /// <summary>
    /// Parallel to walletCurrencies and availableCurrencies: index i is the value of template i,
    /// and lookups take the first match.
    /// </summary>
    [SerializeField]
    private int[] CurrencyValues;

    private int numCoinsAdded =0;
    private int numCurrenciesAdded = 0;
    private int addedCurrencyValue = 0; //added currency

    [SerializeField]
    string addedCurrencySortLayerName;

    [SerializeField]
    private ThreeDigitNumber priceDisplay;

    [SerializeField]
    private GameObject confirmButton;

    [SerializeField]
    private AudioClip currencyClickSFX;
    // Use this for initialization
    void Awake()
    {
        confirmButton.SetActive(false);
        // All templates start hidden until SetCurrencyCount says which ones the player holds.
        for (int i = 0; i < walletCurrencies.Length; i++)
        {
            walletCurrencies[i].SetActive(false);
        }
    }

    public void SetCurrencyCount(int[] currencyCount)
    {
        // Fixed at seven, matching availableCurrencies, so currencyCount and walletCurrencies need
        // at least seven entries.
        for (int i = 0; i < 7; i++)
        {
            availableCurrencies[i] = currencyCount[i];
            if (availableCurrencies[i] == 0)
            {
                walletCurrencies[i].SetActive(false);
            }
            else {
                walletCurrencies[i].SetActive(true);
            }
        }
    }


    public void OnCurrencyClicked(int value, Vector3 pos, bool isPlaced)
    {
        Debug.Log("Clicked Currency Value "+value);
        SoundManager.PlaySFX(currencyClickSFX, false);
        confirmButton.SetActive(true);
        GameObject addedCurren = GameObject.Instantiate(getPrefabBasedOnValue(value),pos, new Quaternion());
        addedCurren.GetComponent<CurrencyScript>().IsPlacedInHand = true;
        addedCurren.GetComponent<CurrencyScript>().SetClickable(false);
        
        addedCurren.GetComponent<SpriteRenderer>().sortingLayerName = addedCurrencySortLayerName;

        // Values 1, 2 and 5 are coins and go to the coin stack. Any other value is a note, turned
        // 99 to 109 degrees (the int Random.Range excludes 110) and shrunk to 0.58 as it lands.
        if (value == 1 || value == 2 || value == 5) //coin
        {
            addedCurren.transform.DOMove(addedCoinsContainer.position, 0.5f);
            addedCurren.transform.SetParent(addedCoinsContainer);
            // Each stack keeps its own counter, which sets the draw order and the child index
            // RemoveLastAddedCurrency later reads.
            addedCurren.GetComponent<SpriteRenderer>().sortingOrder = numCoinsAdded;
            numCoinsAdded++;
        }
        else {
            addedCurren.transform.DOMove(addedCurrencyContainer.position, 0.5f);
            addedCurren.transform.DOLocalRotate(new Vector3(0, 0, Random.Range(99,110)), 0.5f);
            addedCurren.transform.DOScale(0.58f, 0.5f);
            addedCurren.transform.SetParent(addedCurrencyContainer);
            addedCurren.GetComponent<SpriteRenderer>().sortingOrder = numCurrenciesAdded;
            numCurrenciesAdded++;
        }
        
        addedCurrencyValue += value;
        UpdateCurrencyCount(value);
        updateAddedValue();
    }

    public void RemoveLastAddedCurrency(bool isCoin)
    {
        if (isCoin)
        {
            if (numCoinsAdded > 0)
            {
                SoundManager.PlaySFX(currencyClickSFX, false);
                numCoinsAdded--;
                // The copy at the decremented count is the newest one in this stack; its own Value
                // is subtracted and given back to its template.
                GameObject addedCurren = addedCoinsContainer.transform.GetChild(numCoinsAdded).gameObject;
                addedCurrencyValue -= addedCurren.GetComponent<CurrencyScript>().Value;
                RestoreCurrencyCount(addedCurren.GetComponent<CurrencyScript>().Value);
                addedCurren.GetComponent<CurrencyScript>().ReturnAndDestroy();
                updateAddedValue();
            }
        }
        else {
            if (numCurrenciesAdded > 0)
            {
                SoundManager.PlaySFX(currencyClickSFX, false);
                numCurrenciesAdded--;
                GameObject addedCurren = addedCurrencyContainer.transform.GetChild(numCurrenciesAdded).gameObject;
                addedCurrencyValue -= addedCurren.GetComponent<CurrencyScript>().Value;
                RestoreCurrencyCount(addedCurren.GetComponent<CurrencyScript>().Value);
                addedCurren.GetComponent<CurrencyScript>().ReturnAndDestroy();
                updateAddedValue();
            }
        }
        // The confirm button hides only when both stacks are empty.
        if (numCoinsAdded == 0 && numCurrenciesAdded == 0) {
            confirmButton.SetActive(false);
        }
    }



    private void RestoreCurrencyCount(int value)
    {
        for (int i = 0; i < walletCurrencies.Length; i++)
        {
            if (CurrencyValues[i] == value)
            {
                availableCurrencies[i]++;
                walletCurrencies[i].SetActive(true);
                break;
            }
        }
    }

    private void ClearAddedCurrencies()
    {
        ClearChildren(addedCoinsContainer);
        ClearChildren(addedCurrencyContainer);
    }

    public void ResetWallet() {
        // Destroys the copies and zeroes the total and display, without touching
        // availableCurrencies or the confirm button.
        ClearAddedCurrencies();
        numCoinsAdded = 0;
        numCurrenciesAdded = 0;
        addedCurrencyValue = 0;
        updateAddedValue();
    }

    public void HideConfirmButton() {
        confirmButton.SetActive(false);
    }

    public void ClearChildren(Transform parent)
    {
        for (int numChild = parent.childCount, i = 0; i < numChild; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }

    private void updateAddedValue()
    {
        priceDisplay.SetNumber(addedCurrencyValue);
    }

    private void UpdateCurrencyCount(int currencyValue)
    {
        for (int i = 0; i < walletCurrencies.Length; i++)
        {
            if (CurrencyValues[i] == currencyValue)
            {
                availableCurrencies[i]--;
                if (availableCurrencies[i] <= 0)
                {
                    walletCurrencies[i].SetActive(false);
                }
                break;
            }
        }
    }

    private GameObject getPrefabBasedOnValue(int value)
    {
        for (int i = 0; i < walletCurrencies.Length; i++)
        {
            if (CurrencyValues[i] == value)
            {
                return walletCurrencies[i];
            }
        }
        // Falls back to the first template when no value matches, so an unknown value still spawns
        // a copy.
        return walletCurrencies[0];
    }
    
    /// <summary>
    /// Indexed alongside walletCurrencies by every count method; its seven slots are filled by
    /// SetCurrencyCount.
    /// </summary>
    private int[] availableCurrencies = new int[7];

    public int GetAddedCurrency()
    {
        return addedCurrencyValue;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
