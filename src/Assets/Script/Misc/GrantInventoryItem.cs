using UnityEngine;
using System;

// A pick-up: when Dropsy arrives at it, its item goes into the inventory and it is gone.
public class GrantInventoryItem : MonoBehaviour, IHandleEvents {
	public string ItemToGrant;
	public string GrantFlag;

	void Start () {
		if (!String.IsNullOrEmpty(GrantFlag) && Flags.Get(GrantFlag)) {
			gameObject.SetActive(false);
		}
	}

	public EventResponse HandleEvent (string type, string action) {
		if (type == "Arrive" && action == "Click" && Player.Current == Player.Dropsy && !String.IsNullOrEmpty(ItemToGrant)) {
			Inventory.Add(ItemToGrant, true, transform);
			if (!String.IsNullOrEmpty(GrantFlag)) {
				Flags.Set(GrantFlag, true);
			}
			gameObject.SetActive(false);
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
