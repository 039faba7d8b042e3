/*
 * Runs a round-based counting game. Trains arrive with wagons, and the player moves wagons between
 * trains until each matches its traffic post's number, then presses that train's go button to
 * check it. Each round's counts come from paired Vector3 entries that are shuffled once at start.
 * Arrival and departure callbacks from the trains decide when dragging and the go buttons are
 * enabled and when the next round starts. Update watches the shared drag wagon for its release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TrainCountManager : MonoBehaviour {
  [SerializeField]
  private Vector3[] wagonCountData;
  [SerializeField]
  private Vector3[] targetCountData;
  private int currentRound = 0;
  private int maxNumOfRounds = 3;
  /// <summary>
  /// -1 means the dragged wagon is over no train; otherwise this is the id of the train it
  /// overlaps.
  /// </summary>
  private int collidedTrainId = -1;

  [SerializeField]
  private int numTrains = 3;
  [SerializeField]
  private TrafficPost[] trafficPosts;
  [SerializeField]
  private GameObject dragWagon;
  [SerializeField]
  private GameObject[] goButtons;
  private DragWithMouse dragWagonDragComp;

  [SerializeField]
  public int dragTrainID;
  private int numTrainsArrived = 0;
  private int numTrainsLeft = 0;
  [SerializeField]
  private int dragWagonID;
  private bool isWagonDragging = false;
  [SerializeField]
  private TrainScript[] trainArray;
  [SerializeField]
  private Text scoreText;
  [SerializeField]
  private int numStarCollected;
  [SerializeField]
  private CollectStarManagerScript collectStarsManager;

  [SerializeField]
  private GameObject gameoverPanel;
  [SerializeField]
  private Text gameoverText;

  [SerializeField]
  private AudioClip GameMusic;
  [SerializeField]
  private AudioClip TrainWhistleSFX;
  [SerializeField]
  private AudioClip TrainEngineSFX;
  [SerializeField]
  private AudioClip WrongSFX;
  [SerializeField]
  private AudioClip CollectStarSFX;
  [SerializeField]
  private AudioClip GameCompleteSFX;
  private bool isGameOver;

  // Start is called before the first frame update
  void Start() {
    dragWagon.SetActive(false);
    SoundManager.StopBGM();
    SoundManager.SetBGMVolume(0.65f);
    SoundManager.PlayBGM(GameMusic);
    ShuffleCountData();
    scoreText.text = "0";
    SetNumberOfWagonsAndNumbers();
  }

  public void OnStarGetsCollected() {
    SoundManager.PlaySFXRandomized(CollectStarSFX);
    numStarCollected++;
    scoreText.text = numStarCollected + "";
  }

  void ShuffleCountData() {
    // Fisher–Yates shuffle that applies the same swap to both arrays, so each round's wagon counts
    // stay paired with their target counts. Random.Range with ints excludes the upper bound, so r
    // stays within t..length-1. targetCountData needs at least as many entries as wagonCountData.
    int length = wagonCountData.Length;
    for (int t = 0; t < length; t++) {
      Vector3 tmp = wagonCountData[t];
      Vector3 tmp2 = targetCountData[t];
      int r = Random.Range(t, length);
      wagonCountData[t] = wagonCountData[r];
      wagonCountData[r] = tmp;
      targetCountData[t] = targetCountData[r];
      targetCountData[r] = tmp2;
    }
  }

  public void GotoPreviousMenu() {
    GameManager.Instance.GotoPreviousScene();
  }

  public void RestartScene() {
    GameManager.Instance.ReloadCurrentScene();
  }

  void SetNumberOfWagonsAndNumbers() {
    // Each Vector3 holds one round's three per-train counts, truncated to int; e.g. (2,4,3) gives
    // train 0 two wagons, train 1 four and train 2 three. So numTrains can be at most 3.
    int[] wagonCountArr = { (int)wagonCountData[currentRound].x, (int)wagonCountData[currentRound].y, (int)wagonCountData[currentRound].z };

    int[] targetCountArr = { (int)targetCountData[currentRound].x, (int)targetCountData[currentRound].y, (int)targetCountData[currentRound].z };

    
    for(int t = 0; t < numTrains; t++) {
      trainArray[t].SetNumberOfWagons(wagonCountArr[t]);
      trafficPosts[t].SetNumber(targetCountArr[t]);
      trainArray[t].StartTheTrain();

      goButtons[t].SetActive(false);
    }

    SoundManager.PlaySFX(TrainWhistleSFX, false);
    SoundManager.PlaySFX(TrainEngineSFX, false);
  }

  public void StartDraggingWagon(int trainID, int wagonID, int wagonSpriteID) {
    dragWagon.SetActive(true);
    dragWagonDragComp = dragWagon.GetComponent<DragWithMouse>();
    dragWagonDragComp.StartAutoDragging();
    isWagonDragging = true;
    dragTrainID = trainID;
    dragWagonID = wagonID;

    dragWagon.GetComponent<WagonScript>().SetWagonSprite(wagonSpriteID);

    
    int length = trainArray.Length;
    // All wagon colliders are switched off for the drag so the wagon click test cannot pick
    // another wagon; Update switches them back on after the drop.
    for(int t = 0; t < length; t++) {
      trainArray[t].DisableBoxColliders();
    }
  }

  public void CollidingWithTrainID(int trainId) {
    collidedTrainId = trainId;
  }

  public void OnGoButtonPressed(int buttonPos) {
    Debug.Log("Train Wagon Count " + trainArray[buttonPos].GetNumberOfWagons());
    Debug.Log("Target Count " + trafficPosts[buttonPos].Value);
    if(trainArray[buttonPos].GetNumberOfWagons() == trafficPosts[buttonPos].Value) {
      trafficPosts[buttonPos].ShowCorrectAnim();
      trainArray[buttonPos].LeaveTheStation();
      goButtons[buttonPos].SetActive(false);
      collectStarsManager.CollectStarFromTrainID(buttonPos);
      SoundManager.PlaySFX(TrainWhistleSFX, false);
      
    } else {
      // A wrong answer costs one star, but the score never goes below zero.
      if(numStarCollected > 0) {
        numStarCollected--;
      }
      scoreText.text = numStarCollected + "";
      SoundManager.PlaySFX(WrongSFX, false);
      trafficPosts[buttonPos].ShowWrongAnim();
    }
  }


  public void TrainLeftCallback() {
    numTrainsLeft++;
    // The round advances only after every train has left; after maxNumOfRounds rounds (3) the end
    // dialog is shown instead of the next setup.
    if(numTrainsLeft >= numTrains) {
      numTrainsLeft = 0;
      currentRound++;
      if(currentRound >= maxNumOfRounds) {
        ShowEndDialog();
      } else {
        for(int t = 0; t < numTrains; t++) {
          trafficPosts[t].HideNumber();
          trafficPosts[t].HideCorrectAnim();
        }
        SetNumberOfWagonsAndNumbers();
      }
    }
  }

  void ShowEndDialog() {
    int numStars = 0;

    // Maps collected stars to a 0–5 rating: 8 or more give 5, 6–7 give 4, 4–5 give 3, 3 gives 2,
    // 1–2 give 1, and none gives 0.
    if(numStarCollected > 7) {
      numStars = 5;
    } else if(numStarCollected > 5) {
      numStars = 4;
    } else if(numStarCollected > 3) {
      numStars = 3;
    } else if(numStarCollected > 2) {
      numStars = 2;
    } else if(numStarCollected > 0) {
      numStars = 1;
    }
    SoundManager.PlaySFX(GameCompleteSFX, false);
    isGameOver = true;

    int oldStars = PlayerPrefs.GetInt("numstars1", 0);
    // Keeps the best rating: it is saved only when it equals or beats the stored one.
    if(numStars >= oldStars) {
      PlayerPrefs.SetInt("numstars1", numStars);
      PlayerPrefs.Save();
    }
    gameoverPanel.GetComponent<GameOverScreenScript>().ShowGameoverscreen(numStars, numStarCollected);
  }

  public void TrainArrivedCallback() {
    numTrainsArrived++;
    if(numTrainsArrived >= numTrains) {
      numTrainsArrived =0;

      int length = trainArray.Length;
      // Once all trains have arrived, wagons become clickable and the targets and go buttons
      // appear. trafficPosts and goButtons are indexed with trainArray's length, so all three
      // arrays must match.
      for(int i = 0; i < length; i++) {
        trainArray[i].EnableWagonDragging();
      }

      for(int t = 0; t < length; t++) {
        trafficPosts[t].ShowNumber();
        goButtons[t].SetActive(true);
      }
    }
  }


  void Update() {
    if(!isGameOver && Input.GetKeyDown(KeyCode.Escape)) {
      GotoPreviousMenu();
    }

    if(!dragWagon.activeSelf) {
      return;
    }

    // A released button ends the drag. If the wagon is dropped nowhere or back on its own train,
    // the taken wagon reappears on the source train. If it is dropped on another train, that train
    // gains a wagon with the same sprite while the source keeps its slot hidden, so one wagon
    // moves between trains.
    if(!dragWagonDragComp.IsMouseDown) {
      Debug.Log("Drop the Wagon - dragTrainID:" + dragTrainID);
      Debug.Log("Collided Train ID:" + collidedTrainId);
      dragWagon.SetActive(false);
      
      if(collidedTrainId == -1){
        trainArray[dragTrainID].RestoreWagon();
      } else {
       // if train id is the same
        if(dragTrainID == collidedTrainId) {
          trainArray[collidedTrainId].RestoreWagon();
        } else {
          int addWagonId = dragWagon.GetComponent<WagonScript>().wagonSpriteID;
          trainArray[collidedTrainId].AddNewWagon(addWagonId);
        }
      }
      collidedTrainId = -1;

      int length = trainArray.Length;
      for(int t = 0; t < length; t++) {
        trainArray[t].EnableBoxColliders();
      }
    }
  }
}
