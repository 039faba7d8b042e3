/*
 * Builds the balloon layout for a level. It picks four per-row counts by level band and shuffles
 * them. For each row it spawns that many random prefabs at shuffled anchor slots under
 * balloonParent, listing them so a reload or level change can destroy them. GetRandomCount returns
 * one row's count as the round target, and level persists across calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class BalloonGeneratorScript : MonoBehaviour
{
    public GameObject[] BalloonRows;

    public GameObject[] balloonPrefabs;

    public GameObject balloonParent;

    public ArrowGameManager arrowGameManager;

    public int level;

    public int maxLevel = 8;

    /// <summary>
    /// Four entries, indexed by row, so BalloonRows needs at most four rows.
    /// </summary>
    private int[] numBalloonsPerRow;

    List<GameObject> listOfBalloons = new List<GameObject>();


    void Awake()
    {
        GenerateBalloons(level);

    }

    public void ReloadLevel()
    {
        ClearAllBalloons();
        GenerateBalloons(level);
    }
    public bool LoadNextLevel()
    {
        level++;
        // Once level reaches maxLevel, it returns true without rebuilding. With maxLevel 8, the
        // step from 7 to 8 leaves the old balloons in place.
        if (level >= maxLevel)
        {
            return true;
        }
        
        ClearAllBalloons();
        GenerateBalloons(level);
        return false;
    }

    public int GetRandomCount()
    {
        // The integer Random.Range excludes its maximum, so the index is 0–3.
        int s = Random.Range(0, 4);
         
        return numBalloonsPerRow[s];
    }
    private void GenerateBalloons(int level  )
    {
        numBalloonsPerRow = null;

        // Levels fall into bands of two: 0–1, 2–3, 4–5 and 6–7, with any higher level using the
        // last set.
        if (level < 2)
        {

            numBalloonsPerRow = new int[] { 1, 3, 4, 5 };
        }
        else if(level <4)
        {
            numBalloonsPerRow = new int[] { 6, 5, 7, 4 };
        }
        else if(level <6)
        {
            numBalloonsPerRow = new int[] { 4, 9, 6, 8 };
        }
        else if(level <8)
        {
            numBalloonsPerRow = new int[] { 6, 9, 7, 8 };
        }
        else
        {
            numBalloonsPerRow = new int[] { 5, 9, 4, 7 };
        }

        ShuffleArray(numBalloonsPerRow);

        int nRows = BalloonRows.Length;

        // The same shuffled slot order serves every row. A count of 9 fills all nine slots.
        int[] posArray = new int[] {0,1,2,3,4,5,6,7,8};

        ShuffleArray(posArray);

        for (int i = 0; i < nRows; i++)
        {
            // The row's own transform comes first in this array, hence the +1 below. Each row
            // needs nine child anchors.
            Transform[] parentTransform = BalloonRows[i].GetComponentsInChildren<Transform>();

            int n = numBalloonsPerRow[i];
            for (int j = 0; j < n; j++)
            {

                // Picks among the first four prefabs only.
                int k = Random.Range(0, 4);
                GameObject go = Instantiate(balloonPrefabs[k], parentTransform[posArray[j] + 1].position, parentTransform[posArray[j] + 1].rotation, balloonParent.transform);
                go.GetComponent<BalloonScript>().SetGameManager(arrowGameManager);
                go.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
                listOfBalloons.Add(go);
            }

        }
       
        
    }

    /// <summary>
    /// Swaps each element with a random one at or after it (Fisher–Yates), so every ordering can
    /// occur.
    /// </summary>
    void ShuffleArray(int[] posArray)
    {
        int size = posArray.Length;

        for (int i = 0; i < size;i++)
        {
            int temp = posArray[i];

            int r = Random.Range(i, size);

            posArray[i] = posArray[r];
            posArray[r] = temp;
        }
    }
   

    void ClearAllBalloons()
    {
        int size = listOfBalloons.Count;
        
        for (int i=0;i<size;i++)
        {
            // Balloons already destroyed elsewhere compare equal to null and are skipped.
            if (listOfBalloons[i] != null)
            {
                Destroy(listOfBalloons[i]);
            }
        }

        listOfBalloons.RemoveRange(0, size);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
