/*
 * Keeps item ownership in a static name-to-bool map shared by the whole game. A removed item stays
 * in the map as a false entry rather than being deleted. Contents lists only the names mapped to
 * true, and setting it replaces the map with the given names as owned.
 */
using System.Collections.Generic;
using System.Linq;

public class Inventory {
	private static Dictionary<string, bool> contents = new Dictionary<string, bool>();
	private static List<string> grants = new List<string>();
	
	public static List<string> Contents { 
        get { return contents.Keys.Where(k => contents[k]).ToList(); }
        set {
			contents.Clear();
			foreach (var item in value) contents[item] = true;
		} 
	}

	public static bool Has(string name) {
		// An unknown name is stored as false, so a query grows the map but never changes what
		// Contents returns.
		if (!contents.ContainsKey(name)) contents[name] = false;
		return contents[name];
	}

	public static void Add(string itemName, bool animated = true, UnityEngine.Transform origin = null) {
		contents[itemName] = true;
	    if (animated) {
	        CollectItemAnimation.AddItem(itemName, origin);
	    }
	}

	public static void Remove(string name) {
		contents[name] = false;
	}

	public static void Clear() {
		contents.Clear();
	}

	public static void DebugGrant(string name) { }
	public static void DebugKeep(string name) { }
	public static void DebugRemove(string name) { }
}
