/*
 * Lets a developer drive an Animator's parameters from the keyboard to try out animation states.
 * On each frame at most one released key is acted on: A flips the "inAir" bool, Q/W step the
 * horizontal speed float and Z/X the vertical one, each clamped to [-1, 1], and every new value is
 * printed.
 */
using UnityEngine;

public class AnimationTerster : MonoBehaviour
{
    private const string AIR_BOOL = "inAir";
    private const string X_SPEED_FLOAT = "xSpeed";
    private const string Y_SPEED_FLOAT = "ySpeed";
    /// <summary>
    /// Each release moves a speed by this step, so a walk of 0 becomes 0.05 after one W.
    /// </summary>
    private const float SPD_ADJ = 0.05f;

    /// <summary>
    /// Last values sent to the animator, starting at 0 and never read back from it, so the next Q/W
    /// or Z/X press overwrites whatever else set those floats.
    /// </summary>
    private float walk = 0, air = 0;

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        this.animator = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Because this is an else-if chain, when several keys are released in the same frame only
        // the first in this order counts.
        if (this.key(KeyCode.A))
        {
            // The bool is read back from the animator, so the toggle follows its current state.
            this.animator.SetBool(AIR_BOOL, !this.animator.GetBool(AIR_BOOL));
            print("Adjusted falling to " + this.animator.GetBool(AIR_BOOL));
        }
        else if (this.key(KeyCode.Q))
        {
            this.walk = Mathf.Max(this.walk - SPD_ADJ, -1);
            this.animator.SetFloat(X_SPEED_FLOAT, this.walk);
            print("Adjusted walk to " + this.walk);
        }
        else if (this.key(KeyCode.W))
        {
            this.walk = Mathf.Min(this.walk + SPD_ADJ, 1);
            this.animator.SetFloat(X_SPEED_FLOAT, this.walk);
            print("Adjusted walk to " + this.walk);
        }
        else if (this.key(KeyCode.Z))
        {
            this.air = Mathf.Max(this.air - SPD_ADJ, -1);
            this.animator.SetFloat(Y_SPEED_FLOAT, this.air);
            print("Adjusted air to " + this.air);
        }
        else if (this.key(KeyCode.X))
        {
            this.air = Mathf.Min(this.air + SPD_ADJ, 1);
            this.animator.SetFloat(Y_SPEED_FLOAT, this.air);
            print("Adjusted air to " + this.air);
        }
    }

    /// <summary>
    /// GetKeyUp is true only in the frame the key is released, so holding a key changes a value
    /// just once.
    /// </summary>
    private bool key(KeyCode key)
    {
        return Input.GetKeyUp(key);
    }
}
