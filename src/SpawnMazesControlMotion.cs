/*
 * Builds an endless track from the triggers this object enters. Two segments, indexed by
 * randomnumber and previous, leapfrog each other 311 units apart, and each spawn trigger fills the
 * new segment with obstacle blocks and coin rows chosen by the stage counter i. OnTriggerEnter is
 * the hub: danger hits end the game or spend an extra life, coin hits add gold, and other tags
 * clear old coins or the opening block set. FixedUpdate counts distance once DistanceCountPlus has
 * switched it on and, while magnetbool is set, pulls nearby coins toward Ball. Restart clears
 * spawned blocks, coins and roads under both segment indices and zeroes the counters, so
 * generation starts again from stage 0.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class SpawnMazesControlMotion : MonoBehaviour
{
    /// <summary>
    /// Stage counter, advanced once per spawn trigger. GenerateBlocks picks its layout from it and
    /// wraps 17 back to 3, so stages 3 to 16 repeat after the first pass.
    /// </summary>
    public int i;
    /// <summary>
    /// Segments that are moved forward in turn. Only indices 0 and 1 are reached, because
    /// SpawnMovePlatform flips randomnumber between them.
    /// </summary>
    public Transform[] Mazes;
    /// <summary>
    /// Index of the segment most recently moved forward and filled. Mazes, Blocks and coinsall are
    /// all indexed by it, so their entries must line up per segment.
    /// </summary>
    public int randomnumber;
    /// <summary>
    /// Index of the segment that was current before the latest spawn. GenerateMaze places the new
    /// segment relative to it, and destrcoins clears its coins.
    /// </summary>
    public int previous;

    public GameObject[] Blocks;
    public GameObject[] Roads;
    public GameObject[] BlocksObjects;
    /// <summary>
    /// Scratch fields reused by every spawn loop; they hold only the last object and position
    /// placed.
    /// </summary>
    private GameObject blockobj, coinobj;
    private Vector3 posblock, poscoins;
    public GameObject CoinPrefab;
    public GameObject[] LocationsObj;
    public GameObject[] builds;

    /// <summary>
    /// Per-segment parents for coins, emptied wholesale by destrcoins and Restart.
    /// </summary>
    public GameObject[] coinsall;
    public GameObject Ball;
    public bool magnetbool;

    public GameObject[] CurrentCoin;
    public MainScriptUpgradeChooseBall MainScript;
    public ControlBall Control;
    /// <summary>
    /// Counts FixedUpdate steps rather than distance travelled: with a 0.02 s fixed step it rises
    /// by 50 per second.
    /// </summary>
    public float DistanceCount;
    public Text DistanceCountText;
    public bool distancecountplusbool;

    public GameObject CameraAudio;
    private AudioPlayScript CameraAudioScript;
   
    public int collectgoldint;
    
    /// <summary>
    /// Parent of the opening obstacles built by GenerateFirstBlocks; firstend is the trigger that
    /// retires them.
    /// </summary>
    public GameObject firstblocks;
    public GameObject firstend;
    private void Start()
    {
        
        CameraAudioScript = CameraAudio.GetComponent<AudioPlayScript>();
        DistanceCount = 0;
       DistanceCountText.text = DistanceCount.ToString();
      
    }
    public void ResetDistanceToZero()
    {
        distancecountplusbool = false;
        DistanceCount = 0;
          DistanceCountText.text = DistanceCount.ToString();
    }

    /// <summary>
    /// Run through StartCoroutine. Counting begins one second later and continues every physics
    /// step until ResetDistanceToZero or Restart clears the flag.
    /// </summary>
    public IEnumerator DistanceCountPlus()
    {
        yield return new WaitForSeconds(1);
        distancecountplusbool = true;
    }
    public void BallReadyToJump()
    {
        GetComponent<Animator>().SetBool("jump", false);
    }

    private void FixedUpdate()
    {
        if (distancecountplusbool==true)
        { 
            DistanceCount++;
            DistanceCountText.text = DistanceCount.ToString();
        }
        if (magnetbool == true)
        {

            // Searches the whole scene every physics step, so tagged coins from both segments are
            // pulled, not only those under coinsall.
            CurrentCoin = GameObject.FindGameObjectsWithTag("coin");
            foreach (var item in CurrentCoin)
            {
                
               // The pull is layered, and each distance is measured again after the previous move.
               // Within 100 a coin moves 40 units/s; if that brings it within 30 it gains 20 more;
               // within 10 it gains another 40, so a close coin can cover up to 100 units/s in one
               // step.
               if  (Vector3.Distance(item.transform.position, Ball.transform.position) < 100)
                    {
                        item.transform.Translate(((Ball.transform.position - item.transform.position)).normalized * 40 * Time.deltaTime);
                        if (Vector3.Distance(item.transform.position, Ball.transform.position) < 30)
                        {
                            item.transform.Translate(((Ball.transform.position - item.transform.position)).normalized * 20 * Time.deltaTime);
                        }
                        if (Vector3.Distance(item.transform.position, Ball.transform.position) < 10)
                        {
                            item.transform.Translate(((Ball.transform.position - item.transform.position)).normalized * 40 * Time.deltaTime);
                        }
                    }
                }
        }
    }
    IEnumerator DestroyBlocksLater()
    {
        yield return new WaitForSeconds(2);
        DestroyBlocks();
    }
    /// <summary>
    /// Reached only through DestroyBlocksLater, two seconds after the firstend trigger. It hides
    /// the opening block parent, which Restart turns back on.
    /// </summary>
    private void DestroyBlocks()
    {
        {
            foreach (Transform child in firstblocks.transform)
            {
                Destroy(child.gameObject);
                break;
            }

            firstblocks.SetActive(false);
        }
    }
/// <summary>
/// Unity's Destroy takes effect at the end of the frame, so the callers in GenerateBlocks can
/// refill b in the same frame while the old children are still attached.
/// </summary>
private void destroyhard( GameObject b)
{
    foreach (Transform child in b.transform)
    {
        Destroy(child.gameObject);
    }
}
    /// <summary>
    /// Each tag is checked on its own; the branch taken depends only on the entered object's tag.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.gameObject.tag=="danger")
        {
            // A nonzero shieldint makes a danger hit do nothing at all.
            if (Control.shieldint == 0)
            {
                // Without an extra life the game ends. With one, the life is spent and
                // ExraLifeOnOff is called instead of GameOver.
                if (Control.extralifebool==false)
                {
                     CameraAudioScript.PlayAudioEffects(8);
                    MainScript.GameOver();
                }
                else if (Control.extralifebool==true)
                {
                    CameraAudioScript.PlayAudioEffects(9);
                    Control.extralifebool = false;
                    Control.ExraLifeOnOff();
                }
            }
          
        }
        if (col.transform.gameObject.tag == "coin")
        {
            // PlayOneShot at 0.3 volume lets pickups that come close together overlap instead of
            // restarting one another.
            AudioSource coinsound = gameObject.GetComponent<AudioSource>();

           coinsound.PlayOneShot(coinsound.clip,0.3f);
            collectgoldint ++ ;
          MainScript.GoldPlus(1);
            MainScript.SetGoldCount();
 // The parent's fifth child (index 4) must carry a ParticleSystem. The coin is not destroyed: only
 // its second child (index 1) is hidden, and the object stays until its segment's coins are
 // cleared.
 gameObject.transform.parent.gameObject.transform.GetChild(4).gameObject.GetComponent<ParticleSystem>().Play();
 col.gameObject.transform.GetChild(1).gameObject.SetActive( false);
        }
        // Order matters. SpawnMovePlatform flips the indices first, so GenerateMaze moves the
        // other segment. i rises before GenerateBlocks reads it. Example: with randomnumber 0 and
        // i 0, previous becomes 0 and randomnumber 1, Mazes[1] goes 311 past Mazes[0], and i
        // becomes 1, so Blocks[1] gets the i<=2 layout.
        if (col.transform.gameObject.tag == "spawnnext")
        {
            SpawnMovePlatform();
            GenerateMaze();
            i++;
            GenerateBlocks();
        }
        if (col.transform.gameObject.tag == "dc")
        {
            destrcoins();
        }

        // Deactivating the trigger makes it fire once per run; Restart reactivates it.
        if(col.transform.gameObject.tag == "firstend")
        {
            col.gameObject.SetActive(false);
            StartCoroutine(DestroyBlocksLater());
        }
    }

    /// <summary>
    /// Places five blocks under firstblocks at local z 0, 50, 100, 150 and 200, with x anywhere in
    /// [-3, 3]. The integer Range excludes its maximum, so the prefab index is 0 to 6.
    /// </summary>
    public void GenerateFirstBlocks()
    {
        var zpos = 0f;
        for (var spawnscube = 0; spawnscube < 5 ; spawnscube++)
        {
            var xpos = UnityEngine.Random.Range(-3f, 3);
            posblock = new Vector3(xpos, 0, zpos );
             blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
            blockobj.transform.SetParent(firstblocks.transform);
            blockobj.transform.localPosition = posblock;
            zpos +=50;
        }
    }

    /// <summary>
    /// Every branch places blocks along local z under Blocks[randomnumber] and calls GenerateCoins
    /// at each block's z + 5. Integer Range excludes its maximum: Range(0,7) gives 0 to 6,
    /// Range(1,2) always 1, Range(4,6) 4 or 5, and Range(8,9) always 8.
    /// </summary>
    public void GenerateBlocks()
    {
       

        // Wrap: stages 0 to 2 play only once per run, after which the cycle is 3 to 16.
        if (i==17)
        {
            i = 3;
        }
        // Opening stages with still blocks, since both motion components are disabled. This branch
        // does not clear the parent first, unlike the later stages. Worked z: -80 and -30, then
        // side blocks at 20, 50 and 80, then 110 and 160.
        if (i<=2)
        {
            var zpos = -80f ;
            for (var spawnscube = 0; spawnscube < 2 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(-3f, 3);
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos + 5);
                zpos +=50;
            }
            
            for (var spawnscube = 0; spawnscube < 3 ; spawnscube++)
            {
                // Side blocks sit in one of two lanes, x -4 or 4, each with equal chance.
                var xpos = UnityEngine.Random.Range(0, 2) == 0 ? -4 : 4;
                posblock = new Vector3(xpos, 0,zpos);
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos + 5);
                zpos +=30;
            }
            for (var spawnscube = 0; spawnscube < 2 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(-3f, 3);
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos + 5);
                zpos +=50;
                 
            }
        }
        // Three prefab-7 blocks centred at z -70, -30 and 10, then five random ones at z 50, 85,
        // 120, 155 and 190.
        if (i==3)
        {
             destroyhard(Blocks[randomnumber]);
            var zpos = -70f ;
            for (var spawnscube = 0; spawnscube < 3 ; spawnscube++)
            {
                var xpos = 0f ;
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[7]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos + 5);
                zpos +=40;
               
            }
            for (var spawnscube = 0; spawnscube < 5 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(-3f, 3);
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos +5);
                zpos +=35;
                
            }
        }
        
        // Stages 5 to 7 turn on rotation for the first three blocks (always prefab 1) and the last
        // two (prefab 4 or 5). The middle three sit at x 0 and do not move.
        if (i>= 5 && i<8)
        {
            destroyhard(Blocks[randomnumber]);
               var zpos = -70f ;
            for (var spawnscube = 0; spawnscube < 3 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(-3f, 3);
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(1,2)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = true;
                blockobj.GetComponent<MoveUpRight>().enabled = false;

                GenerateCoins(zpos +5);
                zpos +=40;
                

            }
            for (var spawnscube = 0; spawnscube < 3 ; spawnscube++)
            {
                 var xpos = 0f ;
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos +5);
                zpos +=35;
                
            }

            for (var spawnscube = 0; spawnscube < 2 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(-3f, 3);
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(4,6)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = true;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos +5);
                zpos +=40;

            } 
        } 
        // Stages 8 to 11: all eight blocks have MoveUpRight enabled with ar false, spaced 35 apart
        // from z -70 to 175.
        if (i >= 8 && i<12)
        {
              destroyhard(Blocks[randomnumber]);
            var zpos = -70f ;
            for (var spawnscube = 0; spawnscube < 2 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(-3f, 3);
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = true;
                blockobj.GetComponent<MoveUpRight>().ar = false;

                GenerateCoins(zpos +5);
                zpos +=35;
                

            }

              for (var spawnscube = 0; spawnscube < 2 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(0, 2) == 0 ? -4 : 4;
                posblock = new Vector3(xpos, 0,zpos);
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = true;
                blockobj.GetComponent<MoveUpRight>().ar = false;
                GenerateCoins(zpos +5);
                zpos +=35;
            }

            for (var spawnscube = 0; spawnscube < 4 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(-3f, 3);
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = true;
                blockobj.GetComponent<MoveUpRight>().ar = false;
                GenerateCoins(zpos +5);
                zpos +=35;
                

            }
        }
        // Six prefab-7 blocks at x 0, z -70 to 130 in steps of 40.
        if (i==12 )
        {

             destroyhard(Blocks[randomnumber]);
            var zpos = -70f ;
            for (var spawnscube = 0; spawnscube < 6 ; spawnscube++)
            {
                var xpos = 0f ;
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[7]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos +5);
                zpos +=40;
                

            }
        }
        // Seven prefab-8 blocks at x 0 with MoveUpRight enabled and ar true, z -70 to 140 in steps
        // of 35.
        if (i==13)
        {

             destroyhard(Blocks[randomnumber]);
            var zpos = -70f ;
            for (var spawnscube = 0; spawnscube < 7 ; spawnscube++)
            {
                var xpos = 0f ;
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(8,9)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = true;
                blockobj.GetComponent<MoveUpRight>().ar = true;
                GenerateCoins(zpos +5);
                zpos +=35;
                

            }
        }
        // Two still prefab-7 blocks, then three moving blocks with aa set, then two more still
        // prefab-7 blocks.
        if (i==14)
        {
              destroyhard(Blocks[randomnumber]);
            var zpos = -70f ;
            for (var spawnscube = 0; spawnscube < 2 ; spawnscube++)
            {
                var xpos = 0f ;
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[7]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos +5);
                zpos +=40;
                

            }
            for (var spawnscube = 0; spawnscube < 3 ; spawnscube++)
            {
                var xpos = UnityEngine.Random.Range(-3f, 3);
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[UnityEngine.Random.Range(0,7)]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = true;
                blockobj.GetComponent<MoveUpRight>().aa = true;
                GenerateCoins(zpos +5);
                zpos +=35;
                

            }
             for (var spawnscube = 0; spawnscube < 2 ; spawnscube++)
            {
                var xpos = 0f ;
                posblock = new Vector3(xpos, 0, zpos );
                blockobj = Instantiate(BlocksObjects[7]);
                blockobj.transform.SetParent(Blocks[randomnumber].transform);
                blockobj.transform.localPosition = posblock ;
                blockobj.GetComponent<RotateSelfAxisY>().enabled = false;
                blockobj.GetComponent<MoveUpRight>().enabled = false;
                GenerateCoins(zpos +5);
                zpos +=40;
                
            }
        }
        // No new blocks and no clearing here. randomnumber flips with every increment of i, so
        // Blocks[randomnumber] still holds the layout built two spawns earlier, at stage 13 or 14,
        // and only fresh coin rows are laid at each existing block's z + 5.
        if (i>=15 && i<17)
        {
            foreach (Transform block in  Blocks[randomnumber].gameObject.transform)
            {
                var xpos = UnityEngine.Random.Range(-3, 3);
                posblock = new Vector3(xpos,0, block.localPosition.z);
                 GenerateCoins(block.localPosition.z + 5);
            }
        }
        
        
        
        if (i >= 8 && i<12)
        {
            foreach (Transform block in  Blocks[randomnumber].gameObject.transform)
            {
                var xpos = UnityEngine.Random.Range(-3, 3);
                posblock = new Vector3(xpos,0, block.localPosition.z);
            }
        }
    }

    /// <summary>
    /// One random x per call, so the five coins form a straight row at height 0.1. Example: zpos
    /// -75 puts coins at z -75, -72, -69, -66 and -63 under coinsall[randomnumber].
    /// </summary>
    private void GenerateCoins(float zpos)
    {
        var xpos = UnityEngine.Random.Range(-3f, 3);
        for (var spawnscube = 0; spawnscube < 5 ; spawnscube++)
        {
        
            poscoins = new Vector3(xpos, 0.1f,zpos);
            coinobj = Instantiate(CoinPrefab);
            coinobj.transform.SetParent(coinsall[randomnumber].transform);
            coinobj.transform.localPosition = poscoins;
            zpos +=3;

        }
    }

    /// <summary>
    /// Keeps the previous segment's x and yaw but always sets y to 1. The 311 spacing matches the
    /// gap between the two builds positions set in Restart.
    /// </summary>
    void GenerateMaze()
    {
        Mazes[randomnumber].position = new Vector3(Mazes[previous].position.x,1,Mazes[previous].position.z+311);
        Mazes[randomnumber].localEulerAngles = new Vector3(0, Mazes[previous].localEulerAngles.y, 0);
    }

    /// <summary>
    /// Flips randomnumber between 0 and 1 and records the old value. Any other value matches no
    /// case and is left unchanged.
    /// </summary>
    void SpawnMovePlatform()
    {
        previous = randomnumber;

        switch (previous)
        {
            
            
            case 0:
                randomnumber = randomnumber + 1;
                break;
            case 1:
                randomnumber = randomnumber - 1;
                break;
        }
    }

    /// <summary>
    /// Runs on a "dc" trigger and empties the coins of the segment that was current before the
    /// latest spawn.
    /// </summary>
    public void destrcoins()
    {
        
        foreach (Transform child in coinsall[previous].transform)
        {
            Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// Both indices are cleared before they are zeroed. That order matters: after any spawn,
    /// previous and randomnumber differ, so together they cover both segments.
    /// </summary>
    public void Restart()
    {
        firstend.SetActive(true);
        firstblocks.SetActive(true);
       
        // The two positions are 311 apart (-49874 and -49563), the same spacing GenerateMaze uses
        // between segments.
        builds[0].transform.localPosition= new Vector3(0, 1, -49874);
        builds[1].transform.localPosition= new Vector3(0, 1, -49563);
        foreach (Transform child in firstblocks.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in coinsall[previous].transform)
        {
            Destroy(child.gameObject);
        }
         foreach (Transform child in coinsall[randomnumber].transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in Blocks[previous].transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in Blocks[randomnumber].transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in Roads[previous].transform)
        {
            Destroy(child.gameObject);
        }
        
        foreach (Transform child in Roads[randomnumber].transform)
        {
            Destroy(child.gameObject);
        }

        magnetbool = false;
        distancecountplusbool = false;
        randomnumber = 0;
        previous = 0;
        i = 0;
    }
    /// <summary>
    /// Separate from Restart: empties the children of the first two LocationsObj entries only.
    /// </summary>
    public void restartloc()
    {
        foreach (Transform child in LocationsObj[0].transform)
        {
            Destroy(child.gameObject);
        }
        
        foreach (Transform child in LocationsObj[1].transform)
        {
            Destroy(child.gameObject);
        }
    }
}
