/*
 * Pushes the player with force along FocalPoint's forward axis from the vertical input, fires a
 * projectile on Space, and handles pickups. An energy cube grants 2 health and five times the push
 * force for 5 seconds while brainState is true; then the coroutine raises energySpawnDelay so
 * SpawnManager queues the next energy cube. A prize cube adds 10 score and raises prizeClaimed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject projectilePrefab;
    public bool brainState;
    public GameObject DummyCamera;

    private float speed = 500f;
    private GameManager gameManager;
    
    private Rigidbody playerRb;
    private GameObject focalPoint;
    private GameObject spawnPoint;

    private float normal;
    private float fast;

    // Start is called before the first frame update
    void Start()
    {
        normal = speed; 
        // With speed 500, fast is 2500.
        fast = speed * 5;

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        playerRb = GetComponent<Rigidbody>();
        focalPoint = GameObject.Find("FocalPoint");
        spawnPoint = GameObject.Find("ProjectileSpawnPoint");
    }

    // Update is called once per frame
    void Update()
    {
        float verticalInput = Input.GetAxis("Vertical");
        playerRb.AddForce(focalPoint.transform.forward * verticalInput * speed * Time.deltaTime);

        if(Input.GetKeyDown(KeyCode.Space))
        {
            SpawnProjectile();
        } 
    }

    private void OnCollisionEnter(Collision other) {
        // While brainState is true, further energy cubes are not consumed, so only one boost runs
        // at a time.
        if (other.gameObject.CompareTag("EnergyCube") && brainState == false)
        {
            gameManager.UpdateHealth(-2);

            gameManager.pingAudio.PlayOneShot(gameManager.pingSound, 1.0f);
            brainState = true;
            Destroy(other.gameObject);
            speed = fast;
            StartCoroutine(TurboSpeedCooldown());
        }

        if (other.gameObject.CompareTag("PrizeCube"))
        {
            gameManager.pingAudio.PlayOneShot(gameManager.pongSound, 1.0f);
            gameManager.UpdateScore(10);
            Destroy(other.gameObject);
            gameManager.prizeClaimed = true;
        }
    }

    IEnumerator TurboSpeedCooldown()
    {   
        yield return new WaitForSeconds(5.0f);
        speed = normal;
        brainState = false;
        gameManager.energySpawnDelay = true;
    }

    private void SpawnProjectile()
    {
        // The projectile takes DummyCamera's rotation, so its heading follows that object's
        // orientation.
        Instantiate(projectilePrefab, spawnPoint.transform.position, DummyCamera.transform.rotation);
    }
}
