using UnityEngine;

public class PickupBehaviour : MonoBehaviour
{
    private GameManager gameManager;
    private float propSpeed;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Integer range, so 12 to 23 degrees per second on each axis.
        propSpeed = Random.Range(12, 24);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * propSpeed);
        transform.Rotate(Vector3.up * Time.deltaTime * propSpeed);
        transform.Rotate(Vector3.left * Time.deltaTime * propSpeed);

        // Removes uncollected pickups when the game ends.
        if (gameManager.gameOver)
        {
            Destroy(gameObject);
        }
    }
}
