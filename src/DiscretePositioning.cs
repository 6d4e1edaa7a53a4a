/*
 * While in the editor and not playing, snaps the object's x and y each frame to a grid whose
 * spacing is mod and whose offset is phase.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DiscretePositioning : MonoBehaviour
{
    public bool enab;
    public Vector2 phase;
    public Vector2 mod;

    void Update()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            if (mod.x == 0 || mod.y == 0) return;

            Vector3 v = new Vector3(transform.position.x - phase.x, transform.position.y - phase.y, transform.position.z);

            // For example, with mod 0.5, phase 0.1 and x 1.33, v.x is 1.23. 1.23/0.5 = 2.46 rounds
            // to 2, giving 1.0 + 0.1 = 1.1.
            Vector3 newV = new Vector3(Mathf.Round(v.x / mod.x) * mod.x + phase.x,
                                       Mathf.Round(v.y / mod.y) * mod.y + phase.y, v.z);
            transform.position = newV;
        }
    }
}
