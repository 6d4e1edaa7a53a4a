/*
 * Generates short random melodies. PlayThisMany picks a rhythm as a list of waits, and Update
 * plays one note for each wait once that much time has passed. Each clip is loaded from Resources
 * by instrument, note name and phrasing. Notes usually move one index from the previous note and
 * otherwise two, and the phrasing usually repeats.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicPlayerScript : MonoBehaviour
{
    public int status;

    AudioSource aso;
    int toplay;

    float lastplayed;

    List<float> waits;

    public string[] notes;
    public string[] phrasings;
    public string instrument;
    public int waittype;
    public float volume;

    int lastnoteidx;
    int lastphrasingidx;

    public void Awake()
    {
        waits = new List<float>();
        aso = GetComponent<AudioSource>();
        lastnoteidx = -1;
        lastphrasingidx = -1;
    }

    public void PlayThisMany(int many)
    {
        // Each pattern starts with 0, so the first note plays on the next Update.
        if (waittype == 0)
        {
            int gentype = UnityEngine.Random.Range(0, 3);
            if (gentype == 0)
                waits = new List<float>(new float[] { 0f, 0.5f, 0.5f });
            else if (gentype == 1)
                waits = new List<float>(new float[] { 0f, 0.5f, 0.25f, 0.25f });
            else
                waits = new List<float>(new float[] { 0f, 0.25f, 0.25f, 0.25f, 0.25f });
        }
        // Any waittype other than 0 or 1 leaves the previous list in place.
        if (waittype == 1)
        {
            int gentype = UnityEngine.Random.Range(0, 3);
            if (gentype == 0)
                waits = new List<float>(new float[] { 0f, 0.125f, 0.125f, 0.125f, 0.125f });
            else if (gentype == 1)
                waits = new List<float>(new float[] { 0f, 0.25f, 0.0833f, 0.0833f, 0.0833f, 0.25f });
            else if (gentype == 2)
                waits = new List<float>(new float[] { 0f, 0.0833f, 0.0833f, 0.25f });

            for (int i = 0; i < waits.Count; i++)
            {
                // For example, 0.125 becomes 0.09375. Update scales the wait by 0.75 again, so
                // notes play about 0.07 s apart.
                waits[i] = waits[i] * 0.75f;
            }
        }

        toplay = waits.Count;
    }

    private string NoteToWord(int note)
    {
        return notes[note];
    }

    private AudioClip GetClip(string instrument, string note, string phrasing)
    {
        return Resources.Load<AudioClip>("sounds/" + instrument + "/" + note + "/" + phrasing);
    }

    public void Update()
    {
        // Each wait is consumed once, so notes play only while PlayThisMany has refilled the list.
        if (waits.Count > 0 && Time.time - lastplayed >= waits[0] * 0.75f)
        {
            waits.RemoveAt(0);
            lastplayed = Time.time;

            int generated = UnityEngine.Random.Range(0, notes.Length);
            // Usually steps to a neighbouring note, otherwise skips by two; where no note lies two
            // away, it steps to a neighbour.
            if (lastnoteidx != -1 && (UnityEngine.Random.Range(0, 3) != 0 || (lastnoteidx < 2 && lastnoteidx + 2 >= notes.Length)))
            {
                while (Mathf.Abs(generated - lastnoteidx) != 1)
                    generated = UnityEngine.Random.Range(0, notes.Length);
            }
            else
            {
                // With lastnoteidx at -1, the only value two away is index 1, so the first note is
                // always notes[1].
                while (Mathf.Abs(generated - lastnoteidx) != 2)
                    generated = UnityEngine.Random.Range(0, notes.Length);
            }
            lastnoteidx = generated;

            int phrasingnum = UnityEngine.Random.Range(0, phrasings.Length);
            // Two times in three the previous phrasing is kept, so the articulation changes only
            // now and then.
            if (lastphrasingidx != -1 && UnityEngine.Random.Range(0, 3) != 0)
            {
                phrasingnum = lastphrasingidx;
            }

            lastphrasingidx = phrasingnum;

            AudioClip clip = GetClip(instrument, NoteToWord(generated), phrasings[phrasingnum]);

            aso.PlayOneShot(clip, 1f);
        }
    }

    // start & stop are times, not indicies
    private AudioClip MakeSubclip(AudioClip clip, float start, float stop)
    {
        // Copies stop-start seconds of samples, starting at start seconds, into a new mono clip.
        // At 44100 Hz with start 0.5 and stop 0.75, 11025 samples are read from offset 22050.
        int frequency = clip.frequency;
        float timeLength = stop - start;
        int samplesLength = (int)(frequency * timeLength);

        AudioClip newClip = AudioClip.Create(clip.name + "-sub", samplesLength, 1, frequency, false);
        float[] data = new float[samplesLength];

        clip.GetData(data, (int)(frequency * start));

        newClip.SetData(data, 0);

        return newClip;
    }
}
