/*
 * Keeps an object at a fixed offset from a screen edge or corner as CameraSystem.Aperture changes.
 * Start turns the authored local position into an offset from a fixed reference anchor, and Update
 * adds that offset back to the live anchor every frame; an axis set to None is left untouched.
 */
using UnityEngine;

public class ScreenEdgeSnap : MonoBehaviour {

	public enum HorizontalAnchor { Left, Center, Right, None }
	public enum VerticalAnchor { Top, Center, Bottom, None }

	public HorizontalAnchor horizontalAnchor;
	public VerticalAnchor verticalAnchor;

	float x, y;

	float AnchorX {
		get {
			return (horizontalAnchor == HorizontalAnchor.Left) ? -CameraSystem.Aperture.x :
				   (horizontalAnchor == HorizontalAnchor.Right) ? CameraSystem.Aperture.x : 0f;
		}
	}

	float AnchorY {
		get {
			return (verticalAnchor == VerticalAnchor.Top) ? CameraSystem.Aperture.y :
				   (verticalAnchor == VerticalAnchor.Bottom) ? -CameraSystem.Aperture.y : 0f;
		}
	}

	void Start() {
		var ax = (horizontalAnchor == HorizontalAnchor.Left) ? -160 :
				 (horizontalAnchor == HorizontalAnchor.Right) ? 160 : 0;
		var ay = (verticalAnchor == VerticalAnchor.Top) ? 90 :
				 (verticalAnchor == VerticalAnchor.Bottom) ? -90 : 0;
		// Example: with a Left anchor at local x -150, x is stored as 10, so Update places the
		// object at -Aperture.x + 10.
		x = transform.localPosition.x - ax;
		y = transform.localPosition.y - ay;
	}

	void Update () {
		transform.localPosition = new Vector3(
			(horizontalAnchor == HorizontalAnchor.None) ? transform.localPosition.x : (AnchorX + x),
			(verticalAnchor == VerticalAnchor.None) ? transform.localPosition.y : (AnchorY + y),
			transform.localPosition.z
		);
	}
}
