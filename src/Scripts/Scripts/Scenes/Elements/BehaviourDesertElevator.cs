/*
 * Each frame, sits at the origin when Dropsy is enabled, else 103 lower.
 */
using UnityEngine;

public class BehaviourDesertElevator : MonoBehaviour
{
	void Update ()
	{
		transform.position = new Vector3(0f, Player.Dropsy.Enabled ? 0 : -103, 5.85f);
	}
}
