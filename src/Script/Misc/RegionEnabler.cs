using UnityEngine;

/// <summary>
/// Each frame, activates every Selection object while the current player stands inside Collider and
/// deactivates it otherwise. EnableWhenOverlapped false inverts this.
/// </summary>
public class RegionEnabler : MonoBehaviour {
	
	public PolygonCollider2D Collider;
	public GameObject[] Selection;
	public bool EnableWhenOverlapped = true;
	
	void Awake () {
		if (Collider == null) {
			Collider = gameObject.GetComponent<PolygonCollider2D>();
		}
	}
	
	void Update () {
		foreach(GameObject go in Selection) {
			go.SetActive(Collider.OverlapPoint( Player.Current.transform.position ) == EnableWhenOverlapped);
		}
	}
}
