// A stand-in for Unity's scene manager, with only what the game's scripts and the player call.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public class Scene
{
    public int buildIndex;
    internal List<GameObject> roots = new List<GameObject>();

    public GameObject[] GetRootGameObjects() => roots.ToArray();
}

public static class SceneManager
{
    static Scene active = new Scene();

    public static Scene GetActiveScene() => active;

    public static void LoadScene(int sceneBuildIndex) => active = new Scene { buildIndex = sceneBuildIndex };
}
