/*
 * Plays the fall clip once and fades the music out without a fade-in. Once the clip stops playing,
 * it reloads the scene through the object tagged Levels.
 */
using UnityEngine;

public class FreeFallPlayer : MonoBehaviour
{
    private float lastplayed;
    public AudioClip myclip;
    AudioSource audio;
    bool playing = false;

    private void Awake()
    {
        audio = GetComponent<AudioSource>();
        lastplayed = -1f;
    }

    public void Play()
    {
        // lastplayed stays -1 until the first call, so later calls are ignored.
        if (lastplayed == -1)
        {
            lastplayed = Time.time;

            GetComponent<AudioSource>().PlayOneShot(myclip);
            playing = true;
            Camera.main.GetComponent<AudioController>().FadeOut(false);
        }
    }

    private void Update()
    {
        if (playing && !audio.isPlaying)
        {
            GameObject.FindGameObjectWithTag("Levels").GetComponent<Levels>().ReloadScene();
        }
    }
}
