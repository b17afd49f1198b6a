/*
 * Each LateUpdate pins the object onto its parent, then rounds its world position to whole units.
 */
using UnityEngine;

public class CamPosFix : MonoBehaviour {
	private void LateUpdate () {
		transform.localPosition = new Vector3(0f, 0f, 0f);
		transform.position = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z));
	}
}
