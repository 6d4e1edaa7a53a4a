/*
 * Handles scene navigation. It loads the level after the active one in levelNames, reloads the
 * current scene, or opens the menu or credits, always in single mode. Releasing Escape goes to the
 * menu, and releasing Return reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour
{
    public string menuSceneName;
    public string creditSceneName;
    public string[] levelNames;

    public void LoadNextLevel()
    {
        Scene scene = SceneManager.GetActiveScene();
        // indx stays -1 only when the active scene isn't listed. A match stores the next index, so
        // with three levels the last one gives 3, which is out of range and leads to the menu.
        int indx = -1;
        for (int i = 0; i < levelNames.Length; i++)
        {
            if (scene.name == levelNames[i])
            {
                indx = i + 1;
                break;
            }
        }

        if (indx == -1)
        {
            print("Could not find next scene!");
            LoadScene(menuSceneName);
        }
        else if (indx >= levelNames.Length)
        {
            print("No more levels");
            LoadScene(menuSceneName);
        }
        else
        {
            LoadScene(levelNames[indx]);
        }
    }

    public void ReloadScene()
    {
        Scene scene = SceneManager.GetActiveScene();
        LoadScene(scene.name);
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            LoadMenu();
        }
        else if (Input.GetKeyUp(KeyCode.Return))
        {
            ReloadScene();
        }
    }

    public void LoadMenu()
    {
        // Skips the load when the menu is already the active scene.
        if (SceneManager.GetActiveScene().name != menuSceneName)
        {
            LoadScene(menuSceneName);
        }
    }

    public void LoadCredits()
    {
        if (SceneManager.GetActiveScene().name != creditSceneName)
        {
            LoadScene(creditSceneName);
        }
    }

    public void CloseGame()
    {
        Application.Quit();
    }

    public void LoadLevelNumber(int n)
    {
        // Out-of-range numbers load nothing.
        if (n >= 0 && n < levelNames.Length)
        {
            LoadScene(levelNames[n]);
        }
    }

    private void LoadScene(string scene)
    {
        print("Loading scene " + scene);
        // Single mode replaces all currently loaded scenes.
        SceneManager.LoadScene(scene, new LoadSceneParameters(LoadSceneMode.Single));
    }
}
