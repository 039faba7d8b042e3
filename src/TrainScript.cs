/*
 * Controls one train: which of its fixed wagon slots are shown, handing its last wagon over for a
 * drag, taking in dropped wagons, and playing its arrive and leave tweens. blankWagonId tracks the
 * slot where a dropped wagon would go and is reset to -1 when the train leaves. Arrival and
 * departure completions are reported to the manager, which drives the rounds.
 */
using UnityEngine;
using DG.Tweening;

public class TrainScript : MonoBehaviour {
  [SerializeField]
  private WagonScript[] wagons;
  [SerializeField]
  private TrainCountManager manager;
  [SerializeField]
  private GameObject arrowHighlight;
  [SerializeField]
  private Animator mecAnimSystem;
  
  [SerializeField]
  private int trainID;
  private int takenWagonID = -1;
  private int blankWagonId = -1;
  // Start is called before the first frame update
  void Start() {
    // Gives each wagon a reference back to this train, so a click on any wagon is routed to
    // TakeWagonFromThisTrain.
    int length = wagons.Length;
    for(int t = 0; t < length; t++) {
      wagons[t].AttachTrain(this);
    }
  }

  public void SetNumberOfWagons(int numWagons) {
    int length = wagons.Length;

    for(int t = 0; t < length; t++) {
      // Shows the first numWagons slots and hides the rest; e.g. 5 slots with numWagons 3 show
      // slots 0–2 and, if blankWagonId was -1, set it to 3.
      if(t > numWagons - 1) {
        if(blankWagonId == -1) {
          blankWagonId = t;
        }
        wagons[t].gameObject.SetActive(false);
      } else {
        wagons[t].gameObject.SetActive(true);
      }
    }
  }

  // Update is called once per frame
  void Update() {

  }


  public void RestoreWagon() {
    wagons[takenWagonID].gameObject.SetActive(true);
    blankWagonId++;
  }

  public void AddNewWagon(int spriteID) {
    Debug.Log("Add new Wagon on Train " + trainID);
    int length = wagons.Length;
    for(int t = 0; t < length; t++) {
      if(!wagons[t].gameObject.activeSelf) {
        Debug.Log("Wagon " + t + " Activated");
        wagons[t].gameObject.SetActive(true);
        wagons[t].SetWagonSprite(spriteID);
        blankWagonId++;
        break;
      }
    }
    
  }

  public int GetNumberOfWagons() {
    // Scans from the end for the last shown slot: with slots 0 and 1 shown it returns 2, and with
    // none shown it returns 0.
    for (int l = wagons.Length - 1; l >= 0; l--) {
      if (wagons[l].gameObject.activeSelf) {
        return l + 1;
      }
    }

    return 0;
  }

  public void DisableBoxColliders() {
    int length = wagons.Length;
    for(int t = 0; t < length; t++) {
      wagons[t].SetEnableCollider(false);
    }
  }

  public void EnableBoxColliders() {
    int length = wagons.Length;
    for(int t = 0; t < length; t++) {
      wagons[t].SetEnableCollider(true);
    }
  }

  public void TakeWagonFromThisTrain() {
    // Always takes the last shown wagon, whichever one was clicked, and only one per call; the
    // manager then shows its shared drag wagon with this wagon's sprite.
    for(int l = wagons.Length - 1; l >= 0; l--) {
      if(wagons[l].gameObject.activeSelf) {
        takenWagonID = l;
        wagons[l].gameObject.SetActive(false);
        blankWagonId = l;
        Debug.Log("blankWagonId On Taking:" + blankWagonId);
        arrowHighlight.transform.position = wagons[blankWagonId].gameObject.transform.position;
        arrowHighlight.SetActive(true);
        manager.StartDraggingWagon(wagons[l].trainID, wagons[l].wagonID, wagons[l].wagonSpriteID);
        break;
      }
    }
  }

  private void OnTriggerEnter2D(Collider2D other) {
    if(other.gameObject.CompareTag("dragobj")) {
      Debug.Log("Train Trigger Enter ID:" + trainID);
      int length = wagons.Length;
      for(int l = length - 1; l >= 0; l--) {
        // The loop body runs at most once. A train whose last slot is shown is full and ignores
        // the drag; otherwise the arrow marks blankWagonId and the manager is told this train is
        // the drop target.
        if(l == length - 1 && wagons[l].gameObject.activeSelf) {
          break;
        }
        Debug.Log("Blank Wagon ID = " + blankWagonId);
        arrowHighlight.transform.position = wagons[blankWagonId].gameObject.transform.position;
        arrowHighlight.SetActive(true);
        manager.CollidingWithTrainID(trainID);
        break;
      }
    }
  }

  private void OnTriggerExit2D(Collider2D other) {
    if(other.gameObject.CompareTag("dragobj")) {
      Debug.Log("Train Trigger Exit");
      arrowHighlight.SetActive(false);
      manager.CollidingWithTrainID(-1);
    }
  }

  public void OnTrainArriveCompleted() {
    mecAnimSystem.SetBool("IsTrainMoving", false);
    manager.TrainArrivedCallback();
  }

  public void StartTheTrain() {
    DOTween.Restart(this.gameObject, "movein");
  }

  public void LeaveTheStation() {
    mecAnimSystem.SetBool("IsTrainMoving", true);
    // Reset so the next SetNumberOfWagons records a fresh first empty slot.
    blankWagonId = -1;
    for(int t = 0; t < wagons.Length; t++) {
      // Moving wagons ignore clicks until EnableWagonDragging clears the flag after the next
      // arrival.
      wagons[t].isMoving = true;
    }
    DOTween.Restart(this.gameObject, "moveout");
  }

  public void OnTrainLeaveCompleted() {
    manager.TrainLeftCallback();
  }

  public void EnableWagonDragging() {
    int length = wagons.Length;
    for(int t = 0; t < length; t++) {
      wagons[t].isMoving = false;
    }
  }
}
