/*
 * Keeps one hidden clone of copyObject as a snapshot. Pressing Space destroys the live object,
 * activates the snapshot in its place and clones it again, so each undo reverts to the state at
 * Start or at the previous undo.
 */
using UnityEngine;

public class UndoManager : MonoBehaviour
{
    public GameObject copyObject;
    public GameObject prevObject;
    void Start()
    {

        prevObject = Instantiate(copyObject);

        prevObject.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            UndoObject();
        }
    }

    void UndoObject()
    {
        Destroy(copyObject);
        prevObject.SetActive(true);
        copyObject = prevObject;
        prevObject = Instantiate(copyObject);
        prevObject.SetActive(false);
    }
}
