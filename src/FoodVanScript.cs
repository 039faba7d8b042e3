/*
 * Once the van has finished entering, a left click inside its sprite bounds turns off both truck
 * lights and zooms the camera in, just once.
 */
using DG.Tweening;
using UnityEngine;

public class FoodVanScript : MonoBehaviour
{
    private SpriteRenderer sprRdr;
    private bool isMoving = true;

    [SerializeField]
    private FoodCameraManager camManager;

    private bool isZoomedIn = false;

    // Lights placed on the truck
    [SerializeField]
    private GameObject vanLight1;
    [SerializeField]
    private GameObject vanLight2;

    private void Start()
    {
        sprRdr = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// isMoving only turns false here, so clicks are ignored until this is called.
    /// </summary>
    public void OnVanEnterScreenComplete()
    {
        isMoving = false;
    }

    private void Update()
    {
        // Check if the food van is clicked on
        if (isMoving == false && isZoomedIn == false && Input.GetMouseButtonDown(0))
        {
            Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Puts the point at the van's depth; otherwise the camera's depth could fall outside
            // the flat sprite bounds.
            clickPos.z = this.transform.position.z;

            if (sprRdr.bounds.Contains(clickPos))
            {
                // Set first so later clicks skip this block; nothing resets it.
                isZoomedIn = true;
                vanLight1.SetActive(false);
                vanLight2.SetActive(false);
                camManager.ZoomInOnVan();
            }
        }
    }
}
