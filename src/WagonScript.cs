/*
 * Represents one wagon slot of a train. It holds a sprite chosen by index, and while the train
 * stands still it turns a left click on its own collider into a request to its attached train to
 * take a wagon.
 */
using UnityEngine;

public class WagonScript : MonoBehaviour {
  public LayerMask m_DragLayers;
  private BoxCollider2D boxCollider;
  [SerializeField]
  private TrainCountManager manager;
  [SerializeField]
  private Sprite[] wagonSprites;

  public int wagonID;
  public int trainID;
  public bool isMoving;
  private TrainScript attachedTrain;

  public int wagonSpriteID;


  // Awake is called when the wagon is first active, before a sprite can be set on it
  void Awake() {
    boxCollider = GetComponent<BoxCollider2D>();

    // Random.Range with ints excludes the upper bound, so the starting sprite is always a valid
    // index into a non-empty wagonSprites.
    wagonSpriteID = Random.Range(0, wagonSprites.Length);
    SetWagonSprite(wagonSpriteID);
  }

  public void SetWagonSprite(int id) {
    wagonSpriteID = id;
    GetComponent<SpriteRenderer>().sprite = wagonSprites[id];
  }

  public void AttachTrain(TrainScript trainScript) {
    attachedTrain = trainScript;
  }

  public void SetEnableCollider(bool enable) {
    // boxCollider stays null until Awake has run, so calls on a wagon that has never been active
    // do nothing.
    if(boxCollider != null) {
      boxCollider.enabled = enable;
    }
  }

  // Update is called once per frame
  void Update() {
    if(!isMoving) {
      Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
      if(Input.GetMouseButtonDown(0)) {
        Collider2D targetObject = Physics2D.OverlapPoint(mousePos, m_DragLayers);

        if(!targetObject) {
          return;
        }

        // Only the wagon whose own collider lies under the cursor reacts, even though every
        // standing wagon runs this test.
        if(targetObject == boxCollider) {
          attachedTrain.TakeWagonFromThisTrain();
          Debug.Log("Wagon Object Clicked");
        }
      }
    }
  }
}
