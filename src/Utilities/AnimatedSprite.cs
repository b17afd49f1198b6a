/*
 * Cycles a SpriteRenderer through an array of cels at a fixed frame rate. Update adds elapsed time
 * and advances one cel per frame duration, so a slow frame can skip several cels. A negative
 * maxLoops loops forever; otherwise after maxLoops wraps back to loopToFrame it holds the last
 * cel, calls Finished, optionally destroys the object and disables itself.
 */
using System;
using UnityEngine;

public class AnimatedSprite : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public int framesPerSecond = 6;
	public int maxLoops = -1;
	public bool destryOnFinish;
	public int loopToFrame;
	public Sprite[] Cels;

	private int index;
	private int loops;

	private float timer;

	public Action Finished { get; set;}

	void Awake()
	{
		if (spriteRenderer == null)
			spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// At the default 6 frames per second each cel lasts about 0.167 seconds.
	/// </summary>
	float FrameDuration { get { return 1 / (float)framesPerSecond; } }

	public Sprite CurrentCel
	{ 
		// Returns null instead of throwing when Cels is empty or the index is out of range.
		get { return Cels.Length == 0 || index >= Cels.Length ? null : Cels[index];	}
	}
	
	void Update()
	{
		timer += Time.deltaTime;

		while (timer >= FrameDuration)
		{
			timer -= FrameDuration;
			++index;

			if (index >= Cels.Length)
			{
				if (loops < maxLoops || maxLoops <0)
				{
					index = loopToFrame;
					++loops;
				}
				else 
				{
					index = Cels.Length - 1;

					if (Finished != null)
						Finished();

					if (destryOnFinish)
						GameObject.Destroy(gameObject);

					enabled = false;
					break;
				}
			}

			if (index < 0)
				index = 0;
		}

		spriteRenderer.sprite = Cels[index];
	}
}
