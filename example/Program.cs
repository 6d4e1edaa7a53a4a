using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the menu, starts the first level and plays it through as two players would: both walk
/// right, with one jump on the way, until the level is finished; then goes on to the next level.
/// </summary>
static class Program
{
    static HashSet<string> said = new HashSet<string>();

    static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene loaded: " + scene.name);
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene("Menu", new LoadSceneParameters(LoadSceneMode.Single));
        PlayerLoop.Step();
        GameObject.FindGameObjectWithTag("Levels").GetComponent<Levels>().LoadLevelNumber(0);

        GameObject item = GameObject.FindGameObjectWithTag("Collectable");
        EndScript end = GameObject.FindGameObjectWithTag("Finish").GetComponent<EndScript>();
        GameObject panel = GameObject.Find("GameMenu").GetComponent<GameMenu>().panel;
        Input.Press(KeyCode.RightArrow);
        Input.Press(KeyCode.D);
        for (int frame = 0; frame < 1000 && !panel.activeSelf; frame++)
        {
            foreach (KeyCode jump in new[] { KeyCode.UpArrow, KeyCode.W })
            {
                if (frame == 20) Input.Press(jump);
                if (frame == 40) Input.Release(jump);
            }
            PlayerLoop.Step();
            Once(item.tag != "Collectable", "Collectable taken");
            Once(end.GetComponent<SpriteRenderer>().enabled, "Exit open");
            for (int i = 0; i < 2; i++) Once(end.entereds[i] != null, "Player " + i + " in the exit");
            Once(end.finished, "Level finished");
            Once(panel.activeSelf, "Panel shown");
        }
        foreach (GameObject p in GameObject.FindGameObjectsWithTag("Player"))
            Console.WriteLine(p.name + " played: " + string.Join(", ", p.GetComponent<AudioSource>().played.Select(c => c.name)));

        GameObject.FindGameObjectWithTag("Levels").GetComponent<Levels>().LoadNextLevel();
        Console.WriteLine("Now in: " + SceneManager.GetActiveScene().name);
    }

    static void Once(bool happened, string what)
    {
        if (happened && said.Add(what)) Console.WriteLine(what);
    }
}
