/*
 * Drives the arena through the host's calls (spawner.Begin, Engine.Press, Engine.Hold, Engine.Run
 * and single frames) and checks label texts, screen visibility, positions, colours and the lines
 * the stubs print. xUnit makes a fresh instance for each test. The constructor redirects the
 * console into a StringWriter, rebuilds the arena and runs one frame so every script has started
 * before it looks up the manager, spawner and Player. Helpers put one object on another for a
 * frame so that collisions fire, and they count clones by their (Clone) suffix.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene and clock are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the arena as the example hosts it: the start button, keys and frames; reads what a player sees and hears.
public class ArenaTests
{
    private readonly StringWriter output = new StringWriter();
    private readonly GameManager manager;
    private readonly SpawnManager spawner;
    private readonly GameObject player;

    public ArenaTests()
    {
        // Every label set, screen shown or hidden, sound and quit prints to the console, so output
        // collects what the tests search.
        Console.SetOut(output);
        Scenes.Arena();
        Engine.Frame();
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        spawner = GameObject.Find("SpawnManager").GetComponent<SpawnManager>();
        player = GameObject.Find("Player");
    }

    /// <summary>
    /// Objects leaves out inactive ones, and clones are appended to the scene as they are made, so
    /// Last is the newest.
    /// </summary>
    private static GameObject[] All(string prefab) => Engine.Objects.Where(o => o.name == prefab + "(Clone)").ToArray();

    private static float Distance(GameObject a, GameObject b) => (a.transform.position - b.transform.position).magnitude;

    // Starts a run, then moves the Player far off so that nothing random lands on it.
    private void Begin()
    {
        spawner.Begin();
        player.transform.position = new Vector3(500, 1.5f, 500);
    }

    // Moves one object onto another and lets a frame deliver the collision.
    private static void Touch(GameObject mover, GameObject target)
    {
        mover.transform.position = target.transform.position;
        Engine.Frame();
    }

    private static GameObject NewEnemy()
    {
        Engine.Press(KeyCode.P);
        Engine.Frame();
        return All("Enemy").Last();
    }

    private static void Shoot(GameObject enemy)
    {
        Engine.Press(KeyCode.Space);
        Engine.Frame();
        // The enemy is moved onto the newest shot, one frame after Space spawns it.
        Touch(enemy, All("Projectile").Last());
    }

    private void Crash() => Touch(NewEnemy(), player);

    // Five enemy hits: health 10 to 0, score -25.
    private void LoseAllHealth()
    {
        for (int i = 0; i < 5; i++)
        {
            Crash();
        }
    }

    [Fact]
    public void StartButtonBeginsARun()
    {
        spawner.Begin();
        Assert.Equal("Health: 10", manager.healthText.text);
        Assert.False(manager.startScreen.activeSelf || manager.gameOverScreen.activeSelf);
        Assert.Equal("(0.00, 1.50, 0.00)", player.transform.position.ToString());
        player.transform.position = new Vector3(500, 1.5f, 500);
        Assert.Single(All("EnergyCube"));
        Assert.Single(All("PrizeCube"));
        // Run(1) is 50 frames of 0.02 s; the asserts expect the first drum at z 24 after 1 s, the
        // first enemy between 1 and 2 s, and a second drum by 4.5 s.
        Engine.Run(1);
        Assert.Equal(24f, All("Drum").Single().transform.position.z);
        Assert.Empty(All("Enemy"));
        Engine.Run(1);
        Assert.Single(All("Enemy"));
        Engine.Run(2.5f);
        Assert.Equal(2, All("Drum").Length);
    }

    [Fact]
    public void BeginDuringARunStartsNoSecondStream()
    {
        Begin();
        Engine.Run(0.5f);
        // A second Begin half a second in must not double anything: after 7.5 s the counts match a
        // single run.
        spawner.Begin();
        Engine.Run(7);
        Assert.Equal(2, All("Drum").Length);
        Assert.Single(All("Enemy"));
        Assert.Single(All("EnergyCube"));
    }

    [Fact]
    public void VerticalDrivesAlongThePivotThatHorizontalTurns()
    {
        Engine.Hold("Horizontal", 1);
        // 0.45 s of Horizontal turns the pivot, and the asserts expect the drive that follows to
        // end on +x with z near 0 and the pivot still on the Player.
        Engine.Run(0.45f);
        Engine.Hold("Horizontal", 0);
        Engine.Hold("Vertical", 1);
        Engine.Run(1);
        Vector3 at = player.transform.position;
        Assert.True(at.x > 3 && Math.Abs(at.z) < 1, at.ToString());
        Assert.True(Distance(GameObject.Find("FocalPoint"), player) < 0.5f);
    }

    [Fact]
    public void SpaceShootsAlongTheCameraUntilPast35()
    {
        Engine.Press(KeyCode.Space);
        Engine.Frame();
        GameObject shot = All("Projectile").Single();
        Assert.Equal("(0.00, 1.50, 1.50)", shot.transform.position.ToString());
        // The shot covers 20 units in this second, so 0.7 s more would take it to about 35.5,
        // beyond the limit the test name gives.
        Engine.Run(1);
        Assert.Equal("(0.00, 1.50, 21.50)", shot.transform.position.ToString());
        Engine.Run(0.7f);
        Assert.Empty(All("Projectile"));
    }

    [Fact]
    public void ShotEnemyExplodesAndScoresAndTheNextComesTwoSecondsLater()
    {
        Begin();
        // 2.1 s on, the test expects exactly one enemy, and expects it to close in on the Player.
        Engine.Run(2.1f);
        GameObject enemy = All("Enemy").Single();
        float gap = Distance(enemy, player);
        Engine.Run(1);
        Assert.True(Distance(enemy, player) < gap);
        Shoot(enemy);
        Assert.Contains("sound: boom", output.ToString());
        Assert.Equal("Score: 2", manager.scoreText.text);
        Assert.Equal("Enemies Down: 1", manager.timerText.text);
        Assert.Single(All("Explosion"));
        Assert.Empty(All("Enemy"));
        // After the kill, the next enemy is expected between 1.9 and 2.1 s later, while P still
        // adds one at once.
        Engine.Run(1.9f);
        Assert.Empty(All("Enemy"));
        Engine.Run(0.2f);
        Assert.Single(All("Enemy"));
        NewEnemy();
        Assert.Equal(2, All("Enemy").Length);
    }

    [Fact]
    public void EnemyTouchingThePlayerCostsHealthAndScore()
    {
        Begin();
        Crash();
        Assert.Equal("Health: 8", manager.healthText.text);
        Assert.Equal("Score: -5", manager.scoreText.text);
        Assert.Empty(All("Enemy"));
    }

    [Fact]
    public void DrumHittingThePlayerCostsHealth()
    {
        Begin();
        Engine.Run(2);
        GameObject drum = All("Drum").Single();
        // The first test expects z 24 after 1 s, and here 2 s gives 20, so the drum moves 4 units
        // a second.
        Assert.Equal(20f, drum.transform.position.z, 2);
        Touch(drum, player);
        Assert.Equal("Health: 9", manager.healthText.text);
        Assert.Contains("sound: drum", output.ToString());
        Assert.Single(All("Explosion"));
        Assert.Empty(All("Drum"));
    }

    [Fact]
    public void DrumsPastTheBackEdgeShotsPast35AndFallenEnemiesAreRemoved()
    {
        Begin();
        Engine.Run(1);
        // Each object is placed just past where the test expects it to be removed, and one frame
        // must clear all three.
        All("Drum").Single().transform.position = new Vector3(0, 1, -25.95f);
        NewEnemy().transform.position = new Vector3(0, -10.5f, 0);
        Engine.Press(KeyCode.Space);
        Engine.Frame();
        All("Projectile").Single().transform.position = new Vector3(-35.5f, 1, 0);
        Engine.Frame();
        Assert.Empty(All("Drum"));
        Assert.Empty(All("Enemy"));
        Assert.Empty(All("Projectile"));
    }

    [Fact]
    public void EnergyCubeHealsAndBoostsAndReturnsAfterTheBoost()
    {
        Begin();
        Engine.Frame();
        Material brain = GameObject.Find("Brain").GetComponent<Renderer>().material;
        // The expected rise from 10 to 12 is the pickup; one more frame turns the Brain red.
        Touch(All("EnergyCube").Single(), player);
        Assert.Equal("Health: 12", manager.healthText.text);
        Assert.Contains("sound: ping", output.ToString());
        Engine.Frame();
        Assert.Equal(Color.red, brain.color);
        Engine.Hold("Vertical", 1);
        Engine.Frame();
        Engine.Hold("Vertical", 0);
        Assert.Equal(1f, player.GetComponent<Rigidbody>().velocity.z, 3);
        // During the boost a crash must cost no health and must leave the enemy, and a second
        // energy cube dropped on the Player must stay.
        Crash();
        UnityEngine.Object.Instantiate(spawner.energyPrefab, player.transform.position, Quaternion.identity);
        Engine.Frame();
        Assert.Equal("Health: 12", manager.healthText.text);
        Assert.Single(All("Enemy"));
        Assert.Single(All("EnergyCube"));
        // The Brain is expected yellow again 5 s on, and the cube is expected back between about 8
        // and 11 s after the pickup.
        Engine.Run(5);
        Assert.Equal(Color.yellow, brain.color);
        Engine.Run(2.9f);
        Assert.Single(All("EnergyCube"));
        Engine.Run(3.2f);
        Assert.Equal(2, All("EnergyCube").Length);
    }

    [Fact]
    public void PrizeCubeScoresAndReturns()
    {
        Begin();
        Touch(All("PrizeCube").Single(), player);
        Assert.Equal("Score: 10", manager.scoreText.text);
        Assert.Contains("sound: pong", output.ToString());
        Assert.Empty(All("PrizeCube"));
        // The prize is expected back between 2.9 and 6.1 s after it is taken.
        Engine.Run(2.9f);
        Assert.Empty(All("PrizeCube"));
        Engine.Run(3.2f);
        Assert.Single(All("PrizeCube"));
    }

    [Fact]
    public void NoHealthLeftEndsTheRunAndALowScoreKeepsTheLevel()
    {
        Begin();
        // The prize's 10 less the five crashes' 25 leaves the -15 expected; as that is below the
        // old high score of 0, High Score stays 0.
        Touch(All("PrizeCube").Single(), player);
        LoseAllHealth();
        Assert.True(manager.gameOverScreen.activeSelf);
        Assert.Equal("Your Score: -15", manager.yourScoreText.text);
        Assert.Equal("High Score: 0", manager.hiScoreText.text);
        Assert.Equal("Enemies Down: 0", manager.enemiesDownText.text);
        Assert.Equal("Score: 0", manager.scoreText.text);
        // Ten seconds after game over no clone may remain, and the next run is expected to keep
        // the first level's single drum at 3.8 s.
        Engine.Run(10);
        Assert.DoesNotContain(Engine.Objects, o => o.name.EndsWith("(Clone)"));
        Begin();
        Engine.Run(3.8f);
        Assert.Single(All("Drum"));
    }

    [Fact]
    public void ARunOver20RaisesTheLevelOfTheNextAndSetsTheHighScore()
    {
        Begin();
        // 23 kills at 2 points make 46, and LoseAllHealth takes 25, leaving the 21 expected as the
        // high score.
        for (int i = 0; i < 23; i++)
        {
            Shoot(NewEnemy());
        }
        LoseAllHealth();
        Assert.Equal("High Score: 21", manager.hiScoreText.text);
        Engine.Run(1);
        Begin();
        Assert.False(manager.gameOverScreen.activeSelf);
        Assert.Equal("Enemies Down: 0", manager.timerText.text);
        Engine.Run(2);
        // The next run's drum is expected at z 18 after 2 s instead of 20, a second drum by 3.75
        // s, and the prize back only between 8.9 and 14.1 s.
        Assert.Equal(18f, All("Drum").Single().transform.position.z, 2);
        Engine.Run(1.75f);
        Assert.Equal(2, All("Drum").Length);
        Touch(All("PrizeCube").Single(), player);
        Engine.Run(8.9f);
        Assert.Empty(All("PrizeCube"));
        Engine.Run(5.2f);
        Assert.Single(All("PrizeCube"));
        LoseAllHealth();
        // This run's -15, from the prize less five crashes, leaves High Score at 21.
        Assert.Equal("High Score: 21", manager.hiScoreText.text);
        Assert.Equal("Enemies Down: 0", manager.enemiesDownText.text);
    }

    [Fact]
    public void EscapeQuits()
    {
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(Application.isPlaying);
        Assert.Contains("quit", output.ToString());
    }

    [Fact]
    public void PickupsTumbleColoursShowAndExplosionsFade()
    {
        Begin();
        Engine.Frame();
        Transform energy = All("EnergyCube").Single().transform, prize = All("PrizeCube").Single().transform;
        Quaternion energyTurn = energy.rotation, prizeTurn = prize.rotation;
        Engine.Run(2 - Time.time);
        Assert.NotEqual(energyTurn, energy.rotation);
        Assert.NotEqual(prizeTurn, prize.rotation);
        Assert.Equal(Color.magenta, GameObject.Find("Pillar").GetComponent<Renderer>().material.color);
        Material lamp = GameObject.Find("Lamp").GetComponent<Renderer>().material;
        // Once the clock reads 2 s, the Lamp is expected half-way from blue to white, and back at
        // blue at 4 s.
        Assert.Equal("RGBA(0.50, 0.50, 1.00, 1.00)", lamp.color.ToString());
        Engine.Run(2);
        Assert.Equal("RGBA(0.00, 0.00, 1.00, 1.00)", lamp.color.ToString());
        Shoot(NewEnemy());
        // The explosion is expected to last between 1.9 and 2.1 s.
        Engine.Run(1.9f);
        Assert.Single(All("Explosion"));
        Engine.Run(0.2f);
        Assert.Empty(All("Explosion"));
    }
}
