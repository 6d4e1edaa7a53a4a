/*
 * Fades the parent's sprites in while Show keeps being called and out once the calls stop,
 * enabling the collider only while active. Show only records the time. FixedUpdate raises status
 * by 0.05 per step if the last call is under 0.05 s old, and otherwise lowers it by 0.015. It then
 * writes status as the alpha of every sprite under the parent.
 */
using UnityEngine;

public class InformShowScript : MonoBehaviour, InformShow
{
    public float lastinformed;
    public float status;
    public bool active;
    private float gamestarttime;


    SpriteRenderer[] renderers;
    Color[] originalColors;

    public void Awake()
    {
        gamestarttime = Time.time;
        lastinformed = Time.time;
        if (active) status = 1.0f;
        else status = 0.0f;

        // GetComponentsInChildren on the parent includes the parent and its siblings. Their colors
        // are saved so that only alpha is overwritten later.
        renderers = transform.parent.GetComponentsInChildren<SpriteRenderer>();
        originalColors = new Color[renderers.Length];
        for (int i = 0; i < renderers.Length; i++)
        {
            originalColors[i] = renderers[i].color;
        }
    }

    // Informs the target that it should show
    public void Show()
    {
        lastinformed = Time.time;
        // for some reason it needs time
        if (Time.time - gamestarttime < 0.1)
        {
            // A call within 0.1 s of Awake makes the object start fully visible and solid instead
            // of fading in.
            active = true;
            status = 1.0f;
        }
    }

    public void FixedUpdate()
    {
        if (Time.time - lastinformed < 0.05f)
            status = Mathf.MoveTowards(status, 1f, 0.05f);
        else
            status = Mathf.MoveTowards(status, 0f, 0.015f);

        // active turns off only at status 0 and on only at status 1. Between those values it keeps
        // its last state, so a fading object stays solid until it is fully transparent.
        if (active && status <= 0f)
        {
            active = false;
        }
        if (!active && status >= 1f)
            active = true;

        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].color = new Color(originalColors[i].r, originalColors[i].g,
                originalColors[i].b, status);
        }

        if (active)
            GetComponent<Collider2D>().enabled = true;
        else
            GetComponent<Collider2D>().enabled = false;
    }
}
