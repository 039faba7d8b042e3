using UnityEngine;

public class ConfirmPriceBtnScript : MonoBehaviour
{
    private SpriteRenderer sprRdr;
    [SerializeField]
    private FoodGameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        sprRdr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0)){
            Vector3 worldMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            worldMousePos.z = transform.position.z;
            if(sprRdr.bounds.Contains(worldMousePos)){
                gameManager.OnConfirmPriceButtonClicked();
            }
        }
    }
}
