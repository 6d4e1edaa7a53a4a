/*
 * Every physics step, colliders on the named layer within myRadius make the first child of their
 * parent receive Show, and child 0 is scaled to match the radius.
 */
using UnityEngine;

public class ShowerScript : MonoBehaviour {

    public string myLayer;
    private LayerMask myLay;
    public float myRadius;

    public void Awake() {
        myLay = 1 << LayerMask.NameToLayer(myLayer);
    }

    public void FixedUpdate() {
        Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position, myRadius, myLay);

        foreach(Collider2D c in colls) {
            InformShow target = null;
            if(c.transform.parent != null && c.transform.parent.childCount > 0) target = c.transform.parent.GetChild(0).GetComponent<InformShow>();

            if(target != null) target.Show();
        }

        transform.GetChild(0).transform.localScale = new Vector3(myRadius*2/5, myRadius*2/5, 1);
    }

    public void GrowCircle() {
        // Grows by 15 percent per call, e.g. 4 to 4.6.
        myRadius *= 1.15f;
    }
}
