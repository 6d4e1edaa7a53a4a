using UnityEngine;

/// <summary>
/// Per-step displacement of a moving platform, added to a standing player's position.
/// </summary>
public interface Velocitor {
    Vector3 GetVelocity();
}
