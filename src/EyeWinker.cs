using UnityEngine;

public class EyeWinker : MonoBehaviour
{
    public bool isEyeOpen = true;
    public float winkTimer;
    public float eyeClosedTime;
    public float eyeOpenTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        winkTimer += Time.deltaTime;
        if(isEyeOpen && winkTimer > eyeOpenTime){
            transform.localScale = new Vector3(1f, 0.15f, 1f);
            isEyeOpen = false;
            winkTimer = 0;
        }else if(!isEyeOpen && winkTimer > eyeClosedTime){
            transform.localScale = new Vector3(1f, 1f, 1f);
            isEyeOpen = true;
            winkTimer = 0;
        }
    }
}
