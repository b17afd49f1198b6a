using UnityEngine;

/// <summary>
/// Places the object at its parent's position plus the camera position scaled by multiplicator,
/// plus offset, keeping its own z. With a multiplicator of 0.5, it moves half as far as the camera.
/// </summary>
public class Parallax : MonoBehaviour {
	
	public Vector2 multiplicator = new Vector2(1, 1);
	public Vector2 offset = new Vector2(1, 1);
	
	private Camera cam;
	
	void Start () {
		
	}
	
	void Update () {
		transform.position = new Vector3(transform.parent.position.x + CameraSystem.pos.x * multiplicator.x + offset.x, transform.parent.position.y + CameraSystem.pos.y * multiplicator.y + offset.y, transform.position.z);
	}
}
