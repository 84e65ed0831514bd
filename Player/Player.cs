// Does the Unity player's part: builds the scenes, runs the frames, and takes keys and button
// clicks from standard input.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    /// <summary>
    /// Set by the quitting handler from the static constructor; stops Main's loop before the next
    /// line is read.
    /// </summary>
    static bool quit;
    /// <summary>
    /// Build index of the scene last built; Main rebuilds when a command has made another scene
    /// active.
    /// </summary>
    static int built;
    static MainMenu menu;
    static TerrainGroup terrain;
    static Fly fly;
    static TMP_Text speedText;

    static Player() => Application.quitting += () => quit = true;

    public static void Main()
    {
        // Cleared on entry, since it stays true after an earlier run ended by quitting.
        quit = false;
        SceneManager.LoadScene(0);
        Build();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Taken before Run, so the command that starts the flight prints no status line while
            // every command given in flight prints one.
            bool flying = fly != null;
            Run(line.Trim());
            if (flying)
                Console.WriteLine($"{speedText.text} | height {fly.transform.position.y:F2} | "
                    + string.Join(", ", terrain.GetComponentsInChildren<Terrain>().Select(t => $"{t.name}: {t.groupingID}")));
            if (SceneManager.GetActiveScene().buildIndex != built)
                Build();
        }
    }

    // Scene 0 is the menu, scene 1 the flight.
    static void Build()
    {
        built = SceneManager.GetActiveScene().buildIndex;
        // Cleared so Run only matches commands of the scene just built; terrain and speedText are
        // read only while fly is set.
        menu = null;
        fly = null;
        if (built == 0)
            menu = new GameObject("Menu").AddComponent<MainMenu>();
        else
        {
            terrain = new GameObject("Terrain").AddComponent<TerrainGroup>();
            for (int i = 0; i < 4; i++)
                new GameObject("Tile " + i).AddComponent<Terrain>().transform.SetParent(terrain.transform);
            GameObject plane = new GameObject("Plane");
            plane.AddComponent<Rigidbody>();
            fly = plane.AddComponent<Fly>();
            // Sets bit 1, the only bit the physics raycast checks in its mask.
            fly.groundLayer.value = 1;
            SpeedDisplay speedDisplay = new GameObject("Speed").AddComponent<SpeedDisplay>();
            speedDisplay.flyScript = fly;
            speedDisplay.speedText = speedText = speedDisplay.gameObject.AddComponent<TMP_Text>();
        }
        // Sent once every object and link exists, so each Start sees the references set above.
        Send("Start");
    }

    static void Send(string methodName)
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            foreach (Transform t in root.transform.GetComponentsInChildren<Transform>())
                t.gameObject.SendMessage(methodName);
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (menu != null && line == "play")
            menu.Play();
        else if (menu != null && line == "quit")
            menu.Quit();
        else if (fly != null && line == "destroy")
            terrain.DestroyChildTerrains();
        else if (fly != null && words.Length == 2 && words[0] == "group" && int.TryParse(words[1], out int id))
        {
            terrain.GroupID = id;
            terrain.UpdateChildTerrains();
        }
        else
        {
            // The keys are held for one second.
            Input.held.UnionWith(words);
            // Fifty frames of 0.02 seconds make the one second; forces added in FixedUpdate feed
            // that frame's Simulate, and an empty line just lets a second pass.
            for (int frame = 0; frame < 50; frame++)
            {
                Send("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Send("Update");
            }
            Input.held.Clear();
        }
    }
}
