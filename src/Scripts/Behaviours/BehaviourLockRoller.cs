/*
 * Shows one digit of a combination lock as a sprite. Each click steps the digit through 0 to 5,
 * and the digit is stored in GameState under the object's name.
 */
using UnityEngine;

public class BehaviourLockRoller : MonoBehaviour, IHandleEvents
{
	/// <summary>
	/// Static, so the six sprites load once and every roller shares them, and index n shows sprite
	/// combonumbers(n+1).
	/// </summary>
	static Sprite[] numbers;
	public int Number
	{
		get
		{
			int n = GameState.GetNumber(gameObject.name);
			// A stored value outside 0–5 reads as 0.
			if(n < 0 || n > 5) n = 0;
			return n;
		}
		private set
		{
			// Wraps both ways, for example 5 then Number++ gives 6 and stores 0, and -1 stores 5.
			if(value > 5) value = 0;
			if(value < 0) value = 5;
			GameState.SetNumber(gameObject.name, value);
			spriteRenderer.sprite = numbers[value];
		}
	}

	SpriteRenderer spriteRenderer;

	void Start()
	{
		if(numbers == null)
		{
			numbers = new Sprite[]
			{
				Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers1"),
				Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers2"),
				Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers3"),
				Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers4"),
				Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers5"),
				Resources.Load<Sprite>("Graphics/City/Closeups/combonumbers6")
			};
		}

		spriteRenderer = GetComponent<SpriteRenderer>();
		Number = Number; // update sprite to current number
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Click")
		{
			Number ++;
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
