/*
 * Makes a collectable pulse its alpha until a PlayerScript2 touches it, then hides it and its
 * first child. Clearing the tag matters because EndScript counts objects tagged Collectable.
 */
using UnityEngine;

public class CollectableScript : MonoBehaviour
{
    Color color;
    SpriteRenderer sRenderer;
    float alphaTarget;
    bool taken;

    public AudioClip myclip;

    void Update()
    {
        // Using deltaTime as the lerp factor moves alpha by a share of the remaining gap each
        // frame, so the change slows near the target.
        sRenderer.color = new Color(color.r, color.g, color.b, Mathf.Lerp(sRenderer.color.a, alphaTarget, Time.deltaTime));
        if (Mathf.Abs(alphaTarget - sRenderer.color.a) < 0.1)
        {
            // Once alpha is within 0.1 of the target, the target flips between 0 and 1, so alpha
            // keeps swinging back and forth.
            alphaTarget = 1f - alphaTarget;
        }
    }

    public void Awake()
    {
        taken = false;
        sRenderer = GetComponent<SpriteRenderer>();
        color = sRenderer.color;
        alphaTarget = 0.0f;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!taken)
        {
            if (collision.gameObject.GetComponent<PlayerScript2>())
            {
                GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                // Without the tag, EndScript no longer counts this object as remaining.
                gameObject.tag = "Untagged";
                taken = true;
            }
        }
    }
}
