/*
 * Acts as a switch: when a PlayerScript2 enters its trigger, it shows the pressed sprite and sets
 * enab on every listed elevator, which starts their movement.
 */
using UnityEngine;

public class EnableElevatorsScript : MonoBehaviour
{
    public Sprite pressed;
    public GameObject[] elevators;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<PlayerScript2>())
        {
            GetComponent<SpriteRenderer>().sprite = pressed;
            foreach (GameObject e in elevators)
            {
                e.GetComponent<ElevatorScript>().enab = true;
            }
        }
    }
}
