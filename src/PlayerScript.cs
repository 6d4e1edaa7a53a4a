/*
 * Moves a player with three keys. On the ground it walks by direct position steps. A timed jump
 * rises with gravity off, and free fall uses gravity plus sideways force. lastmovevector carries
 * walking momentum into the jump and into the launch velocity when gravity returns. Any ongoing
 * collision resets touchtime and ends free fall, and 0.3 s without contact while not jumping
 * starts a fall.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    // 0: Left
    // 1: Right
    // 2: Jump
    public KeyCode[] keys;

    private float jumptime;
    private bool jumping;
    private float jumpmoved;

    private float lastmovevector;

    private bool freefall;

    private float touchtime;

    private void Awake()
    {
        touchtime = Time.time;
        GetComponent<Rigidbody2D>().gravityScale = 1;
    }

    private void Update()
    {
        float dir = -1;
        bool move = false;
        if (Input.GetKey(keys[0]))
        {
            move = true;
            dir = -1;
        }
        // Right is checked last, so holding both keys moves right.
        if (Input.GetKey(keys[1]))
        {
            move = true;
            dir = 1;
        }
        if (move)
        {
            if (!jumping && !freefall)
            {
                GetComponent<Rigidbody2D>().MovePosition(transform.position + Vector3.right * dir * 0.05f);
                lastmovevector = Mathf.MoveTowards(lastmovevector, dir, 0.1f);
            }
            else if (!freefall)
            {
                // During a jump, held keys only build momentum, which drifts the rise sideways and
                // later sets the launch velocity.
                lastmovevector += dir * 0.05f;
            }
            else if (freefall)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector3.right * dir * 1f);
            }
        }
        else
        {
            // Without input, momentum decays by 0.5 per frame, so a value of 1 reaches 0 in two
            // frames.
            lastmovevector = Mathf.MoveTowards(lastmovevector, 0f, 0.5f);
        }

        // A new jump needs ground contact. Gravity is switched off so that MovePosition alone
        // drives the rise.
        if (Input.GetKeyDown(keys[2]) && !jumping && !freefall)
        {
            jumptime = Time.time;
            jumping = true;
            jumpmoved = 0;
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        if (Input.GetKeyUp(keys[2]) && jumping)
        {
            CancelJump();
        }
    }

    private void CancelJump()
    {
        jumping = false;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        freefall = true;
        // The launch keeps only sideways speed: a momentum of 1 gives 0.25 units/s horizontally
        // and zero vertical velocity.
        GetComponent<Rigidbody2D>().velocity = Vector3.right * lastmovevector * 0.25f;
    }

    private void FixedUpdate()
    {
        // Walking off a ledge starts a fall 0.3 s after the last contact, carrying the walking
        // momentum.
        if (!jumping && Time.time - touchtime > 0.3f && !freefall)
        {
            freefall = true;
            GetComponent<Rigidbody2D>().velocity = Vector3.right * lastmovevector * 0.25f;
            GetComponent<Rigidbody2D>().gravityScale = 1;
        }

        if (jumping)
        {
            if (Time.time - jumptime > 0.5f)
            {
                CancelJump();
            }
            else
            {
                // Each step rises 0.2/(1+2*jumpmoved): 0.2, then about 0.14, then 0.11, so the
                // rise slows; after 0.5 s the jump ends.
                if (jumpmoved < 20f)
                {
                    // jumpmoved grows by 0.2 per step, so the 20 limit would take 100 steps. At
                    // the default 0.02 s step, the 0.5 s timer ends the jump after about 25 steps.
                    float jumpamt = 0.2f;
                    GetComponent<Rigidbody2D>().MovePosition(transform.position + Vector3.up * jumpamt / (1 + jumpmoved * 2 ) + lastmovevector * Vector3.right * 0.01f);
                    jumpmoved += jumpamt;
                }
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Any collision, including walls and ceilings, counts as contact.
        touchtime = Time.time;
        freefall = false;
    }
}
