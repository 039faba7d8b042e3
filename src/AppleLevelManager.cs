/*
 * Drives every apple under one container object. The child count is cached once at start; after
 * that the apples are either all reset, or the ones past a requested count are hidden.
 */
using UnityEngine;

public class AppleLevelManager : MonoBehaviour
{
    [SerializeField]
    private GameObject appleContainer;
    [SerializeField]
    private int numApples;

    // Start is called before the first frame update
    void Start()
    {
        // Counted only once, so apples added to the container after start are never reached by the
        // loops below.
        numApples = appleContainer.transform.childCount;
    }

    public void ResetApples()
    {
        for (int i = 0; i < numApples; i++)
        {
            appleContainer.transform.GetChild(i).gameObject.GetComponent<AppleScript>().Reset();
        }
    }

    public void SetActiveApples(int numApplesToCollect)
    {
        for (int i = 0; i < numApples; i++)
        {
            // Keeps the first numApplesToCollect children. For example, with 5 apples and 3 to
            // collect, children 3 and 4 are disabled.
            if (i > numApplesToCollect-1)
            {
                appleContainer.transform.GetChild(i).gameObject.GetComponent<AppleScript>().DisableApple();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
