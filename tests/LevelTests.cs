/*
 * Checks level flow in two parts. In Level1 the exit must open once everything is collected, and
 * the level must finish only with both players inside. The Levels component must load scenes by
 * number, go to the next level, reload, show credits, go to the menu and quit, and the Escape and
 * Return keys must work too. Levels and Active are looked up on each access because loading a
 * scene replaces its objects. A Levels reference kept across a load is expected to test false, as
 * Unity reports for a destroyed object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Looked up by the Levels tag each time, so it always belongs to the active scene.
    /// </summary>
    static Levels Levels => GameObject.FindGameObjectWithTag("Levels").GetComponent<Levels>();
    static string Active => SceneManager.GetActiveScene().name;

    [Fact]
    public void ExitOpensWhenAllIsCollectedAndEndsTheLevelWithBothPlayersInside()
    {
        Host.Load("Level1");
        GameObject exit = GameObject.FindGameObjectWithTag("Finish");
        EndScript end = exit.GetComponent<EndScript>();
        GameObject panel = GameObject.Find("GameMenu").GetComponent<GameMenu>().panel;
        // Holds the right key of both key sets. After 40 frames the exit sprite must still be
        // hidden.
        Input.Press(KeyCode.RightArrow);
        Input.Press(KeyCode.D);
        PlayerLoop.Step(40);
        Assert.False(exit.GetComponent<SpriteRenderer>().enabled);

        // Waits up to 300 frames for the exit sprite to show. The exit must then be animating
        // open, and its first sound must be the appear clip.
        for (int i = 0; i < 300 && !exit.GetComponent<SpriteRenderer>().enabled; i++) PlayerLoop.Step();
        Assert.True(exit.GetComponent<Animator>().GetBool("open"));
        Assert.Equal("sounds/appear", exit.GetComponent<AudioSource>().played[0].name);
        PlayerLoop.Step(10);
        // Ten frames on, the camera's music volume must be below 1.
        Assert.True(Camera.main.GetComponent<AudioSource>().volume < 1);
        Assert.False(end.finished);

        // One more step after finished turns true, the end sound must be second in the played list
        // and the menu panel must be active. Player0 must then stay put for 20 frames, even though
        // its key is still held.
        for (int i = 0; i < 300 && !end.finished; i++) PlayerLoop.Step();
        PlayerLoop.Step();
        Assert.Equal("sounds/end", exit.GetComponent<AudioSource>().played[1].name);
        Assert.True(panel.activeSelf);
        Vector3 at = GameObject.Find("Player0").transform.position;
        PlayerLoop.Step(20);
        Assert.Equal(at, GameObject.Find("Player0").transform.position);
    }

    [Fact]
    public void PlayerLeavingTheExitFreesItsPlace()
    {
        Host.Fresh();
        // Builds a bare exit scene by hand: a tagged main camera with audio, ground, and a trigger
        // exit with the same renderer, animator and audio source that the Level1 exit has.
        GameObject cam = new GameObject("Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<AudioController>();
        Scenes.Box("Ground", 0, 0, 40, 1);
        GameObject exit = Scenes.Box("Exit", 5, 1.5f, 1, 2, "Default");
        exit.GetComponent<BoxCollider2D>().isTrigger = true;
        exit.AddComponent<SpriteRenderer>();
        exit.AddComponent<Animator>();
        exit.AddComponent<AudioSource>();
        EndScript end = exit.AddComponent<EndScript>();
        Scenes.Player(0, 5, 0.95f, Scenes.Keys0);
        Scenes.Player(1, 2, 0.95f, Scenes.Keys1);
        PlayerLoop.Step(5);
        Input.Press(KeyCode.RightArrow);
        Input.Press(KeyCode.D);
        // Player 0 starts at x 5 inside the exit and player 1 starts at x 2. Both walk right until
        // slot 1 of entereds is filled. By then player 0 has walked out, so slot 0 must be empty
        // and the level must not be finished.
        for (int i = 0; i < 200 && end.entereds[1] == null; i++) PlayerLoop.Step();
        Input.Release(KeyCode.RightArrow);
        Input.Release(KeyCode.D);
        PlayerLoop.Step(5);
        Assert.Null(end.entereds[0]);
        Assert.False(end.finished);

        // LeftArrow alone brings player 0 back, and the level must finish within 200 frames.
        Input.Press(KeyCode.LeftArrow);
        for (int i = 0; i < 200 && !end.finished; i++) PlayerLoop.Step();
        Assert.True(end.finished);
    }

    [Fact]
    public void LevelsNavigateTheScenes()
    {
        Host.Load("Menu");
        Levels.LoadLevelNumber(0);
        Assert.Equal("Level1", Active);
        Levels.LoadNextLevel();
        Assert.Equal("Level2", Active);
        // Keeps the Level2 Levels object so that, after ReloadScene, it can be shown destroyed
        // while the active scene is still named Level2.
        Levels levels = Levels;
        Levels.ReloadScene();
        Assert.Equal("Level2", Active);
        Assert.False(levels);
        Levels.LoadCredits();
        Assert.Equal("Credits", Active);
        Levels.LoadMenu();
        Assert.Equal("Menu", Active);
        // Quitting is observed through Application.quitRequested.
        Levels.CloseGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelsGoToTheMenuAfterTheLastOrFromAnUnknownSceneAndIgnoreBadNumbers()
    {
        Host.Load("Level2");
        // After Level2, LoadNextLevel must go to Menu. From an unknown scene named Nowhere it must
        // also fall back to Menu.
        Levels.LoadNextLevel();
        Assert.Equal("Menu", Active);
        SceneManager.LoadScene("Nowhere", new LoadSceneParameters(LoadSceneMode.Single));
        Levels.LoadNextLevel();
        Assert.Equal("Menu", Active);

        Levels levels = Levels;
        // Numbers 2 and -1 must be ignored. LoadMenu while in Menu and LoadCredits while in
        // Credits must not reload, so the same Levels object stays alive.
        levels.LoadLevelNumber(2);
        levels.LoadLevelNumber(-1);
        levels.LoadMenu();
        Assert.True(levels);
        SceneManager.LoadScene("Credits", new LoadSceneParameters(LoadSceneMode.Single));
        levels = Levels;
        levels.LoadCredits();
        Assert.True(levels);
    }

    [Fact]
    public void EscapeGoesToTheMenuAndReturnReloads()
    {
        Host.Load("Level2");
        PlayerLoop.Step();
        Levels levels = Levels;
        // Return held for one frame must reload Level2, which destroys the old Levels object.
        Host.Hold(KeyCode.Return, 1);
        PlayerLoop.Step();
        Assert.Equal("Level2", Active);
        Assert.False(levels);

        PlayerLoop.Step();
        // Escape held for one frame must go to Menu.
        Host.Hold(KeyCode.Escape, 1);
        PlayerLoop.Step();
        Assert.Equal("Menu", Active);
    }
}
