/*
 * A sprite button that calls FoodItemManager.ConfirmItemSelect when a mouse press lands inside its
 * sprite bounds, after moving the click to the button's depth.
 */
using UnityEngine;

public class SelectItemBtnScript : MonoBehaviour
{


    private SpriteRenderer sprRdr;
    [SerializeField]
    private FoodItemManager foodItemManager;
    // Use this for initialization
    void Start()
    {
        sprRdr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            clickPos.z = transform.position.z;

            if (sprRdr.bounds.Contains(clickPos))
            {
                foodItemManager.ConfirmItemSelect();
            }
        }
    }
}
