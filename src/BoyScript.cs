/*
 * Drives the boy character's body placement and facial expression. Two tween methods move, rotate
 * and scale the body toward one of two reference transforms over 1.25 seconds. SetEmotion swaps
 * the head sprite and can start a coroutine that restores the last lasting emotion after three
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class BoyScript : MonoBehaviour
{
    /// <summary>
    /// Last emotion set without the revert flag; a temporary emotion falls back to this one.
    /// </summary>
    private string prevEmotion = "smile";
    [SerializeField]
    private Transform boyBody;
    [SerializeField]
    private Transform boyPos1Ref;
    [SerializeField]
    private Transform boyPos2Ref;
    public Sprite boyheadSmile;
    public Sprite boyheadOmg;
    public Sprite boyheadPling;
    public Sprite boyheadConfusion;
    [SerializeField]
    private SpriteRenderer boyHeadSpr;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void TweenToZoomPos1(){
        boyBody.DOMove(boyPos1Ref.position, 1.25f).SetEase(Ease.OutBack).Play();
        boyBody.DOLocalRotate(boyPos1Ref.rotation.eulerAngles, 1.25f, RotateMode.Fast).Play();
        // Only the reference's x scale is used, so the body is scaled uniformly.
        boyBody.DOScale(boyPos1Ref.localScale.x, 1.25f);
    }

    public void TweenToZoomPos2(){
        boyBody.DOMove(boyPos2Ref.position, 1.25f).SetEase(Ease.OutBack).Play();
        boyBody.DOLocalRotate(boyPos2Ref.rotation.eulerAngles, 1.25f, RotateMode.Fast).Play();
        boyBody.DOScale(boyPos2Ref.localScale.x, 1.25f);
    }

    /// <summary>
    /// An unrecognised emotion string leaves the sprite as it is, yet it is still stored as
    /// prevEmotion when not temporary. Example: SetEmotion("omg", true) shows the omg head and
    /// keeps prevEmotion unchanged, then after 3 seconds SetEmotion(prevEmotion) restores the
    /// earlier face.
    /// </summary>
    public void SetEmotion(string emotion, bool changeToDefaultAfterDelay = false){
        if(emotion == "confused"){
            boyHeadSpr.sprite = boyheadConfusion;
        }else if(emotion == "omg"){
            boyHeadSpr.sprite = boyheadOmg;
        }else if(emotion == "pling"){
            boyHeadSpr.sprite = boyheadPling;
        }else if(emotion == "smile"){
            boyHeadSpr.sprite = boyheadSmile;
        }
        if(!changeToDefaultAfterDelay){
            prevEmotion = emotion;
        }
        if(changeToDefaultAfterDelay){
            StartCoroutine(ChangeToDefault(3f));
        }
    }

    private IEnumerator ChangeToDefault(float delay){
        yield return new WaitForSeconds(delay);
        SetEmotion(prevEmotion);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
