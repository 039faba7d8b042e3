/*
 * A click area over the coin or note stack in the hand. While isEnabled is set, a press on its own
 * collider asks WalletManager to remove the last item of the stack chosen by isCoin.
 */
using UnityEngine;

public class RemoveCurrencyClickArea : MonoBehaviour {

    BoxCollider2D selfCollider;

    [SerializeField]
    LayerMask m_DragLayers;

    /// <summary>
    /// Public so it can be switched from outside; clicks are ignored while it is false.
    /// </summary>
    public bool isEnabled = false;

    [SerializeField]
    WalletManager manager;

    [SerializeField]
    bool isCoin;
    void Start () {
        selfCollider = GetComponent<BoxCollider2D>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (isEnabled)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition), m_DragLayers);

                if (!hit)
                    return;

                if (hit == selfCollider)
                {
                    if (isCoin)
                    {
                        Debug.Log("Coin Return Click");
                    }
                    else
                    {
                        Debug.Log("Currency Return Click");
                    }

                    manager.RemoveLastAddedCurrency(isCoin);

                }
            }
        }
    }
}
