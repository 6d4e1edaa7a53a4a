/*
 * Marks the parent enemy active for 3 seconds after each Show call and switches on its gravity;
 * the far-past start value keeps it inactive until it is first shown.
 */
using UnityEngine;

public class VihuTriggerScript : MonoBehaviour, InformShow {

    public float lastsee;
    private bool activ;
    private bool onground;
    private float lastcolltime;

    private void Awake() {
        lastsee = -100000;
    }

    public void Show() {
        lastsee = Time.time;
    }

    public void FixedUpdate() {
        if(Time.time - lastsee < 3) {
            transform.parent.GetComponent<Rigidbody2D>().gravityScale = 1;
            transform.parent.GetComponent<VihuScript>().activ = true;
        }
        else {
            transform.parent.GetComponent<VihuScript>().activ = false;
        }
    }
}
