/*
 * Each frame, unless its flags gate it off, shows a fallback phrase while none of the object's
 * Dialogue2 components is playing. An empty flag name means no gate.
 */
using UnityEngine;
using System;

public class DialogueDefault : MonoBehaviour {
	
	public Phrase phrase;
	
	public string EnabledByFlag;
	public string DisabledByFlag;
	
	void Awake () {
	
	}
	
	void Update () {
		if ((!String.IsNullOrEmpty(EnabledByFlag) && !Flags.Get(EnabledByFlag))
		 || (!String.IsNullOrEmpty(DisabledByFlag) &&  Flags.Get(DisabledByFlag))) {
			return;
		}
		
		Dialogue2[] dialogues = gameObject.GetComponents<Dialogue2>();
		
		if (phrase != null) {
			phrase.IsPlaying = true;
			foreach (Dialogue2 dialogue in dialogues) {
				if (dialogue.IsPlaying) {
					phrase.IsPlaying = false;
				}
			}
			// ManualPlay stops Phrase from running its timer, so the phrase shows exactly as long
			// as this sets IsPlaying.
			phrase.ManualPlay = true;
		}
	}
}
