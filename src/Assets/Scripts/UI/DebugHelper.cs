/*
 * Holds inspector-editable debug settings, namely toggles, time of day, flag and item lists. Its
 * Awake and Update are empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugHelper : MonoBehaviour {
	public static bool started;
	public bool eeughOn;
	public bool mousyOn;
	public bool birdyOn;
	public TimeOfDay CurrentTimeOfDay = TimeOfDay.Dawn;

	public string[] FlagsOn;
	public string[] AddItems;
	public List<string> CurrentlyOnFlags;
	public List<string> CurrentInventoryItems;

	void Awake()
	{
	}

	// Update is called once per frame
	void Update () {
	
	}
}
