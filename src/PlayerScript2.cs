/*
 * Drives a 2D platformer character from four configurable keys. Update reads input each frame,
 * eases a horizontal speed value and starts jumps. FixedUpdate moves the Rigidbody2D by position,
 * runs the jump rise and the gravity-like fall, probes for walls with raycasts and feeds the
 * Animator. OnCollisionStay2D marks ground contact with downward raycasts, which cancels the fall
 * and refreshes touchtime; without that refresh, FixedUpdate drops the player into free fall after
 * 0.1 s. The motion state is the pair of flags jumping and freefall, switched by Jump, FreeFall
 * and CancelFall.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript2 : MonoBehaviour {

    /// <summary>
    /// Index 0 moves left, 1 moves right, 2 jumps and 3 toggles the ShowerScript radius, so at
    /// least four entries are read every frame.
    /// </summary>
    public KeyCode[] keys;

    private float jumptime;
    private bool jumping = false;
    private float jumpmoved = 0f;
    private float lastmovevector = 0;
    private int jumpdir = 0;
    private bool freefall = false;
    private float touchtime;
    private float fallspeed;
    private int dir = 0;
    public int playernumber;
    public GameObject currentground; //ground that player is currently on
    private bool currentlyonground = false;
    private List<float> lastys;
    private bool leftground;
    private bool rightground;
    private Animator animator;
    private bool gotsthemanims;
    private GameObject freefallbound;
    private bool dead;
    public AudioClip deadsound;
    private bool movementstartedfromzero;
    private float movementstartfromzerotime;
    private bool stopped;
    private float lastactualxspeed;
    private float downingnorm;
    private bool inair;
    private bool justjump;
    private bool finished;

    private void Awake() {
        lastmovevector = 0;
        freefallbound = GameObject.Find("FreeFallBound");
        touchtime = Time.time;
        Animator[] anis = transform.GetComponentsInChildren<Animator>();
        if(anis.Length == 1) {
            animator = anis[0];
            gotsthemanims = true;
        }
    }

    public void LevelEnded() {
        finished = true;
    }

    private void Update() {
        if(finished) {
            dir = 0;
        }   
        else {
            bool holding = false;
            if(Input.GetKey(keys[0])) {
                holding = true;
                dir = -1;
                if((freefall || jumping) && leftground) dir = 0;
            }
            else if(Input.GetKey(keys[1])) {
                holding = true;
                dir = 1;
                if((freefall || jumping) && rightground) dir = 0;
            }
            else {
                dir = 0;
            }



            // stopped is set by FixedUpdate once the body is fully at rest, so the first press
            // after that starts the 0.6 s ground acceleration ramp.
            if(dir != 0 && stopped) {
                stopped = false;
                movementstartedfromzero = true;
                movementstartfromzerotime = Time.time;
            }

            if(Time.time - jumptime > 0.25f) {
                if(dir != 0 && jumpdir != 0 && dir != jumpdir) {
                    jumpdir = 0;
                }
            }

            // This runs once per rendered frame: on the ground the value needs 100 frames to go
            // from 0 to 5, in the air only 20.
            if(holding) {
                if(!jumping && !freefall) {
                    lastmovevector = Mathf.MoveTowards(lastmovevector, dir*5, 0.05f);
                }
                else {
                    lastmovevector = Mathf.MoveTowards(lastmovevector, dir*5, 0.25f);
                }
            }
            else {
                lastmovevector = Mathf.MoveTowards(lastmovevector, 0, 0.05f);
            }
            



            // A jump is accepted from the ground, or during free fall if ground was touched less
            // than 0.3 s ago and the last jump began more than 0.3 s ago, which gives a short
            // grace window after walking off a ledge.
            if((Input.GetKeyDown(keys[2]) || justjump) && !jumping && (!freefall || (freefall && Time.time - touchtime < 0.3f && Time.time - jumptime > 0.3f))) {
                Jump();
            }
            
            // Releasing jump early ends the rise, so a short tap gives a lower jump.
            if(Input.GetKeyUp(keys[2]) && jumping) {
                FreeFall();
            }


            if(Input.GetKeyDown(keys[3])) {
                float newrad = GetComponent<ShowerScript>().myRadius;
                // Only the exact values 4 and 2 are swapped; any other radius, such as one changed
                // by GrowCircle, is left as it is.
                if(Mathf.Abs(newrad - 4f) < 0.001f) newrad = 2f;
                else if(Mathf.Abs(newrad - 2f) < 0.001f) newrad = 4f;

                GetComponent<ShowerScript>().myRadius = newrad;
            }
        }
    }

    void Jump() {
        if(rightground && !leftground && !currentlyonground) {
            jumpdir = -1;
        }
        else if(leftground && !rightground && !currentlyonground) {
            jumpdir = 1;
        }
        else jumpdir = 0;

        freefall = false;
        jumptime = Time.time;
        jumping = true;
        jumpmoved = 0; //jump amount, not time!
        currentground = null;
        currentlyonground = false;

        GetComponent<MusicPlayerScript>().PlayThisMany(3);
    }

    void FreeFall() {
        lastys = new List<float>();
        jumping = false;
        freefall = true;
        fallspeed = 0;
        currentground = null;
        currentlyonground = false;
    }

    /// <summary>
    /// Called on every ground contact; touchtime must be refreshed here or FixedUpdate would drop
    /// the player into free fall again after 0.1 s.
    /// </summary>
    void CancelFall() {
        touchtime = Time.time;
        freefall = false;
    }

    private void FixedUpdate() {
        if(dir == 0 && lastmovevector == 0 && !freefall && !jumping) {
            stopped = true;
            movementstartedfromzero = false;
        }

        // Falling below FreeFallBound triggers the death once, since dead then stays true and
        // later steps go on through the normal branch.
        if(!dead && freefallbound != null &&  transform.position.y < freefallbound.transform.position.y) {
            dead = true;
            freefallbound.GetComponent<FreeFallPlayer>().Play();
            freefall = true;
        }
        else {
            
          

            leftground = false;
            for(float f = -0.4f; f <= 0.05f; f += 0.05f) {
                if(Physics2D.Raycast(transform.position + Vector3.up * f, Vector3.left, 0.28f, 1<<LayerMask.NameToLayer("Ground"))) {
                    leftground = true;
                }
            }

            rightground = false;
            for(float f = -0.4f; f <= 0.05f; f += 0.05f) {
                if(Physics2D.Raycast(transform.position + Vector3.up * f, Vector3.right, 0.28f, 1<<LayerMask.NameToLayer("Ground"))) {
                    rightground = true;
                }
            }

            Vector3 vele = Vector3.zero;
            if(!freefall && currentground) vele = currentground.GetComponent<Velocitor>().GetVelocity();


            if(!jumping && !freefall) {
                float toadd = dir*5;
                // Ramp example: 0.3 s after starting from rest, toadd is dir*5*0.3/0.6 = 2.5,
                // which moves 0.025 units per step.
                if(movementstartedfromzero && Time.time - movementstartfromzerotime < 0.6f) toadd = dir*5 * (Time.time - movementstartfromzerotime) / 0.6f;
                lastactualxspeed = toadd;
                // Caps the eased value at the speed actually used, so leaving the ground carries
                // no more sideways speed than the ramp gave.
                if(Mathf.Abs(lastmovevector) > Mathf.Abs(lastactualxspeed)) lastmovevector = lastactualxspeed;
                GetComponent<Rigidbody2D>().MovePosition(transform.position + Vector3.right * toadd * 0.01f + vele);
            }

        
        
            // Without a ground contact in the last 0.1 s, a grounded player starts falling, which
            // is how walking off an edge works.
            if(!jumping && Time.time - touchtime > 0.1f && !freefall) {
                FreeFall();
            }

            if((jumping || freefall) && leftground && Mathf.Sign(lastmovevector) < 0) lastmovevector = 0;
            if((jumping || freefall) && rightground && Mathf.Sign(lastmovevector) > 0) lastmovevector = 0;

            float summ = 0;

            downingnorm = 0;
            if(jumping || freefall){
                // The rise lasts at most 0.5 s; at 50 fixed steps per second that is 25 steps, by
                // which point jumpmoved is 5 and the per-step rise has shrunk to 0.6 of its start
                // value, long before jumpmoved reaches 40.
                if(jumping && Time.time - jumptime > 0.5f) {
                    FreeFall();
                }
                else if(jumping) {
                    if(jumpmoved < 40f) {
                        float jump_power = 0.2f; //base jump power
                        // Rise per step shrinks linearly: 0.0909 at the start,
                        // 0.0909*(1-0.16)=0.076 after 10 steps.
                        summ = jump_power/ 2.2f * (1 - jumpmoved * 0.08f);
                        downingnorm = summ / (jump_power/2.2f);
                        GetComponent<Rigidbody2D>().MovePosition(transform.position + Vector3.up * summ + lastmovevector * Vector3.right* 0.01f);
                        jumpmoved += jump_power;
                    }
                }
                else if(freefall) {
                    // Gravity-like acceleration adds 0.003 per step and reaches the 0.07 cap on
                    // the 24th step.
                    fallspeed += 0.003f;
                    if(fallspeed > 0.07f) fallspeed = 0.07f;
                    lastys.Add(transform.position.y);
                    if(lastys.Count > 5) lastys.RemoveAt(0);

                    summ = -fallspeed;
                    downingnorm = summ / 0.07f;
                    GetComponent<Rigidbody2D>().MovePosition(transform.position + Vector3.up * summ + lastmovevector * Vector3.right* 0.01f);
                    // Once the fall is faster than 0.025 (from the 9th step), a drop over the last
                    // four steps smaller than two steps' worth means something is holding the body
                    // up, so the fall is cancelled.
                    if(fallspeed > 0.025f && lastys.Count == 5) {
                        if(lastys[0] - lastys[4] < fallspeed*2) {
                            CancelFall();
                        }
                    }
                }
            }

            if(gotsthemanims) {
                animator.SetBool("inAir", !currentlyonground && Mathf.Abs(downingnorm) > 0.07f );
                inair = !currentlyonground && Mathf.Abs(downingnorm) > 0.07f;
                if(!freefall && !jumping) animator.SetFloat("xSpeed", lastactualxspeed);
                else animator.SetFloat("xSpeed", dir);
                
                if(Mathf.Abs(downingnorm) > 0.07f) {
                    float toset = downingnorm;
                    if(toset > 0) toset = 1;
                    animator.SetFloat("ySpeed", toset);
                }
                else animator.SetFloat("ySpeed", 0);
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collision) {
        // Straight down plus two rays tilted slightly left and right, each 0.5 long, so ground is
        // still found slightly to either side of the pivot.
        Vector3[] dirs = new Vector3[] {Vector2.down, new Vector2(-0.075f, -1f), new Vector2(0.075f, -1f)};

        List<RaycastHit2D> rayes = new List<RaycastHit2D>();

        foreach(Vector3 v in dirs) rayes.Add(Physics2D.Raycast(transform.position, v, 0.5f,  (1<<LayerMask.NameToLayer("Ground"))));

        foreach(RaycastHit2D h in rayes) { 
            if(!h) continue;
            // A dot product of 0.5 is cos 60 degrees, so surfaces tilted more than 60 degrees from
            // flat are skipped.
            if(Vector2.Dot(h.normal, Vector2.up) < 0.5f) continue; //ei ole sellainen pinta, minkä päällä voi seisoa
            CancelFall();
            currentlyonground = true;

            //Check for moving ground!
            if(h.collider.gameObject.GetComponent<Velocitor>() != null) currentground = h.collider.gameObject;
        }
        

        if(jumping) { //hitting your head to ground? stop
            RaycastHit2D rh = Physics2D.Raycast(transform.position, Vector2.up, 0.15f, (1<<LayerMask.NameToLayer("Ground")));
            RaycastHit2D rh2 = Physics2D.Raycast(transform.position, Vector2.up + Vector2.right*0.05f, 0.15f,  (1<<LayerMask.NameToLayer("Ground")));
            RaycastHit2D rh3 = Physics2D.Raycast(transform.position, Vector2.up - Vector2.right*0.05f, 0.15f,  (1<<LayerMask.NameToLayer("Ground")));
            if(rh || rh2 || rh3) {
                FreeFall();
            }
        }
    }

    private void OnGUI() {
    }
}
