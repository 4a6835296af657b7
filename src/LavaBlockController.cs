using UnityEngine;

/// <summary>
/// Declares wave fields only and has no Unity callbacks.
/// </summary>
public class LavaBlockController : MonoBehaviour {

    Vector3 basePos;
    float offset;
    /// <summary>
    /// Private and unmarked, so the Inspector cannot change it.
    /// </summary>
    float waveInSec = 3f;
}
