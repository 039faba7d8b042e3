/*
 * A clickable tree cluster that shows its apple count as two digits. When clicked, it shrinks away
 * while spawning one falling apple prefab every 0.15 seconds until the count is reached, then
 * tells its CollectAppleGameManager and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppleOnTreeScript : MonoBehaviour
{
    [SerializeField] private NumberScript leftDigit;
    [SerializeField] private NumberScript rightDigit;
    [SerializeField] private int numOfApples;

    [SerializeField] private GameObject FallApplePrefab;
    


    private SpriteRenderer sprRdr;
    private int numAppleCreated;
    private bool isGeneratingApples = false;
    
    
    public CollectAppleGameManager manager;

    [SerializeField]
    private AudioClip AppleClickSFX;
    // Start is called before the first frame update
    private void Start()
    {
        sprRdr = GetComponent<SpriteRenderer>();
        SetCount(numOfApples);
    }

    public void ScaleUp(float delay)
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(0.83f, 1.15f).SetDelay(delay).Play();
    }
    public void SetCount(int numApples)
    {
        numOfApples = numApples;

        // Splits the count into tens and units, so 13 shows 1 and 3; below 10 the tens digit is
        // hidden.
        int left = numApples / 10;
        int right = numApples % 10;
        
        leftDigit.gameObject.SetActive(numApples >= 10);
        leftDigit.SetNumber(left);
        rightDigit.SetNumber(right);
    }
    void Update()
    {
        

        if (!isGeneratingApples)
        {
            if (Input.GetMouseButtonDown(0))
            {
                
                Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Matching z to this object keeps the 3D Bounds.Contains test from failing on the
                // camera's depth.
                v.z = transform.position.z;

                if (sprRdr.bounds.Contains(v))
                {
                    // Set first so further clicks are ignored while the apples spawn.
                    isGeneratingApples = true;

                    // The shrink lasts as long as the spawning; for example, 7 apples take 1.05
                    // seconds.
                    transform.DOScale(0f, numOfApples*0.15f).SetEase(Ease.InOutSine).Play();
                    if (AppleClickSFX)
                        SoundManager.PlaySFX(AppleClickSFX);
                    
                    StartCoroutine(GenerateAppleDelay(0.15f));
                }

            }
        }
    }

    /// <summary>
    /// Restarts itself after each spawn, so with 3 apples it spawns at 0.15, 0.30 and 0.45 seconds
    /// and destroys the object at 0.60.
    /// </summary>
    IEnumerator GenerateAppleDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        if (numAppleCreated >= numOfApples)
        {
            if (manager)
            {
                manager.OnAppleOnTreeDestroyed();
            }
                
            Destroy(this.gameObject);
        }
            
        else
        {
            Instantiate(FallApplePrefab, transform.position, Quaternion.identity);
            numAppleCreated++;
            StartCoroutine(GenerateAppleDelay(delay));
        }
    }

    private void generateApplesAndDestroyThis()
    {
        for (int i = 0; i < numOfApples; ++i)
        {
            Instantiate(FallApplePrefab, transform.position, Quaternion.identity);
        }

        Destroy(this.gameObject);
    }
}
