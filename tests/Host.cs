using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    // A new, empty scene with no key held, played outside the editor.
    public static void Fresh()
    {
        SceneManager.sceneLoaded -= Scenes.Build;
        SceneManager.LoadScene("Test", new LoadSceneParameters(LoadSceneMode.Single));
        foreach (KeyCode k in Enum.GetValues<KeyCode>()) Input.Release(k);
        Application.isEditor = false;
        Application.isPlaying = true;
        PlayerLoop.Step();
    }

    // A scene as the example builds it.
    public static void Load(string scene)
    {
        Fresh();
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene(scene, new LoadSceneParameters(LoadSceneMode.Single));
    }

    public static void Hold(KeyCode key, int frames)
    {
        Input.Press(key);
        PlayerLoop.Step(frames);
        Input.Release(key);
    }
}
