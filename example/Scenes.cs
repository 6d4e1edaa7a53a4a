using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: builds each scene's objects when it loads, as its scene file would.
/// </summary>
public static class Scenes
{
    public static readonly KeyCode[] Keys0 = { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow };
    public static readonly KeyCode[] Keys1 = { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S };

    public static void Build(Scene scene, LoadSceneMode mode)
    {
        GameObject levels = new GameObject("Levels");
        levels.tag = "Levels";
        Levels l = levels.AddComponent<Levels>();
        l.levelNames = new[] { "Level1", "Level2" };
        l.menuSceneName = "Menu";
        l.creditSceneName = "Credits";
        if (scene.name != "Level1" && scene.name != "Level2") return;

        Box("Ground", 4, 0, 20, 1);
        PlayerScript2 p0 = Player(0, 0, 0.95f, Keys0), p1 = Player(1, 1, 0.95f, Keys1);

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<FollowScript>().followeds = new[] { p0.gameObject, p1.gameObject };
        cam.AddComponent<AudioController>();
        cam.AddComponent<AudioSource>();

        GameObject item = Box("Collectable", 4, 1, 0.5f, 0.5f, "Default");
        item.tag = "Collectable";
        item.GetComponent<BoxCollider2D>().isTrigger = true;
        item.AddComponent<SpriteRenderer>();
        item.AddComponent<CollectableScript>();
        new GameObject("Glow").AddComponent<SpriteRenderer>().transform.parent = item.transform;

        GameObject exit = Box("Exit", 8, 1.5f, 3, 2, "Default");
        exit.tag = "Finish";
        exit.GetComponent<BoxCollider2D>().isTrigger = true;
        exit.AddComponent<SpriteRenderer>();
        exit.AddComponent<Animator>();
        exit.AddComponent<AudioSource>();
        EndScript end = exit.AddComponent<EndScript>();
        end.myappearclip = Resources.Load<AudioClip>("sounds/appear");
        end.myendclip = Resources.Load<AudioClip>("sounds/end");

        GameObject panel = new GameObject("Panel");
        panel.SetActive(false);
        new GameObject("GameMenu").AddComponent<GameMenu>().panel = panel;

        GameObject bound = new GameObject("FreeFallBound");
        bound.transform.position = new Vector3(0, -5, 0);
        bound.AddComponent<AudioSource>();
        bound.AddComponent<FreeFallPlayer>().myclip = Resources.Load<AudioClip>("sounds/fall");
    }

    public static GameObject Box(string name, float x, float y, float w, float h, string layer = "Ground")
    {
        GameObject g = new GameObject(name);
        g.layer = LayerMask.NameToLayer(layer);
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return g;
    }

    // Its box fits the reach of the script's rays: the feet 0.45 below the pivot, the head 0.1 above.
    public static PlayerScript2 Player(int number, float x, float y, KeyCode[] keys)
    {
        GameObject g = new GameObject("Player" + number);
        g.tag = "Player";
        g.transform.position = new Vector3(x, y, 0);
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.5f, 0.55f);
        box.offset = new Vector2(0, -0.175f);
        g.AddComponent<Rigidbody2D>();
        new GameObject("Circle").transform.parent = g.transform;
        ShowerScript shower = g.AddComponent<ShowerScript>();
        shower.myLayer = "Show";
        shower.myRadius = 2;
        MusicPlayerScript music = g.AddComponent<MusicPlayerScript>();
        music.notes = new[] { "C", "D", "E", "F" };
        music.phrasings = new[] { "soft", "hard" };
        music.instrument = "piano";
        g.AddComponent<AudioSource>();
        new GameObject("Body").AddComponent<Animator>().transform.parent = g.transform;
        PlayerScript2 p = g.AddComponent<PlayerScript2>();
        p.playernumber = number;
        p.keys = keys;
        return p;
    }
}
