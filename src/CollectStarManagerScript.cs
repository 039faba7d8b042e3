using UnityEngine;

public class CollectStarManagerScript : MonoBehaviour
{
    [SerializeField]
    private CollectingStarScript[] collectingStars;

    [SerializeField]
    private Transform[] startPoints;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    

    public void CollectStarFromTrainID(int id)
    {
        for(int i=0;i<collectingStars.Length;i++)
        {
            if (!collectingStars[i].isCollecting)
            {
                collectingStars[i].CollectFrom(startPoints[id].position);
                return;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
