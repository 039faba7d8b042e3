/*
 * Moves its object to the mouse cursor in world space while the left button is held, optionally
 * easing toward the cursor and locking one axis, and carries follower objects along at fixed
 * offsets. Drag state lives in isMouseDown. Update sets it on button press and clears it on
 * release, and StartAutoDragging forces it on for drags that begin from code.
 */
using UnityEngine;

public class DragWithMouse : MonoBehaviour {
  [SerializeField]
  private bool isDragEnabled = true;
  public bool IsDragEnabled {
    get { return isDragEnabled; }
    set { isDragEnabled = value; }
  }
  [SerializeField]
  private bool isSmoothDrag;
  [SerializeField]
  private float dragSpeed = 1.0f;
  [SerializeField]
  private Direction dragConstraint;
  private enum Direction {
    Both,
    Horizontal,
    Vertical,
  }

  private bool isMouseDown;
  public bool IsMouseDown {
    get { return isMouseDown; }
  }

  [SerializeField]
  private GameObject[] followObjects;
  [SerializeField]
  private Vector2[] followObjectOffsets;

  // Start is called before the first frame update
  void Start() {

  }

  /// <summary>
  /// Sets the drag flag and runs Update at once, so the object jumps to the cursor in the same
  /// frame without waiting for a fresh button press; the next button release still ends the drag.
  /// </summary>
  public void StartAutoDragging() {
    isMouseDown = true;
    Update();
  }

  // Update is called once per frame
  void Update() {
    if(isDragEnabled) {
      Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

      if(Input.GetMouseButtonDown(0)) {
        isMouseDown = true;
      } else if(Input.GetMouseButtonUp(0)) {
        isMouseDown = false;
      }

      if(isMouseDown) {
        if(isSmoothDrag) {
          if(dragConstraint == Direction.Both) {
            // Smooth mode covers only a fraction of the gap each frame: with dragSpeed 5 and
            // deltaTime 0.02 the object moves 0.1 of the distance, so it trails the cursor instead
            // of snapping to it.
            mousePos = gameObject.transform.position + (mousePos - gameObject.transform.position) * dragSpeed * Time.deltaTime;
          }
          if(dragConstraint == Direction.Horizontal) {
            mousePos.y = gameObject.transform.position.y;
            mousePos.x = gameObject.transform.position.x + (mousePos.x - gameObject.transform.position.x) * dragSpeed * Time.deltaTime;
          }
          if(dragConstraint == Direction.Vertical) {
            mousePos.x = gameObject.transform.position.x;
            mousePos.y = gameObject.transform.position.y + (mousePos.y - gameObject.transform.position.y) * dragSpeed * Time.deltaTime;
          }
        } else {
          if(dragConstraint == Direction.Horizontal) {
            mousePos.y = gameObject.transform.position.y;  
          }
          if(dragConstraint == Direction.Vertical) {
            mousePos.x = gameObject.transform.position.x;
          }
        }

        // Keeps the object's own depth instead of the z that ScreenToWorldPoint produced from the
        // cursor position.
        mousePos.z = gameObject.transform.position.z;
       
        gameObject.transform.position = mousePos;

        int length = followObjects.Length;
        for(int t = 0; t < length; t++) {
          Vector3 newPos = mousePos;
          // followObjectOffsets is indexed in step with followObjects, so it needs at least as
          // many entries.
          newPos.x += followObjectOffsets[t].x;
          newPos.y += followObjectOffsets[t].y;
          newPos.z = followObjects[t].transform.position.z;
          followObjects[t].transform.position = newPos;
        }

      }
    }


  }
}
