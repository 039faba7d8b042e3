using UnityEngine;

public class ResetAnimator : MonoBehaviour
{
    private Animator anim;
    public Sprite FemaleSprite;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        if(Random.Range(0, 5) > 2){
            GetComponent<SpriteRenderer>().sprite = FemaleSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ResetAnim(){
        anim.Play("kidJump", -1, 0);
    }
}
