/*
 * Handles arrival clicks and hugs on the receptionist, choosing lines from story flags and queuing
 * scripted sequences on the Director. Talk checks the flags in a fixed order, and the first one
 * still unset decides the line. When the ID card is missing, Talk runs the card-making sequence
 * instead. Hug walks Dropsy to the hug point for a shared hug, or refuses until the invitation
 * flag is set.
 */
using UnityEngine;

public class BehaviourReceptionist : MonoBehaviour, IHandleEvents {
  Walker walker;
  AnimationManager manager;
  Transform hugpoint;

  void Start () {
    manager = GetComponentInChildren<AnimationManager>();
    walker = GetComponentInChildren<Walker>();
    hugpoint = GameObject.Find("ReceptionistHugPoint").transform;
  }

  /// <summary>
  /// Only "Arrive" events with the Click or Hug action are handled; every other pair returns
  /// Unhandled.
  /// </summary>
  public EventResponse HandleEvent (string type, string action) {
    if (type == "Arrive") {
      if (action == "Click") {
        Talk();
      } else if (action == "Hug") {
        Hug();
      } else {
        return EventResponse.Unhandled;
      }
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }

  void Talk () {
    if (!Flags.AntInvitedDropsy) {
      manager.TalkingAnimation = "Talk Angry";
      Director.Enqueue(Dialogue2.ScriptPlay("No Dropsy", gameObject));
    } else if (!Flags.DropsyHasIDCard) {
      GiveCircusIDCard();
    } else if (!Flags.SnackReceptionGateOpen) {
      Director.Enqueue(Dialogue2.ScriptPlay("Use Gate", gameObject));
    } else if (!Flags.DropsyHasTakenJob) {
      Director.Enqueue(Dialogue2.ScriptPlay("Go To Ant", gameObject));
    } else {
      Director.Enqueue(Dialogue2.ScriptPlay("Dropsy Is Good", gameObject));
    }
  }

  void GiveCircusIDCard () {
    // The flag is set before the sequence is queued, so another click while it runs already
    // reaches the next branch of Talk.
    Flags.DropsyHasIDCard = true;

    // The ID Card is added to the inventory only near the end of the queue, after the Give
    // animation, while DropsyHasIDCard is already true from the start.
    Director.Enqueue(
      Dialogue2.ScriptPlay("Heard News", gameObject), 0.5f,
      Dialogue2.ScriptPlay("Take Picture", gameObject), 0.5f,
      manager.ScriptedPlayCustom("Crouch"), 0.2f,
      SoundPlayer.ScriptPlay("Audio/Sounds/Characters/People Speech/woman-7"),
      manager.ScriptedPlayCustom("Camera", null, 10, delegate() {
        SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/camera");
      }), 0.2f,
      manager.ScriptedPlayCustom("Crouch"), 0.2f,
      manager.ScriptedPlayCustom("Type"), 0.2f,
      manager.ScriptedPlayCustom("Crouch"), 0.2f,
      manager.ScriptedPlayCustom("Give"), 0.2f,
      ScriptEvent.Do(delegate() {
        Inventory.Add("ID Card");
        SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
      }), 1f,
      Dialogue2.ScriptPlay("Use Gate", gameObject)
    );
  }

  void Hug () {
    // Dropsy walks to the hug point facing right, then both hug animations start together and the
    // flag is set. After the queued 2.5 the receptionist is turned to face right again.
    if (Flags.AntInvitedDropsy) {
      Director.Enqueue(
        Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.Right, delegate {
          Player.Dropsy.manager.PlayCustom("Hug Success Side");
          manager.FaceLeft();
          manager.PlayCustom("Hug");
          Flags.HuggedReceptionist = true;
        }),
        2.5,
        ScriptEvent.Do(delegate {
          manager.FaceRight();
        })
      );
    } else {
      Director.Enqueue(Dialogue2.ScriptPlay("No Dropsy", gameObject));
      Player.Dropsy.EnqueueNo();
    }
  }
}
