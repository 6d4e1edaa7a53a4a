/*
 * An exit that stays hidden until no object tagged Collectable remains, then shows itself,
 * triggers its open animation, plays a sound and fades the camera music out and back in. Its
 * triggers record which players stand inside, indexed by playernumber. Once both players are
 * inside and no collectables remain, each player's LevelEnded runs once and the time is stored.
 * GameMenu watches the finished flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndScript : MonoBehaviour
{
    public PlayerScript2[] entereds;
    public bool finished;
    public float finishedat;

    bool appeared;

    public AudioClip myendclip;
    public AudioClip myappearclip;


    private void Awake()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        // Two slots, so playernumber must be 0 or 1.
        entereds = new PlayerScript2[2];
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerScript2 ps = collision.gameObject.GetComponent<PlayerScript2>();
        if (ps != null)
        {
            entereds[ps.playernumber] = ps;
        }
    }

    public void FixedUpdate()
    {
        // Searches the scene every physics step. Taking a collectable clears its tag, which is
        // what lowers this count.
        bool collectables = GameObject.FindGameObjectsWithTag("Collectable").Length != 0;

        if (!appeared && !collectables)
        {
            GetComponent<SpriteRenderer>().enabled = true;
            GetComponent<Animator>().SetTrigger("open");
            appeared = true;
            GetComponent<AudioSource>().PlayOneShot(myappearclip);
            Camera.main.GetComponent<AudioController>().FadeOut(true);
        }

        if (entereds[0] != null &&
            entereds[1] != null &&
            !collectables &&
            !finished)
        {
            foreach (PlayerScript2 ps in entereds)
            {
                ps.LevelEnded();
            }
            // This flag stops the finishing block from running again on later steps.
            finished = true;
            finishedat = Time.time;
            GetComponent<AudioSource>().PlayOneShot(myendclip);
        }

    }

    public void OnGUI()
    {
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        PlayerScript2 ps = collision.gameObject.GetComponent<PlayerScript2>();
        if (ps != null)
        {
            entereds[ps.playernumber] = null;
        }
    }
}
