using UnityEngine;

public class EnergyCube : MonoBehaviour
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
        // Removes a leftover energy pickup when the game ends.
        if (gameManager.gameOver)
        {
            Destroy(gameObject);
        }
    }
}
