using UnityEngine;

/// <summary>
/// Destroys the "Music" object, then loads "Intro" on the eleventh Update, counting frames rather
/// than seconds.
/// </summary>
public class PreTitle : MonoBehaviour {

	private int timer;

	void Awake () {
		Destroy (GameObject.Find("Music"));
	}

	void Update () {
		timer++;
		if (timer > 10) {
			Application.LoadLevel ("Intro");
		}
	}
}
