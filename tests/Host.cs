using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    // A new, empty scene with no key held.
    public static void Fresh()
    {
        SceneManager.LoadScene("Test", new LoadSceneParameters(LoadSceneMode.Single));
        foreach (KeyCode k in Enum.GetValues<KeyCode>()) Input.Release(k);
        PlayerLoop.Step();
    }
}
