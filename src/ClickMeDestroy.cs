using UnityEngine;

public class ClickMeDestroy : MonoBehaviour
{
     SpriteRenderer sprRdr;

    // Start is called before the first frame update
    void Start()
    {
        sprRdr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            mousePos.z = transform.position.z;

            if(sprRdr.bounds.Contains(mousePos))
            {
                Destroy(gameObject);
            }
        }
    }
}
