/*
 * Shows the mirror closeup with a different animation on each of the first three clicks, then has
 * Dropsy refuse. loop counts clicks and picks the branch.
 */
using UnityEngine;

public class BehaviourBathroomMirror : MonoBehaviour, IHandleEvents {
	Transform closeup;
	AnimationController controller;
	/// <summary>
	/// loop keeps rising past 3, but every value above 2 ends up in the final else branch.
	/// </summary>
	int loop;
	void Awake()
	{
		closeup = GameObject.Find("Mirror Closeup").transform;
		controller = closeup.GetComponent<AnimationController>();
	}
	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive" && action == "Click")
		{
			ShowMirror();
		}
		else
		{
			return EventResponse.Unhandled;
		}
		return EventResponse.Handled;
	}
	void ShowMirror()
	{
		// Only values 0 to 2 open the closeup. From the fourth click on, only the refusal is
		// queued.
		if(loop < 3){CloseupWindow.Show(closeup);}
		if(loop == 0)
		{
			controller.Play("Goofy1", () => {CloseupWindow.Close();}, 1, () => {Dropsy.SoundAmused();});
			
		}
		else if(loop == 1)
		{
			controller.Play("Goofy2", () => {CloseupWindow.Close();}, 1, () => {Dropsy.SoundDelighted();});
		}
		else if(loop == 2)
		{
			// The third view adds Dropsy's scared reaction to the closing callback and plays a
			// jumpscare sound instead of a Dropsy sound.
			controller.Play("Spooky", () => {Player.Dropsy.EnqueueScared(); CloseupWindow.Close();}, 1, () => {SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/jumpscare");});
		}
		else
		{
			Player.Dropsy.EnqueueNo();
		}
		loop += 1;
	}
}
