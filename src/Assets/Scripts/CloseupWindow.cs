/*
 * Shows a single transform at a time in a closeup panel held as static state. Show closes the
 * other windows, moves the panel into view and places the target just in front of it on the UI
 * layer. Close deactivates the target and parks the panel 1000 units down.
 */
using UnityEngine;

public class CloseupWindow : MonoBehaviour
{
	private static Transform showing;

	public static bool IsOpen;
	
	private static CloseupWindow inst = null;

	private void Update()
	{
		inst = this;
		
		transform.localPosition = new Vector3(0, ((IsOpen ? 0 : -1000)), 100);
	}
	
	public static void Show(Transform target)
	{
		FileWindow.Close();
		OptionsWindow.Close();
		InventoryWindow.Close();
		
		IsOpen = true;
		
		inst.transform.localPosition = new Vector3(0, 0, 100);
		
		// The previous target is moved out of view rather than deactivated.
		if (showing != null) showing.position = new Vector3(0, -800, 100);
		
		showing = target;
		
		showing.gameObject.SetActive(true);
		
		showing.position = inst.transform.position + new Vector3(0, -6, -10);
		
		showing.SetLayerRecursively("UI");
	}
	
	public static void Close()
	{
		if (showing != null) showing.gameObject.SetActive(false);
		
		showing = null;
		
		IsOpen = false;
		
		if (inst != null) inst.transform.localPosition = new Vector3(0, -1000, 100);
	}
	
	public static void CloseCheck()
	{
		// Closes only when the click landed on a world object outside the shown target.
		if (IsOpen && !showing.IsAncestorOf(Cursor.Hover) && Cursor.Hover == Cursor.WorldHover) Close();
	}
	
	public static bool IsShowing(Transform transform)
	{
		return showing == transform;
	}
	
	public static bool IsShowingDescendant(Transform transform)
	{
		return showing == null ? false : (showing == transform || showing.IsAncestorOf(transform));
	}
}
