/*
 * Update has an empty body, so calling it does nothing.
 */
using UnityEngine;

public class Timeout
{
	static Vector3 pp;

	static float idletime = 0.0f;

	public static void Update() {
	}

}
