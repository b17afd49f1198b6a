using UnityEngine;

/// <summary>
/// Hides this object's Renderer at Start and leaves the object itself active.
/// </summary>
public class DisableRenderer : MonoBehaviour {
    private void Start() {
        GetComponent<Renderer>().enabled = false;
    }
}
