/*
 * A flowerpot with two grab events. A grab from the ledge knocks it down after a bee sting
 * closeup, and a grab from the ground takes it as an item. Awake restores its state from the
 * flags, with Taken checked ahead of Fall. It then skips to the last frame so no animation replays
 * on load.
 */
using UnityEngine;

public class BehaviourFlowerpot : MonoBehaviour, IHandleEvents {
  AnimationController controller;

  void Awake(){
    controller = GetComponent<AnimationController>();
    if (Flags.FlowerpotHasBeenTaken) controller.Play("Taken");
    else if (Flags.FlowerpotHasFallen) controller.Play("Fall");
    else controller.Play("Idle");
    controller.SkipToLastFrame();
  }
  
  public EventResponse HandleEvent(string type, string action) {
    if (type == "Ledge Grab") {
      GrabFromLedge();
      return EventResponse.Handled;
    }
    if (type == "Ground Grab") {
      GrabFromGround();
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }
  
  void GrabFromLedge() {
    // The flag is set at once, ahead of the queued closeup and the fall.
    Flags.FlowerpotHasFallen = true;
    GameObject beesting = GameObject.Find("Bee Closeup");
    AnimationController stingcon = beesting.GetComponent<AnimationController>();
    Director.Enqueue(
        ScriptEvent.Do(delegate {
          stingcon.Play("Sting");
          // Restart makes the sting play from its first frame each time, and Until holds the step
          // until the sting animation has finished.
          stingcon.Restart();
          CloseupWindow.Show(beesting.transform);
          SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/beestingcloseup");
        }).Until(stingcon.HasFinished)
        .Finally(delegate {
          // Finally closes the closeup, then plays the break sound and the fall animation and
          // queues Dropsy's scared reaction.
          CloseupWindow.Close();
          SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/flower-pot-fall-break");
          controller.Play("Fall");
          Player.Dropsy.EnqueueScared();
        })
    );
  }

  void GrabFromGround() {
    Inventory.Add("Flower with Soil",true,null);
    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
    Flags.FlowerpotHasBeenTaken = true;
    controller.Play("Taken");
  }
}
