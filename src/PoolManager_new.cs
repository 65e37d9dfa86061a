/*
 * Spawns one level's tower under this rotating object, turns it from touch drags or the horizontal
 * axis, and rebuilds it on level events. A level is diskLevel plain disks stacked downward plus a
 * completion disk at the bottom, with random segments painted grey-blue and flagged on their
 * DiskPart. Game over clears the tower and resets spawn values without respawning; respawning
 * waits for the restart event.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager_new : MonoBehaviour
{
    public GameObject disk;
    public GameObject levelCompletionDisk;
    public int startPointSpwan = 200;
    public int difference = 4;
    public int ballJumps;
    /// <summary>
    /// Static, so the flag is shared by every instance and outlives scene loads.
    /// </summary>
    public static bool gameEnd = false;
    void Start()
    {
        ballJumps = 2;
        GameManager.Gm.OnStateChangeHandler += Gm_OnStateChangeHandler;
        BallController_new.onLevelComplete += BallController_New_OnLevelComplete;
        UIManager_new.OnrestartLevel += UIManager_New_OnrestartLevel;
        spwanDisk();
    }
 
    float Xinput ;
    public float speed;
    float angle;
    void Update()
    {
        if (Input.touchCount > 0)
        {
           if(Input.GetTouch(0).phase==TouchPhase.Moved)
            {
                Vector3 moved = Input.GetTouch(0).deltaPosition;
                // A 50-pixel drag with speed 10 at 0.02 s per frame adds 50/5 × 0.02 × 10 = 2
                // degrees; Xinput accumulates, so it holds the total angle.
                Xinput += (moved.x / 5)* Time.deltaTime*speed;
            }
        }
        Xinput += Input.GetAxis("Horizontal") * speed * Time.deltaTime;
        if (Xinput!=0)
        {
            // angle keeps the last non-zero total, so the tower holds its angle when input stops.
            angle = Xinput;
        }
        transform.eulerAngles = new Vector3(0, -angle, 0);
    }

    void Gm_OnStateChangeHandler(GameManager gm)
    {
        if(GameManager.Gm.currGameState==GameManager.GameStates.gameOver)
        {
            removeChildren();
            resetOnLevelFail();
        }
      
    }
    void removeChildren()
    {
        foreach (Transform child in transform)
        {
            // Children tagged piller are kept; every disk, including the completion disk, is
            // destroyed.
            if (child.gameObject.tag != "piller")
            {
                Destroy(child.gameObject);
            }

        }

    }
    void BallController_New_OnLevelComplete(BallController_new bc)
    {
        removeChildren();
        // Spawn values are reset before spawning so the new tower starts again at 200.
        resetOnlevelComplete();
        UIManager_new.diskLevel += 1;
        spwanDisk();
    }
    void spwanDisk()
    {
       
        // Runs diskLevel + 1 times, and only the last pass places the completion disk. With
        // diskLevel 3, start 200 and spacing 4: disks at 200, 196, 192, completion disk at 188 − 2
        // = 186.
        for (int i=0;i<=UIManager_new.diskLevel; i++)
        {
            if(i==UIManager_new.diskLevel)
            {
                GameObject g = Instantiate(levelCompletionDisk, new Vector3(0f,startPointSpwan-2f, 0), Quaternion.identity);
                g.transform.SetParent(transform);
                startPointSpwan -= difference;
            }
            else
            {
                GameObject g = Instantiate(disk, new Vector3(0f, startPointSpwan, 0), Quaternion.identity);
                g.transform.SetParent(transform);
                startPointSpwan -= difference;

                if (UIManager_new.level <= 3)
                {
                    paintDisk(g);
                }
                else
                {
                    paintDisk_higherLevel(g);
                }
            }


       
        }


    }

    void paintDisk(GameObject disk)
    {
        // blue 82 90 92

        List<int> randomNumberListBlue = new List<int>();
        
        



        for (int i = 0; i <(ballJumps + 3); i++)
        {
            // Range(1, 18) yields 1 to 17, so child 0 is never painted; ballJumps + 3 must stay at
            // or below 17 or the loop can't find an unused index.
            int partIndex = UnityEngine.Random.Range(1, 18);
            while (randomNumberListBlue.Contains(partIndex))
            {
                partIndex = UnityEngine.Random.Range(1, 18);
            }
            randomNumberListBlue.Add(partIndex);

            //blue color
            foreach (Transform child in disk.transform)
            {


                // Every child whose name matches that of child partIndex is flagged and coloured, not
                // only that child.
                if (child.gameObject.name == disk.transform.GetChild(partIndex).name)
                {
                    child.GetComponent<DiskPart>().isTouched = true;
                    child.GetComponent<MeshRenderer>().material.color = new Color(coloNumberConversion(82), coloNumberConversion(90),coloNumberConversion(92),1);
                }

            }
        }

        // Each disk painted gets one more segment than the last: five, six, seven from ballJumps
        // 2.
        ballJumps++;
        randomNumberListBlue.Clear();
    }

    void paintDisk_higherLevel(GameObject disk)
    {
        List<int> randomNumberListBlue = new List<int>();
        // hurddleLevel segments per disk, held at seven or fewer by resetOnlevelComplete.
        for (int i = 0; i < UIManager_new.hurddleLevel; i++)
        {
            int partIndex = UnityEngine.Random.Range(1, 18);
            while (randomNumberListBlue.Contains(partIndex))
            {
                partIndex = UnityEngine.Random.Range(1, 18);
            }
            randomNumberListBlue.Add(partIndex);

            //blue color
            foreach (Transform child in disk.transform)
            {


                if (child.gameObject.name == disk.transform.GetChild(partIndex).name)
                {
                    child.GetComponent<DiskPart>().isTouched = true;
                    child.GetComponent<MeshRenderer>().material.color = new Color(coloNumberConversion(82), coloNumberConversion(90), coloNumberConversion(92), 1);
                }

            }
        }
        randomNumberListBlue.Clear();
    }
  float coloNumberConversion(float num)
    {
        // Maps a 0–255 channel to Unity's 0–1 Color range; 82 gives about 0.32.
        return num / 255f;

    }

    void resetOnlevelComplete()
    {
        startPointSpwan = 200;
        difference = 4;
        if (UIManager_new.hurddleLevel < 7)
        {
            UIManager_new.hurddleLevel += 1;
        }
        
    }
    void resetOnLevelFail()
    {
        startPointSpwan = 200;
        difference = 4;
        // The next tower's first disk paints level + 3 segments.
        ballJumps = UIManager_new.level;
    }
    private void OnDestroy()
    {
        BallController_new.onLevelComplete -= BallController_New_OnLevelComplete;
        UIManager_new.OnrestartLevel -= UIManager_New_OnrestartLevel;
        GameManager.Gm.OnStateChangeHandler -= Gm_OnStateChangeHandler;

    }

    private void UIManager_New_OnrestartLevel()
    {
        spwanDisk();
    }

    void greyNumberDiskSetting()
    {
        int a = UIManager_new.level + 2;
        int b = a + 1;
    }
}
