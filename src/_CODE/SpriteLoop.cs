/*
 * Cycles a looping sprite array onto its renderer, one cel per Framerate seconds scaled by speed.
 */
using UnityEngine;

[System.Serializable]
public class SpriteLoop {
	public Sprite[] cels;
	public float speed = 1f;
	private int index;
	private float timer;

	public static float Framerate = 0.085f;

	[System.NonSerialized]
	public Transform transform;
	[System.NonSerialized]
	public SpriteRenderer renderer;

	public Sprite Cel {
		get {
			return cels.Length == 0 || index >= cels.Length ? null : cels[index];
		}
	}

	public void Update () {
		timer += Time.deltaTime * speed;
		// The loop catches up several cels after a long frame.
		while(timer >= Framerate) {
			timer -= Framerate;
			index++;
			if(index >= cels.Length) {
				index = 0;
			}
		}
		renderer.sprite = Cel;
	}
}
