/*
 * Guards the snack area. Each frame when the Director is not blocking control, a player who moves
 * to the right of the guard's x minus 30 is halted, shown dialogue and pushed back. A click gives
 * the same Halt line. A hug only succeeds once Dropsy has taken the job.
 */
using UnityEngine;

public class BehaviourSnackGuard : MonoBehaviour, IHandleEvents {

  AnimationController animController;
  AnimationManager manager;

  void Start () {
    animController = GetComponentInChildren<AnimationController>();
    manager = GetComponent<AnimationManager>();
  }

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

  void Update () {
    if (Director.BlockControl) {
      return;
    }
    // For example, with the guard at x = 200, any player x above 170 triggers Halt.
    if (Player.Current.transform.position.x > transform.position.x - 30) {
      Halt(true);
    }
  }

  void Talk () {
    Director.Enqueue(Dialogue2.ScriptPlay("Halt", gameObject));
  }

  void Hug () {
    if (Flags.DropsyHasTakenJob) {
      Director.Enqueue(
        Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Side", delegate() {
          Flags.HuggedSnackGuard = true;
        })
      );
    } else {
      Director.Enqueue(Dialogue2.ScriptPlay("Halt", gameObject));
    }
  }

  /// <summary>
  /// Stops the current player and starts the guard's talk animation at once, then queues the Halt
  /// dialogue, sounds and Dropsy's scared animation. After the queued 3 the player walks 50 units
  /// left and 30 down, ending facing up-right. With tooClose false that last step is null.
  /// </summary>
  void Halt (bool tooClose) {
    Player player = Player.Current;
    player.walker.Stop ();
    animController.PlayAsInterrupt("Talk");
    
    Director.Enqueue(
      ScriptEvent.Do(delegate {
        Dialogue2.Play ("Halt", gameObject);
        SoundPlayer.Play ("Audio/Sounds/Characters/People Speech/man-7");
        SoundPlayer.Play ("Audio/Sounds/Dropsy/scared-1");
        Player.Dropsy.manager.PlayCustom("Scared");
      }),
      3f,
      tooClose ? player.walker.ScriptWalkTo(player.transform.position.x - 50, player.transform.position.y - 30, Directions.UpRight) : null
    );
  }
}
