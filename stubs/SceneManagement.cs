// A stand-in for the Unity engine, which does not run here: only what the game's scripts and play/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    public static Dictionary<string, Action> builders = new();
    static Scene activeScene;

    public static Scene GetActiveScene() => activeScene;

    public static void LoadScene(string sceneName)
    {
        Engine.objects.Clear();
        activeScene.name = sceneName;
        builders[sceneName]();
    }
}
