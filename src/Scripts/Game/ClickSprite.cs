using UnityEngine;

// A button sprite that shows normal, hover or pressed.
public class ClickSprite : MonoBehaviour
{
	public Sprite normal, hover, pressed;
	public bool ForceHover;
	public bool ForcePress;

	private SpriteRenderer spriteRenderer;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		spriteRenderer.sprite = ForceHover ? (ForcePress ? pressed : hover) : normal;
	}
}
