using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    private GameManager gameManager;
    
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Removes the object on the first frame after the game ends.
        if (gameManager.gameOver)
        {
            Destroy(gameObject);
        }
    }
}
