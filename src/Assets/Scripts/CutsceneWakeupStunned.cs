/*
 * Plays Dropsy's stunned animation when the scene starts.
 */
using UnityEngine;

public class CutsceneWakeupStunned : MonoBehaviour
{
	void Start()
	{
		Director.Enqueue(
			Player.Dropsy.manager.ScriptedPlayCustom("Stunned"),
			1
			);
	}
}
