/*
 * Shows the sick dad indoors and reacts to clicks and to the Miracle Cake. Update can start the
 * sick cutscene once after Dropsy wakes, and every frame it picks dad's animation from the flags.
 * The eatingCake field is shared by GiveDadCake and Update. Giving the cake makes dad sicker,
 * clears DropsyHasWokenUp so dad shows as sleeping, and queues the bed wake-up sequence.
 */
using UnityEngine;
using System.Collections.Generic;


public class BehaviourDadSick : MonoBehaviour, IHandleEvents {
  AnimationController controller;
  Dialogue2 sickDialogue;

  /// <summary>
  /// True only between the cake being handed over and the fade-out, and it takes precedence over
  /// every other animation in Update.
  /// </summary>
  bool eatingCake = false;

  private void Awake() {
    controller = GetComponentInChildren<AnimationController>();
    sickDialogue = Dialogue2.Find("I Am Sick", gameObject);
  }

  private void Update() {
    // When Dropsy wakes up, Dad should be sick
    if (!Director.BlockControl && Flags.DropsyHasWokenUp && Flags.DadSickInside && !Flags.DadSickCutsceneFinished && !Flags.FinalTrainingComplete) {
      // DadIsSick sets DadSickCutsceneFinished, so this automatic call happens at most once. Later
      // runs only come from clicks.
      DadIsSick();
    }

    // Figure out which animation to play
    if (Flags.DadSickInside && !Flags.FinalTrainingComplete) {
      if (eatingCake) {
        controller.Play("Eat Cake");
      } else if (!Flags.DropsyHasWokenUp) {
        controller.Play("Sleep");
      } else if (sickDialogue.IsPlaying) {
        controller.Play("Sick Talk");
      } else if (Flags.DadIsSicker) {
        controller.Play("Sicker");
      } else {
        controller.Play("Sick");
      }
    } else if (Clock.CurrentTime == TimeOfDay.Night) {
      controller.Play("Sleep");
    } else {
      // Once deactivated, Unity stops calling Update, so the object stays hidden for the rest of
      // this scene.
      gameObject.SetActive(false);
    }
  }

  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive" && action == "Click") {
      if (Flags.DadIsSicker) {
        DadIsSicker();
      } else if (Flags.DadSickInside) {
        DadIsSick();
      } else {
        return EventResponse.Unhandled;
      }
      return EventResponse.Handled;
    } else if (type == "Arrive" && action == "Miracle Cake" && !Flags.GaveDadCake) {
      GiveDadCake();
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }


  void DadIsSick() {
    Dropsy dropsy = Player.Dropsy;

    CameraSystem.SnapTo(Player.Dropsy.gameObject);

    // Need to go back into scene to trigger later, if we already did the scene already
    if (Flags.DadSickCutsceneFinished) {
      // On a repeat, Dropsy first walks back to the seat at (486, 15) set by
      // BehaviourDadOutside.FaintAfterWork before sitting.
      Director.Enqueue(dropsy.walker.ScriptWalkTo(486, 15, Directions.Left));
    }

    Director.Enqueue(
      ScriptEvent.Do(() => {
        Player.Dropsy.manager.PlayCustom("Sit Down");
        dropsy.controller.FaceLeft();
      }),
      2f,
      ScriptEvent.Do(sickDialogue.Play)
        .Until(sickDialogue.IsFinished)
        .Finally(Player.Dropsy.manager.StopCustom)
    );

    // Both are set when the sequence is queued, not when it finishes.
    Flags.DadSickCutsceneFinished = true;
    Clock.PauseTime = false;
  }

  void DadIsSicker() {
    Player.Dropsy.EnqueueScared();
  }


  void GiveDadCake() {
    Flags.GaveDadCake = true;
    var dropsy = Player.Dropsy;
    Director.Enqueue(
      ScriptEvent.Do(dropsy.GiveItem, "Miracle Cake").Until(dropsy.manager.NotPlayingCustom),
      0.5f,
      ScriptEvent.Do(() => {
        Player.Dropsy.manager.PlayCustom("Sit Down");
        Inventory.Remove("Miracle Cake");
        eatingCake = true;
      }),
      3f,
      ScreenFader.ScriptFadeOut(),
      3f,
      ScriptEvent.Do(() => {
        eatingCake = false;
        Flags.DadIsSicker = true;
        Flags.BangingAtDoor = true;
        // Clearing this makes Update show dad asleep and blocks the automatic sick cutscene until
        // Dropsy wakes again.
        Flags.DropsyHasWokenUp = false;
      }),
      ScreenFader.ScriptFadeIn()
    );

    // Start dream sequence
    FindObjectOfType<Bed>().EnqueueWakeUp();
  }
}
