using UnityEngine;

/// <summary>
/// Per-step displacement of a moving platform, added to a standing player's position.
/// </summary>
public interface Velocitor {
    // The velocity that the player will inherit when jumping off this object
    Vector3 GetVelocity();
}
