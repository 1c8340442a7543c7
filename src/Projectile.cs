/*
 * Moves a projectile 20 units per second along its own up axis and removes it once its x or z
 * leaves the range -35 to 35.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    private Vector3 pos;
    private float speed = 20f;
    private GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        pos=transform.position;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Translate uses local space by default, so the direction comes from the rotation set at
        // spawn.
        transform.Translate(Vector3.up * speed * Time.deltaTime);

        if (transform.position.z > 35)
        {
            Destroy(gameObject);
        }

        if (transform.position.z < -35)
        {   
            Destroy(gameObject);
            
        }

        if (transform.position.x < -35)
        {   
            Destroy(gameObject);
            
        }

        if (transform.position.x > 35)
        {   
            Destroy(gameObject);
            
        }
    }
}
