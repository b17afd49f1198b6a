using UnityEngine;

// The spot a hotspot is walked to (the point the scene gives it, else its child "WalkToPoint", else the hotspot
// itself) and the facing on arrival.
public class UseWalkToPoint : MonoBehaviour
{
	public static UseWalkToPoint lastUsed;
	/// <summary>
	/// None means no final turn on arrival.
	/// </summary>
	public Directions arrivalFacing = Directions.None;
	public Transform point;

	public Transform Point
	{
		// Order: the assigned point, then a child named "WalkToPoint", then this transform.
		get { return point != null ? point : transform.FindChild("WalkToPoint") ?? transform; }
	}
}
