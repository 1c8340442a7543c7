/*
 * Pushes an enemy toward the player with a force each frame and removes it when it falls below y
 * -10 or the round ends. Touching the player outside brainState costs 2 health and 5 score; a
 * projectile hit gives 2 score and counts a kill.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float speed;
 
    private GameObject player;
    private Rigidbody enemyRB;
    private PlayerController playerControllerScript;
    private GameManager gameManager;

    public ParticleSystem explosionParticle;

    // Start is called before the first frame update
    void Start()
    {
        enemyRB = GetComponent<Rigidbody>();
        player = GameObject.Find("Player");
        playerControllerScript = GameObject.Find("Player").GetComponent<PlayerController>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        Vector3 lookDirection = (player.transform.position - transform.position).normalized;

        enemyRB.AddForce(lookDirection * speed * Time.deltaTime);

        if (transform.position.y < -10){
            Destroy(gameObject);
        }

        if (gameManager.gameOver){
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // While brainState is true, contact with the player fails this test and falls through to
        // the Projectile tag check.
        if (other.gameObject.name == "Player" && playerControllerScript.brainState == false){
            gameManager.UpdateHealth(2);
            PlayBoom(-5);

            if (gameManager.health <= 0)
                {
                    gameManager.GameOver();
                }

        } else if (other.gameObject.CompareTag("Projectile")){
            PlayBoom(2);
            gameManager.DeadEnemys();
        }
    }

    private void PlayBoom(int scoreUpdate){
		gameManager.pingAudio.Play();
        Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);
        // Clearing enemyAwake lets SpawnManager.Update schedule the next enemy two seconds later.
        gameManager.enemyAwake = false;
        gameManager.UpdateScore(scoreUpdate);
        Destroy(gameObject);
	}

}
