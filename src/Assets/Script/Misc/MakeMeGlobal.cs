/*
 * Keeps a single named object across scene loads. If another GameObject with the same name exists
 * at Start, this one destroys itself. Otherwise it marks itself DontDestroyOnLoad.
 */
using UnityEngine;
using System.Collections;

public class MakeMeGlobal : MonoBehaviour {

	void Start () {

		GameObject[] total = FindObjectsOfType<GameObject>();
			int i = 0;
		ArrayList selection = new ArrayList();

		for (; i < total.Length; i++) {
			if (total[i].transform.name == this.transform.name && this.transform != total[i].transform) {
				selection.Add(total[i]);
			}
		}
		if (selection.Count > 0) {
			Destroy(this.gameObject);
		}
		if (selection.Count <= 0) {
			DontDestroyOnLoad(this.gameObject);
		}

	}
	
	void Update () {
	}
}
