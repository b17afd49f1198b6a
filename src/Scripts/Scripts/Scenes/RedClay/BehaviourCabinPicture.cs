/*
 * A picture half in the cabin, removed at start if already taken. A Click event collects it into
 * the inventory when the shaman is scared; otherwise the shaman tells Dropsy to go away.
 */
using UnityEngine;

public class BehaviourCabinPicture : MonoBehaviour, IHandleEvents
{
	private void Start()
	{
		if (Flags.DropsyHasPictureHalf1)
			Destroy(gameObject);
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Click")
		{
			if (Flags.ShamanIsScared)
				CollectPicture();
			else
				GetTold();
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void CollectPicture()
	{
		CloseupWindow.Close();
		Inventory.Add("Picture Half 1", true, transform);
		Flags.DropsyHasPictureHalf1 = true;
		// Unity defers Destroy to the end of the frame, so the sound call after it still runs.
		Destroy(gameObject);
		SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
	}

	private void GetTold()
	{
		CloseupWindow.Close();
		GameObject.Find("Red Clay Shaman").GetComponent <BehaviourRCVShaman>().TellDropsyToGoAway();
	}
}
