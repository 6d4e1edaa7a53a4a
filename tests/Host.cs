using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part, as a scene file and the players would do it.
static class Host
{
    public static readonly KeyCode[] Keys0 = { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow };
    public static readonly KeyCode[] Keys1 = { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S };

    // A new, empty scene with no key held.
    public static void Fresh()
    {
        SceneManager.LoadScene("Test", new LoadSceneParameters(LoadSceneMode.Single));
        foreach (KeyCode k in Enum.GetValues<KeyCode>()) Input.Release(k);
        PlayerLoop.Step();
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
