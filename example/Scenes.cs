/*
 * Wires the arena and the cube scene by hand: each object is created and given its components, and
 * the scripts' public fields get their values and references. Arena resets the engine, then builds
 * the managers, the Player with a Brain child, the camera pivot, the text labels and screens, and
 * the sounds. It also builds prefabs that are taken out of the scene and handed to the spawner and
 * controller. Solid, Child and Text are the shared steps: a scaled sphere body, a child placed
 * relative to its parent, and a label that can sit under a screen.
 */
using TMPro;
using UnityEngine;

// Builds the two scenes as the Unity editor holds them: the objects, their scripts and the Inspector's values.
public static class Scenes
{
    public static void Arena()
    {
        // Reset comes first because each new GameObject joins the engine's scene as it is built,
        // so a second build would otherwise keep the old objects beside the new ones.
        Engine.Reset();
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        var spawner = new GameObject("SpawnManager").AddComponent<SpawnManager>();

        GameObject player = Solid(new GameObject("Player"), 1);
        player.transform.position = new Vector3(0, 1.5f, 0);
        player.AddComponent<Rigidbody>();
        var controller = player.AddComponent<PlayerController>();
        GameObject brain = Child("Brain", player, Vector3.zero);
        brain.transform.localScale = Vector3.one * 0.4f;
        brain.AddComponent<MeshRenderer>();
        brain.AddComponent<BrainColor>();

        var focalPoint = new GameObject("FocalPoint");
        focalPoint.AddComponent<RotateCamera>().player = player;
        // Tilted so that its up, the way shots fly, is the pivot's forward.
        controller.DummyCamera = Child("DummyCamera", focalPoint, new Vector3(0, 4, -10));
        controller.DummyCamera.transform.localRotation = Quaternion.Euler(90, 0, 0);
        Child("ProjectileSpawnPoint", focalPoint, new Vector3(0, 0, 1.5f));

        manager.player = player;
        manager.scoreText = Text("ScoreText", null, "Score: 0");
        manager.timerText = Text("EnemiesDownText", null, "Enemies Down: 0");
        manager.healthText = Text("HealthText", null, "Health: 10");
        manager.startScreen = new GameObject("StartScreen");
        Text("Title", manager.startScreen, "Press start");
        manager.gameOverScreen = new GameObject("GameOverScreen");
        manager.yourScoreText = Text("YourScoreText", manager.gameOverScreen);
        manager.hiScoreText = Text("HighScoreText", manager.gameOverScreen);
        manager.enemiesDownText = Text("FinalEnemiesDownText", manager.gameOverScreen);
        // Hidden only after its labels are made under it, so they are hidden with it through
        // activeInHierarchy.
        manager.gameOverScreen.SetActive(false);

        // The source's own clip is named boom, the sound the tests expect when an enemy is shot;
        // the other three clips are kept as separate fields.
        manager.pingAudio = manager.gameObject.AddComponent<AudioSource>();
        manager.pingAudio.clip = new AudioClip { name = "boom" };
        manager.pingSound = new AudioClip { name = "ping" };
        manager.pongSound = new AudioClip { name = "pong" };
        manager.drumSound = new AudioClip { name = "drum" };

        // The ParticleSystem lives on this prefab, so clones of Drum and Enemy keep pointing at it
        // rather than at a copy: Instantiate only redirects references to the object being copied
        // or to its components.
        GameObject explosion = Engine.Prefab("Explosion");
        explosion.AddComponent<DestroyAfterDelay>();
        var particles = explosion.AddComponent<ParticleSystem>();

        spawner.drumPrefab = Solid(Engine.Prefab("Drum"), 1.5f);
        spawner.drumPrefab.transform.rotation = Quaternion.Euler(0, 0, 90);
        var drum = spawner.drumPrefab.AddComponent<Drum>();
        drum.speed = 4;
        drum.explosionParticle = particles;

        spawner.enemyPrefab = Solid(Engine.Prefab("Enemy"), 1);
        spawner.enemyPrefab.AddComponent<Rigidbody>();
        var enemy = spawner.enemyPrefab.AddComponent<Enemy>();
        enemy.speed = 100;
        enemy.explosionParticle = particles;

        spawner.energyPrefab = Solid(Engine.Prefab("EnergyCube"), 1);
        // Instantiate copies the tag, so clones keep it for CompareTag.
        spawner.energyPrefab.tag = "EnergyCube";
        spawner.energyPrefab.AddComponent<EnergyCube>();
        spawner.energyPrefab.AddComponent<TurnCube>();

        spawner.prizePrefab = Solid(Engine.Prefab("PrizeCube"), 1);
        spawner.prizePrefab.tag = "PrizeCube";
        spawner.prizePrefab.AddComponent<PickupBehaviour>();

        controller.projectilePrefab = Solid(Engine.Prefab("Projectile"), 0.3f);
        controller.projectilePrefab.tag = "Projectile";
        controller.projectilePrefab.AddComponent<Projectile>();
        controller.projectilePrefab.AddComponent<DestroyObject>();

        Solid(new GameObject("Pillar"), 2).AddComponent<Colours>();
        var lamp = new GameObject("Lamp").AddComponent<BrainFlicker>();
        lamp.Renderer = lamp.gameObject.AddComponent<MeshRenderer>();
        lamp.startCol = new Color(0, 0, 1);
        lamp.newCol = new Color(1, 1, 1);
    }

    public static void CubeScene()
    {
        Engine.Reset();
        GameObject prefab = Engine.Prefab("Cube");
        // The first Cube sits on the prefab itself, which is out of the scene and so never starts
        // or updates; only the second runs, with cubePos (3, 1, 2).
        NewCube(prefab, prefab);
        NewCube(new GameObject("Cube"), prefab).cubePos = new Vector3(3, 1, 2);
    }

    private static Cube NewCube(GameObject obj, GameObject prefab)
    {
        var cube = obj.AddComponent<Cube>();
        cube.Renderer = obj.AddComponent<MeshRenderer>();
        cube.objectPrefab = prefab;
        return cube;
    }

    // A body that can touch others: a sphere collider and something to see.
    private static GameObject Solid(GameObject obj, float size)
    {
        // Scale sets the contact size: the engine multiplies the collider's 0.5 radius by
        // localScale.x, so size 1.5 gives a drum a radius of 0.75 and 0.3 gives a shot 0.15.
        obj.transform.localScale = Vector3.one * size;
        obj.AddComponent<SphereCollider>();
        obj.AddComponent<MeshRenderer>();
        return obj;
    }

    private static GameObject Child(string name, GameObject parent, Vector3 at)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = at;
        return child;
    }

    /// <summary>
    /// A null screen leaves the label at the root, and a null text leaves it unset, so nothing
    /// prints until a script assigns it.
    /// </summary>
    private static TextMeshProUGUI Text(string name, GameObject screen, string text = null)
    {
        var obj = new GameObject(name);
        if (screen != null)
        {
            obj.transform.SetParent(screen.transform);
        }
        var label = obj.AddComponent<TextMeshProUGUI>();
        if (text != null)
        {
            label.text = text;
        }
        return label;
    }
}
