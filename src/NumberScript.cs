/*
 * A digit sprite that is hidden by zeroing its scale and shown by restarting its "scalein" tween.
 */
using UnityEngine;
using DG.Tweening;
public class NumberScript : MonoBehaviour
{
    public Sprite[] numberSprites;
    [SerializeField]
    private bool showOnStart = false;
    private int value = 0;
    public int Value{
        get{return value;}
    }
    // Start is called before the first frame update
    void Start()
    {
        if(showOnStart){
            ShowNumber();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void HideNumber(){
        gameObject.transform.localScale = new Vector3(0, 0, 0);
    }
    public void ShowNumber(){
        DOTween.Restart(gameObject, "scalein", true, -1);
    }
    public void SetNumber(int num){
        value = num;
        // Any value is stored, but the sprite changes only for values below 10, which index
        // numberSprites; a value of 12 keeps the old sprite.
        if(num < 10){
            GetComponent<SpriteRenderer>().sprite = numberSprites[num];
        }
    }
}
