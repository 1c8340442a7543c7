/*
 * Starts and feeds each round: Begin initialises the GameManager, starts repeating drum spawns and
 * places the first energy cube, prize cube and enemy. Update then polls the GameManager's one-shot
 * flags, starting a delayed respawn for each and clearing the flag. Spawn points use integer
 * Random.Range, so x and z fall in -22 to 21.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject drumPrefab;
    public GameObject enemyPrefab;
    public GameObject energyPrefab;
    public GameObject prizePrefab;

    private float startDelay = 1.0f;
    public float repeatRate = 3.5f;

    private Vector3 drumSpawn;
    private Vector3 enemySpawn;
    private Vector3 energySpawn;
    private Vector3 prizeCubeSpawn;

    private GameManager gameManager;


    // Start is called before the first frame update
    void Start()
    {
       gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        
    }

    public void Begin ()
    {
        // Ignored while a round is running, so repeated calls do not stack spawns.
        if (gameManager.isGameActive == false)
        {
            if (gameManager.highLevel)
            {
                repeatRate = 2.75f;
            }
            // Drops the drum timer from an earlier round before starting a new one.
            CancelInvoke("SpawnDrums");
            InvokeRepeating("SpawnDrums", startDelay, repeatRate);
            // Must run before the spawns, as SpawnDrums checks isGameActive and Initialise clears
            // enemyAwake.
            gameManager.Initialise();
            EnergySpawn();
            PrizeCubeSpawn();
            Invoke("SpawnEnemy", 2.0f);
            // Set true so Update does not schedule a second enemy on top of the pending Invoke.
            gameManager.enemyAwake = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After PlayBoom clears enemyAwake, this schedules one replacement and raises the flag
        // again.
        if (gameManager.isGameActive && gameManager.enemyAwake == false)
        {
            Invoke("SpawnEnemy", 2.0f);
            gameManager.enemyAwake = true;
        }

        if (gameManager.energySpawnDelay)
        {
            StartCoroutine(EnergyDelay());
            gameManager.energySpawnDelay = false;
            
        }

        if (gameManager.prizeClaimed)
        {
            StartCoroutine(PrizeDelay());
            gameManager.prizeClaimed = false;

        }

        //spawn enemy on Key P
        if (Input.GetKeyDown(KeyCode.P))
        {   
            // Spawns outside the usual cycle, whether or not a round is active.
            SpawnEnemy();
            
            
        }

    }

    void SpawnDrums()
    {   
        if (gameManager.isGameActive)
        {
            drumSpawn = new Vector3(Random.Range(-22,22), 1, 24);

            Instantiate(drumPrefab, drumSpawn, drumPrefab.transform.rotation);
        }
    }

    /// <summary>
    /// Waits one repeatRate and spawns a single drum.
    /// </summary>
    IEnumerator DrumSpawnInterval()
    {   
        yield return new WaitForSeconds(repeatRate);
        SpawnDrums();
    }

     void SpawnEnemy()
    {
        enemySpawn = new Vector3(Random.Range(-22,22), 1, Random.Range(-22,22));

        Instantiate(enemyPrefab, enemySpawn, enemyPrefab.transform.rotation);
        gameManager.enemyAwake = true;
    }

    IEnumerator EnergyDelay()
    {
        int energyPickupTimer = PickupDelay();

        yield return new WaitForSeconds(energyPickupTimer);
        EnergySpawn();

    }

    void EnergySpawn()
    {   
        energySpawn = new Vector3(Random.Range(-22,22), 1.5f, Random.Range(-22,22));
        Instantiate(energyPrefab, energySpawn, energyPrefab.transform.rotation);
    }

     IEnumerator PrizeDelay()
    {   int prizeCubeTimer = PickupDelay();

        yield return new WaitForSeconds(prizeCubeTimer);
        PrizeCubeSpawn();

    }

    int PickupDelay()
    {   
        int pickupTimer;
        if (gameManager.highLevel == false)
        {
            // The integer range excludes its upper bound: 3 to 6 seconds, or 9 to 14 on high
            // level.
            pickupTimer = Random.Range(3, 7);
        } else {
            pickupTimer = Random.Range(9,15);
        }
        return pickupTimer;
    }

    void PrizeCubeSpawn()
    {   
        prizeCubeSpawn = new Vector3(Random.Range(-22,22), 1.5f, Random.Range(-22,22));
        Instantiate(prizePrefab, prizeCubeSpawn, prizePrefab.transform.rotation);
    }
}
