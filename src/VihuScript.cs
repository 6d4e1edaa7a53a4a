/*
 * Moves an enemy body by forces: while activ, it is pushed toward the nearest object tagged Player
 * and, when recently touching something, makes random hops. Update flips its sprite to face its
 * horizontal motion.
 */
using UnityEngine;

public class VihuScript : MonoBehaviour {

    public bool activ;
    private bool onground;
    private float lastcolltime;

    private int flipo;

    public void Awake() {
        flipo = 1;
    }

    public void FixedUpdate() {
        onground = Time.time - lastcolltime < 0.1f;
        if(activ) {
            // At least one tagged Player is expected, since the search starts from the first one.
            GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

            Vector3 close = players[0].transform.position;
            foreach(GameObject p in players) {
                float newmag = (p.transform.position - transform.position).sqrMagnitude;
                if(newmag < (close - transform.position).sqrMagnitude) close = p.transform.position; //always take one with smaller magnitude
            }

            GetComponent<Rigidbody2D>().AddForce((close - transform.position).normalized * 5);

            // Integer Range excludes its upper bound, so this is a 1 in 10 chance per grounded
            // step; the higher hop, with a 1 in 50 chance, is tried only when this first roll
            // fails.
            if(Random.Range(0, 10) == 0 && (onground)) {
                GetComponent<Rigidbody2D>().AddForce(Vector3.up *  Random.Range(30,100) + Vector3.right * Random.Range(-100f, 100f));
            }
            else if(Random.Range(0, 50) == 0 && (onground)) { //taka hop
                GetComponent<Rigidbody2D>().AddForce(Vector3.up *  Random.Range(150,400) + Vector3.right * Random.Range(-100f, 100f));
            }
        }
    }

    public void Update() {
        if(GetComponent<Rigidbody2D>().velocity.x > 0.1f) flipo = -1;
        if(GetComponent<Rigidbody2D>().velocity.x < -0.1f) flipo = 1;
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x)*flipo, transform.localScale.y, transform.localScale.z);
    }

    
    private void OnCollisionStay2D(Collision2D collision) {
        lastcolltime = Time.time;
    }
}
