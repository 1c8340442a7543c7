/*
 * Holds the round state and UI text that the other scripts read and change. SpawnManager polls
 * enemyAwake, energySpawnDelay and prizeClaimed as one-shot signals and clears them after acting,
 * while pickups, drums and enemies poll gameOver to remove themselves. GameOver and Initialise
 * bracket a round: score is zeroed at game over, the rest at the next start.
 */
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI timerText;
    public TextMeshProUGUI healthText;
    public TextMeshProUGUI yourScoreText;
    public TextMeshProUGUI enemiesDownText;
    public TextMeshProUGUI hiScoreText;
    public GameObject gameOverScreen;
    public GameObject startScreen;
    public GameObject player;
    public AudioSource pingAudio;
    public AudioClip pingSound;
    public AudioClip pongSound;
    public AudioClip drumSound;
    
    public int health = 10;

    public bool enemyAwake;
    public bool isGameActive;
    public bool energySpawnDelay;
    public bool prizeClaimed;

    public bool gameOver = false;
    public int score;
    public int enemiesDestroyed;
    private int highScore;
    public bool highLevel;

    private SpawnManager spawnManager;


    private void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
       isGameActive = false;
       spawnManager = GameObject.Find("SpawnManager").GetComponent<SpawnManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitGame();
        }
    }

    public void UpdateScore(int scoreToAdd)
    {
        score += scoreToAdd;
        scoreText.text = "Score: " + score;
    }

    public void DeadEnemys()
    {
        enemiesDestroyed++;
        // The kill count is written to timerText, the same field Initialise resets.
        timerText.text = "Enemies Down: " + enemiesDestroyed;
    }

    public void UpdateHealth (int healthLost)
    {
        // A negative argument adds health, as the energy cube pickup passes -2.
        health -= healthLost;
        healthText.text = "Health: " + health;
    }

    public void GameOver()
    {
        gameOverScreen.SetActive(true);
        yourScoreText.text = "Your Score: " + score;
        
        if (score > highScore)
        {
            highScore = score;
        }
        // For example, a final score of 25 sets highLevel, which stays set for later rounds and
        // makes drums faster and more frequent and pickup delays longer.
        if (score > 20)
        {
            highLevel = true;
        }

        hiScoreText.text = "High Score: " + highScore;
        enemiesDownText.text = "Enemies Down: " + enemiesDestroyed;
        score = 0;
        // Refreshes the on-screen score to 0 for the next round.
        UpdateScore(0);
        gameOver = true;
        isGameActive = false; 
    }

    public void Initialise()
    {
        gameOver = false;
        isGameActive = true;
        enemyAwake = false;
        energySpawnDelay = false;
        health = 10;
        healthText.text = "Health: " + health;
        enemiesDestroyed = 0;
        timerText.text = "Enemies Down: " + enemiesDestroyed;
        prizeClaimed = false;
        gameOverScreen.SetActive(false);
        startScreen.SetActive(false);

        // Puts the player back above the origin for the new round.
        player.transform.position = new Vector3(0, 1.5f, 0 );
    }

    public void QuitGame ()
    {
        Application.Quit();
    }

}
