/*
 * Eases this object each frame toward the average position of the followed objects, at z -1, and
 * snaps onto that point once within 0.05 units.
 */
using UnityEngine;

public class FollowScript : MonoBehaviour
{
    public GameObject[] followeds;

    void Update()
    {
        Vector3 c = Vector3.zero;
        float minx = 1000000f;
        float miny = 1000000f;
        float maxx = -1000000f;
        float maxy = -1000000f;
        for (int i = 0; i < followeds.Length; i++)
        {
            c += followeds[i].transform.position;
            minx = Mathf.Min(minx, followeds[i].transform.position.x);
            maxx = Mathf.Max(maxx, followeds[i].transform.position.x);
            miny = Mathf.Min(miny, followeds[i].transform.position.y);
            maxy = Mathf.Max(maxy, followeds[i].transform.position.y);
        }
        c /= followeds.Length;
        c = new Vector3(c.x, c.y, -1f);

        // A lerp by deltaTime closes about deltaTime's share of the gap each frame, for example
        // about 1.7% at 60 fps, so the motion slows near the target.
        transform.position = Vector3.Lerp(transform.position, c, Time.deltaTime);
        if (Vector3.Distance(transform.position, c) < 0.05f)
        {
            transform.position = c;
        }
    }
}
