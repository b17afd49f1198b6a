/*
 * Plays the pop-up for a collected item. AddItem sets the shared instance's timer to 1 and copies
 * the item's sprites. Update then grows the large sprite at the screen centre, flies it toward the
 * inventory button while it shrinks, and parks it off-screen again.
 */
using UnityEngine;

public class CollectItemAnimation : MonoBehaviour
{
	public Sprite small;
	public Sprite big;

	Transform targetIcon;
	float timer;
	SpriteRenderer spriteRenderer;
	
	private static CollectItemAnimation inst;

	void Start ()
	{
		targetIcon = GameObject.Find("BtnInventory").transform;
		spriteRenderer = GetComponent<SpriteRenderer>();
		
		inst = this;
	}

	void Update ()
	{
		if (timer < 1)
			transform.localPosition = new Vector3(0, -2000, 0);
		
		if (timer >= 1)
		{
			float d = Time.deltaTime;
			float speed = d * 4;
			float anim = d * 8;
			
			// The timer equals exactly 1 only on the first frame after AddItem, because it then
			// advances by 5 × deltaTime.
			if (timer == 1)
			{
				spriteRenderer.sprite = big;
				transform.localPosition = new Vector3(0, 0, 0);
				transform.eulerAngles = new Vector3(0, 0, 0);
				transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			}
			
			if (timer > 4)
			{
				Toolbar.openTime = 0.5f;
			}
			
			if (timer < 5)
				transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x, 1, anim), Mathf.Lerp(transform.localScale.y, 1, anim), Mathf.Lerp(transform.localScale.z, 1, anim));
			
			if (timer > 5)
			{
				transform.position = Vector3.Lerp(transform.position, new Vector3(targetIcon.position.x, targetIcon.position.y, transform.position.z), speed);
				
				// Shrinks over six timer units: at timer 8 the scale is 0.5, and at 11 it reaches
				// 0 and is held at 0.0001.
				float scale = 1 - ((timer - 5) / 6);
				if (scale <= 0) scale = 0.0001f;
				transform.localScale = new Vector3(scale, scale, scale);
			}
			
			if (timer > 12)
			{
				Toolbar.open = false;
				timer = 0;
			}
			
			// At 5 units per second, the whole run from 1 to 12 lasts about 2.2 seconds.
			timer += 5 * Time.deltaTime;
		}
	}
	
	public static void AddItem(string transformName, Transform origin)
	{
		if (GameObject.Find("Item Container") == null) return;
		
		InventoryItem item = GameObject.Find("Item Container").transform.FindChild(transformName).GetComponent<InventoryItem>();
		
		if (inst == null) return;
		
		inst.timer = 1;
		
		if (item != null)
		{
			inst.big = item.LargeSprite;
			inst.small = item.CursorSprite;
		}
	}
}
