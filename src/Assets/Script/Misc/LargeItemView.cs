/*
 * Shows the large sprite of the inventory item under the UI cursor. It grows toward scale 1 while
 * hovered and shrinks toward 0 otherwise. The last sprite is kept while shrinking.
 */
using UnityEngine;

public class LargeItemView : MonoBehaviour {
	
	SpriteRenderer spriteRend;
	
	void Start () {
		transform.localScale = new Vector3(0f,0f,0f);
		spriteRend = transform.GetComponent<SpriteRenderer>();
	}
	
	void Update () {
		bool enlarge = false;
		
		if (Cursor.uiHover != null && Cursor.uiHover.GetComponent<InventoryItem>() != null) {
			spriteRend.sprite = Cursor.uiHover.GetComponent<InventoryItem>().LargeSprite;
			enlarge = true;
		}
		
		if (enlarge) {
			transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x, 1f, 20f * Time.deltaTime), Mathf.Lerp(transform.localScale.y, 1f, 20f * Time.deltaTime), 1);
		} else {
			transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x, 0f, 20f * Time.deltaTime), Mathf.Lerp(transform.localScale.y, 0f, 20f * Time.deltaTime),0);
		}
		
		// Lerp never quite reaches its target, so these snaps finish it. At 60 fps each frame
		// covers a third of the gap (20 × 1/60), so from 0 the scale passes 0.85 on the fifth
		// frame.
		if (transform.localScale.y > 0.85f && enlarge) {
			transform.localScale = new Vector3(1f,1f,1f);
		}
		if (transform.localScale.y< 0.2f && !enlarge) {
			transform.localScale = new Vector3(0f,0f,0f);
		}
	}
}
