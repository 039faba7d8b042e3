using UnityEngine;

public class FollowScript : MonoBehaviour {
  [SerializeField]
  private bool xFollow;
  [SerializeField]
  private bool yFollow;
  [SerializeField]
  private Transform FollowTarget;
  [SerializeField]
  private bool keepOffset;
  private Vector3 offset;

  // Start is called before the first frame update
  void Start() {
    offset = FollowTarget.position - gameObject.transform.position;
  }

  // Update is called once per frame
  void Update() {
    Vector3 pos = gameObject.transform.position;
    if(xFollow) {
      pos.x = FollowTarget.position.x - (keepOffset ? offset.x : 0.0f);
    }
    if(yFollow) {
      pos.y = FollowTarget.position.y - (keepOffset ? offset.y : 0.0f);
    }
    gameObject.transform.position = pos;
  }
}
