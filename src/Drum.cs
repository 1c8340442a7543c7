/*
 * Moves a drum toward negative z each frame and removes it once it passes z -26 or the round ends;
 * touching the player costs one health, plays the drum clip, leaves an explosion and removes the
 * drum.
 */
using UnityEngine;

public class Drum : MonoBehaviour
{
    public float speed;

    private GameManager gameManager;
    public ParticleSystem explosionParticle;


    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // High-level rounds override the inspector speed with 6.
        if (gameManager.highLevel){
            speed = 6.0f;
        }

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.back * speed * Time.deltaTime);

        if (transform.position.z < -26){
            Destroy(gameObject);
        }

        if (gameManager.gameOver){
            Destroy(gameObject);
        }

    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "Player")
        {
            gameManager.UpdateHealth(1);
            gameManager.pingAudio.PlayOneShot(gameManager.drumSound, 1.0f);
            Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);

            Destroy(gameObject);
        }
            
        // This test runs after any collision, not only one with the player.
        if (gameManager.health <= 0)
        {
            gameManager.GameOver();
        }
    }
}
