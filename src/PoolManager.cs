/*
 * Builds a column of 100 random disk prefabs under this object, stacked downward, and switches
 * them on ten at a time as the ball falls past 20-unit marks. Start builds the column before
 * enabling, because enabling reads the list's first ten entries. When the state turns to
 * ready-to-play, the column is destroyed, rebuilt from the top, and the state moves to play.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
    public float startingPoint;
    public float diffBwHollow;
    public List<GameObject> diskTypesList = new List<GameObject>();
    List<GameObject> diskList = new List<GameObject>();

    //colors--manipulate
    public Material ballMaterial;
    public Material disk;
    public Material killer;
    public List<Color> ballColorList = new List<Color>();
    public List<Color> DiskColorList = new List<Color>();
    public List<Color> killerColorList = new List<Color>();

    //others manipulate

    public Transform ball;
    /// <summary>
    /// Fall depth that triggers the next batch; starting negative makes the first frame always
    /// trigger.
    /// </summary>
    public float distanceBall=-100;

  
    // Start is called before the first frame update
    void Start()
    {
        createHollowCircle();
        GameManager.Gm.OnStateChangeHandler += OnstateChangeHanlder;
        colorSchema();
        diskEnableManager();
    }
    void OnstateChangeHanlder(GameManager gm)
    {
        if(GameManager.Gm.currGameState == GameManager.GameStates.gameOver)
        {
            
        }
        
        if(GameManager.Gm.currGameState == GameManager.GameStates.readytoplay)
        {

            detoryChilds();
        }
    }
    void Update()
    {
        // The threshold grows only 20 per frame, so a ball at y = -50 triggers on eight frames in
        // a row (-100 up to 60).
        if (Mathf.Abs(ball.position.y)>distanceBall)
        {
            distanceBall += 20f;
            diskEnableManager();
            print("created");
        }
       
    }
    void colorSchema()
    {
        // Range excludes its upper bound, so r runs 0..Count and the decrement folds it to
        // 0..Count-1, making index 0 twice as likely.
        int r = UnityEngine.Random.Range(0, ballColorList.Count + 1);
        if (r != 0)
        {
            r--;
        }
        disk.color = DiskColorList[r];
        ballMaterial.color = ballColorList[r];
        killer.color = killerColorList[r];
    }
    void createHollowCircle()
    {
        for (int i = 0; i < 100; i++)
        {
            int random = UnityEngine.Random.Range(0, diskTypesList.Count + 1);
            if (random != 0)
            {
                random--;
            }

            GameObject g = Instantiate(diskTypesList[random], new Vector3(0, startingPoint, 0), Quaternion.identity);
            g.transform.SetParent(transform);
            g.transform.eulerAngles = new Vector3(-90, 0, 0);
            g.transform.localPosition = new Vector3(0, startingPoint, 0);
            // Each disk sits gap lower than the last; the name holds the already lowered height,
            // the next disk's position.
            startingPoint -= diffBwHollow;
            g.name = startingPoint.ToString();
            diskList.Insert(i, g);
        }
       

        
    }

    void diskEnableManager()
    {
        for (int i=0;i<10;i++)
        {
            // Needs at least ten entries; afterwards every active disk leaves the list so the next
            // call reaches fresh ones.
            diskList[i].SetActive(true);
        }
        List<GameObject> activeDisks = new List<GameObject>();
        foreach (GameObject g in diskList)
        {
            if (g.activeInHierarchy)
            {
                activeDisks.Add(g);

            }
            
        }
        foreach (GameObject activeDisk in activeDisks)
        {
            diskList.Remove(activeDisk);
        }
        if (diskList.Count <= 0)
        {
            createHollowCircle();
        }
     
    }

    void detoryChilds()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.tag=="disk")
            {
                Destroy(child.gameObject);
            }
           
        }

        diskList.Clear();
        startingPoint = 4595f;
        distanceBall = -100f;
        createHollowCircle();
        GameManager.Gm.setGameState(GameManager.GameStates.play);
       
    }
    void OnDestroy()
    {
        GameManager.Gm.OnStateChangeHandler -= OnstateChangeHanlder;
    }
}
