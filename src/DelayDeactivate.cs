using UnityEngine;

public class DelayDeactivate : MonoBehaviour
{
    [SerializeField]
    private float timeToDeactivate = 1.0f;
    private float timer = 1.0f;
    // Start is called before the first frame update
    void Start()
    {
        timer = timeToDeactivate;
    }

    // Update is called once per frame
    void Update()
    {
        if(gameObject.activeSelf){
            timer -= Time.deltaTime;
            if(timer <= 0){
                gameObject.SetActive(false);
                timer = timeToDeactivate;
            }
        }
    }
}
