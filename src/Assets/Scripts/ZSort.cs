/*
 * Sets z to y / 1000 each frame, so y 250 gives z 0.25.
 */
using UnityEngine;

public class ZSort : MonoBehaviour
{

	void LateUpdate ()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y / 1000);
	}
}
