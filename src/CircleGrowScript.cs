/*
 * When an object carrying ShowerScript enters this trigger, this object calls that script's
 * GrowCircle and then destroys itself.
 */
using UnityEngine;

public class CircleGrowScript : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<ShowerScript>())
        {
            collision.gameObject.GetComponent<ShowerScript>().GrowCircle();
            Destroy(gameObject);
        }
    }
}
