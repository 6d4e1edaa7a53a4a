/*
 * Moves a Rigidbody2D back and forth along a list of waypoint objects and pauses delayBeforeMove
 * seconds at each one. It reports its last step through GetVelocity. FixedUpdate moves the body
 * and advances the index, and Update counts down the pause and then allows movement again. enab
 * gates all motion and is set from outside by EnableElevatorsScript.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElevatorScript : MonoBehaviour, Velocitor
{
    // A list of the positions. Position[0] should be equal to the object
    public List<GameObject> positions;
    public bool enab;

    private Vector3 offset;
    private Vector3 lastmove;

    public float speed; // Speed in units per physics step

    private float currentDelay;
    public float delayBeforeMove;

    private bool nextPoint;

    private int curridx;

    public void Awake()
    {
        // A zero speed in the inspector falls back to 0.02 units per step.
        if (speed == 0) speed = 0.02f;

        // Replaces the first waypoint with a new object at its position, so the starting point
        // stays fixed once the elevator moves, even if the original entry is the elevator itself.
        GameObject zero = new GameObject();
        zero.transform.position = positions[0].transform.position;
        positions[0] = zero;

        // The offset is added to every waypoint, so the body keeps its starting displacement from
        // waypoint 0 along the whole path.
        offset = transform.position - positions[0].transform.position;
        currentDelay = delayBeforeMove;
        nextPoint = true;
    }

    private void FixedUpdate()
    {
        // Cleared each step, so GetVelocity returns zero while the elevator is paused, disabled or
        // short of waypoints.
        lastmove = Vector3.zero;
        if (positions.Count < 2) return;
        if (!nextPoint) return;

        if (enab)
        {
            // Current next point to go to
            int ncidx = curridx;
            // curridx runs from 0 to 2*Count-3 for a ping-pong route, and indices past the end
            // mirror back. With 3 points, index 3 maps to 6-3-2 = 1, so the order is 0,1,2,1.
            if (!(ncidx < positions.Count))
            {
                ncidx = 2 * positions.Count - ncidx - 2;
            }
            Vector3 point = positions[ncidx].transform.position + offset;
            // Then move towards the next point

            // Calculate a new position
            Vector3 normDiff = (point - transform.position).normalized;
            // Dividing speed by the larger axis component lets the dominant axis advance by speed
            // each step. On a 45 degree path, max is about 0.707, so the step is about 1.41 times
            // speed.
            float max = Mathf.Max(Mathf.Abs(normDiff.x), Mathf.Abs(normDiff.y));

            Vector3 oldpos = transform.position;

            Vector3 nextPos = Vector3.MoveTowards(transform.position,
                                                  point,
                                                  speed / max);

            // Move position
            GetComponent<Rigidbody2D>().MovePosition(nextPos);
            lastmove = nextPos - oldpos;

            // If we're there, switch to the next point
            if (Vector2.Distance(transform.position, point) < 0.1f)
            {
                // Arrival counts once the body is within 0.1 units of the point.
                curridx += 1;
                if (curridx >= (positions.Count * 2 - 2))
                {
                    curridx = 0;
                }

                currentDelay = delayBeforeMove;
                // With no delay, movement continues on the same step; otherwise it halts until
                // Update's countdown passes zero.
                if (delayBeforeMove > 0f) nextPoint = false;
            }
        }
    }

    void Update()
    {
        if (currentDelay > 0f)
        {
            currentDelay -= Time.deltaTime;
            if (currentDelay <= 0f) nextPoint = true;
        }
    }

    public Vector3 GetVelocity()
    {
        return lastmove;
    }
}
