/*
 * At Awake, assigns a random sprite from clutters, but only where Perlin noise sampled at five
 * times the object's position exceeds 0.5. Clutter therefore appears in noise-shaped patches.
 */
using UnityEngine;

public class ClutterRandomizer : MonoBehaviour
{
    float perlinCutoff = 0.5f;
    public Sprite[] clutters;

    void Awake()
    {
        float v = Mathf.PerlinNoise(transform.position.x * 5f, transform.position.y * 5f);
        if (v > perlinCutoff)
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null && clutters.Length != 0)
            {
                sr.sprite = clutters[Random.Range(0, clutters.Length)];
            }
        }
    }
}
