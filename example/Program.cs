/*
 * Builds the arena, or the cube scene when the first argument is "cube", runs one frame, then
 * reads standard input a line at a time until input ends or play stops. Each line's first word and
 * its word count pick the action, and axis and wait take a trailing number parsed in the invariant
 * culture.
 */
using System;
using System.Globalization;
using UnityEngine;

// Does the Unity host's part: builds a scene, runs its frames and feeds it the player's commands.
if (args.Length > 0 && args[0] == "cube")
{
    Scenes.CubeScene();
}
else
{
    Scenes.Arena();
}
// The scene loads and starts before the player can press anything.
Engine.Frame();
// Null in the cube scene, which has no SpawnManager, so there start falls through to unknown.
SpawnManager spawner = GameObject.Find("SpawnManager")?.GetComponent<SpawnManager>();

string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.Length > 0 ? words[0] : "";
    float number = 0;
    bool numbered = words.Length > 1 &&
        float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);

    if (command == "start" && words.Length == 1 && spawner != null)
    {
        spawner.Begin();
    }
    else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key))
    {
        // Reached only for a named key: Enum.TryParse also accepts numeric text such as "7", which
        // IsDefined then turns away.
        Engine.Press(key);
    }
    else if (command == "axis" && words.Length == 3 && numbered && (words[1] == "Horizontal" || words[1] == "Vertical"))
    {
        Engine.Hold(words[1], number);
    }
    else if (command == "wait" && words.Length == 2 && numbered)
    {
        Engine.Run(number);
    }
    else if (command == "look" && words.Length == 1)
    {
        foreach (GameObject obj in Engine.Objects)
        {
            Renderer renderer = obj.GetComponent<Renderer>();
            Console.WriteLine($"{obj.name} at {obj.transform.position} scale {obj.transform.localScale}" +
                (renderer != null ? " colour " + renderer.material.color : ""));
        }
    }
    else
    {
        Console.WriteLine("unknown: " + line);
    }
}
