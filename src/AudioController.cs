/*
 * Fades the attached AudioSource's volume to zero over physics steps and, if FadeOut was given
 * true, raises it back to full afterwards. FadeOut only sets flags; FixedUpdate does the fading.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    // Fading out/in
    private bool fadeout;
    private bool refadeit;
    private bool fadein;


    public void FadeOut(bool refade)
    {
        print("fade");
        fadeout = true;
        refadeit = refade;
    }


    public void FixedUpdate()
    {
        if (fadeout && GetComponent<AudioSource>().volume > 0.0f)
        {
            GetComponent<AudioSource>().volume = Mathf.MoveTowards(GetComponent<AudioSource>().volume, 0.0f, 0.01f);
        }        
        else if (fadeout)
        {
            fadeout = false;
            // The fade-in starts only after the fade-out reaches zero, so the two never run at
            // once.
            if (refadeit) fadein = true;
        }

        if (fadein && GetComponent<AudioSource>().volume < 1.0f)
        {
            // At 0.0005 per step, a fade-in from 0 takes 2000 physics steps. At Unity's default
            // 0.02 s step, that is 40 s.
            GetComponent<AudioSource>().volume = Mathf.MoveTowards(GetComponent<AudioSource>().volume, 1.0f, 0.0005f);
        }
        else if (fadein)
        {
            fadein = false;
        }
    }
}
