using UnityEngine;

/// <summary>
/// Marker component with no members or behaviour of its own.
/// </summary>
public class FlyZone : MonoBehaviour {
}
