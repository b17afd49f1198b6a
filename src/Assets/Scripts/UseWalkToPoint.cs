using UnityEngine;

// The spot a hotspot is walked to (its child "WalkToPoint", else the hotspot itself) and the facing on arrival.
public class UseWalkToPoint : MonoBehaviour
{
	public static UseWalkToPoint lastUsed;
	public Directions arrivalFacing = Directions.None;

	public Transform Point
	{
		get { return transform.FindChild("WalkToPoint") ?? transform; }
	}
}
