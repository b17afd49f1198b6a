/*
 * A mutant bird blocks the way until it is fed snack cakes. Update scares the player back whenever
 * they come too close, and any Arrive action makes it scream. Snack Cakes make it take the cakes,
 * set MutantBirdHasSnackCakes and fly off. With that flag set, Start destroys the bird on later
 * loads.
 */
using UnityEngine;
using System.Collections.Generic;


public class BehaviourMutantBirdBigTop : MonoBehaviour, IHandleEvents {
  AnimationController animController;
  public Sprite GiveCake;

  void Start() {
    animController = GetComponentInChildren<AnimationController>();
    if (Flags.MutantBirdHasSnackCakes) {
      Destroy(gameObject);
    }
  }

  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive") {
      if (action == "Hug") {
        ScreamAboutHug();
      } else if (action == "Snack Cakes") {
        TakesTheCake();
      } else {
        Scream(false);
      }
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }

  void Update() {
    // The check only runs while Director.BlockControl is false and the bird has no cakes yet.
    if (!Director.BlockControl && !Flags.MutantBirdHasSnackCakes) {
      // For example, with the bird at x = 300, any player x above 270 triggers the scream, and the
      // player is walked back to x = 220.
      if (Player.Current.transform.position.x > transform.position.x - 30) {
        Scream(true);
      }
    }
  }


  void Scream(bool tooClose) {
    animController.PlayAsInterrupt("Scream");
    SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
    Player.Current.walker.Stop();
    Director.Enqueue(Player.Current.walker.ScriptTurnTo(Directions.Right));
    Player.Current.EnqueueScared();
    Director.Enqueue(
      Dialogue2.ScriptPlay("Hungry", gameObject),
      tooClose ? Player.Current.walker.ScriptWalkTo(transform.position.x - 80, Player.Current.transform.position.y, Directions.Right) : null
    );
  }

  void ScreamAboutHug() {
    animController.PlayAsInterrupt("Scream Long");
    SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
    Player.Current.walker.Stop();
    Director.Enqueue(Player.Current.walker.ScriptTurnTo(Directions.Right));
    Player.Current.EnqueueScared();
  }

  void TakesTheCake() {
    var player = Player.Current;

    Director.Enqueue(
      Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
      ScriptEvent.Do(Player.Dropsy.GiveItem, "Snack Cakes").Until(player.manager.NotPlayingCustom),
      ScriptEvent.Do(() => {
        SoundPlayer.Play("Audio/Sounds/Characters/scarybird-talk");
        SoundPlayer.Play("Audio/Sounds/World SFX/bird-wingsflapping");
        animController.Play("Fly Cakes");
      }),
      0.8f,
      ScriptEvent.Do(() => {
        SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
        Inventory.Remove("Snack Cakes");
        Flags.MutantBirdHasSnackCakes = true;
        // Disabling the Clickable component, together with the flag, ends interaction for this
        // bird.
        GetComponent<Clickable>().Disabled = true;
      }),
      ScriptEvent.WaitFor(FlyAway),
      0.1,
      ScriptEvent.Do(() => {
        Player.Dropsy.manager.PlayCustom("Dance");
        Dropsy.SoundDelighted();
      }),
      2d,
      ScriptEvent.Do(() => gameObject.SetActive(false))
    );
  }

  /// <summary>
  /// Used as the WaitFor condition. The bird moves right at 64 units/s and is clamped to exactly
  /// 500, so the == check can succeed. For example, from x = 436 this takes 1 s, and from beyond
  /// 500 it snaps to 500 at once.
  /// </summary>
  bool FlyAway() {
    Vector3 pos = transform.position;
    pos.x = pos.x < 500 ? pos.x + Time.deltaTime * 64 : 500;
    transform.position = pos;
    return pos.x == 500;
  }
}
