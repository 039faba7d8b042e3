/*
 * Zooms the main camera onto a point for the food scene and tells the FoodGameManager when it is
 * done. ZoomInOnVan arms the zoom, then Update advances a timer that drives both orthographic size
 * and position. Once the timer reaches 1, about one second later, it calls
 * manager.OnCameraZoomedIn.
 */
using UnityEngine;

public class FoodCameraManager : MonoBehaviour
{
    public bool isZooming = false;
    private float zoomTimer = 0;
    private float startOrthoSize = 5f;
    private float endOrthoSize = 5f;
    [SerializeField]
    private float defaultOrthoSize;
    [SerializeField]
    private float zoomOrthoSize;
    [SerializeField]
    private float zoomChefOrthoSize;
    private Vector3 initPos;
    private Vector3 zoomPos;
    [SerializeField]
    private Transform zoomPosRef;
    [SerializeField]
    private Transform zoomChefPosRef;
    private Camera cam;
    private bool isZoomingToChef = false;
    /// <summary>
    /// Assigned by FoodGameManager in its Start; it must be set before a zoom finishes.
    /// </summary>
    public FoodGameManager manager;
    // Start is called before the first frame update
    void Start()
    {
        initPos = transform.position;
        zoomPos = zoomPosRef.position;
        cam = Camera.main;
    }
    public void ZoomInOnVan(){
        zoomTimer = 0;
        isZooming = true;
        startOrthoSize = defaultOrthoSize;
        endOrthoSize = zoomOrthoSize;
    }

    // Update is called once per frame
    void Update()
    {
        // The position lerp starts from the camera's current position each frame, so it closes in
        // faster than the size, which changes linearly with zoomTimer. Both land on their targets
        // when zoomTimer reaches 1, since Lerp clamps t.
        if(isZooming){
            zoomTimer += Time.deltaTime;
            //Lerp Orthographic Size From default to ZoomValue
            cam.orthographicSize = Mathf.Lerp(startOrthoSize, endOrthoSize, zoomTimer);
            //Lerp camera Position from InitPos to foodTruckPos
            cam.transform.position = Vector3.Lerp(cam.transform.position, zoomPos, zoomTimer);

            if(zoomTimer >= 1){
                zoomTimer = 0;
                isZooming = false;
                manager.OnCameraZoomedIn();
            }
        }
    }
}
