/*
 * A hipster who takes the Rare Album. Before that, talking or hugging gets "Hate Clowns" and a sad
 * sigh from Dropsy. HipsterHasRareAlbum is set at the end of the hand-over scene. It switches
 * Update to happy animations and makes talking and hugging friendly. BandHasJob changes his line
 * only while he lacks the album.
 */
using UnityEngine; 

public class BehaviourHipster : MonoBehaviour, IHandleEvents {
  Walker walker;
  AnimationManager manager;
  public Sprite GiveAlbum;
  
  void Start () {
    walker = gameObject.GetComponent<Walker>();
    manager = gameObject.GetComponent<AnimationManager>();
  }
  
  void Update () {
    if (Flags.HipsterHasRareAlbum){    
      manager.IdleAnimation = "Idle Happy";
      manager.TalkingAnimation = "Talk Happy";
    }
  }

  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive") {
      // No flag is checked here, so this branch runs whenever Rare Album is used on him.
      if (action == "Rare Album") {
        TakeAlbum();
      } else  if (action == "Click") {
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
  
  void TakeAlbum() { 
    // Shock is set before the scene so his thank-you line uses it. Once the flag is set, Update
    // replaces it with Talk Happy.
    manager.TalkingAnimation = "Shock"; 
    Director.Enqueue(
      ScriptEvent.Do(Player.Dropsy.GiveItem, "Rare Album").Until(() => Player.Dropsy.manager.NotPlayingCustom()),
      0.5f,
      Dialogue2.ScriptPlay("Thanks For Record", gameObject),
      ScriptEvent.Do(delegate {
          // HuggedHipster is set in the callback of Dropsy's hug animation, not when the step
          // starts.
          Player.Dropsy.manager.PlayCustom("Hug Success Side", () => Flags.HuggedHipster = true);
          manager.PlayCustom("Hug");
      }),
      ScriptEvent.Do(delegate {
        Inventory.Remove("Rare Album");
        SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
        // The flag is set last, after the album has left the inventory.
        Flags.HipsterHasRareAlbum = true;
      })
    );    
  }
  
  void Talk(){
    if (Flags.HipsterHasRareAlbum){
      Director.Enqueue(Dialogue2.ScriptPlay("Clowns Are Awesome!", gameObject));
    } else if (Flags.BandHasJob) {
      Director.Enqueue(Dialogue2.ScriptPlay("Rock 'n Roll", gameObject));
    } else {
      Director.Enqueue(
        Dialogue2.ScriptPlay("Hate Clowns", gameObject),
        Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, delegate {
          Player.Dropsy.manager.PlayCustom("Sad Sigh");
          Dropsy.SoundSad();
        })
      );
    }
  }

  void Hug(){
    if (Flags.HipsterHasRareAlbum){
      Director.Enqueue(ScriptEvent.Do(delegate {
            Player.Dropsy.manager.PlayCustom("Hug Success Side", () => Flags.HuggedHipster = true);
            manager.PlayCustom("Hug");
      }));
    } else {
      Director.Enqueue(
          Dialogue2.ScriptPlay("Hate Clowns", gameObject),
          Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, delegate {
            Player.Dropsy.manager.PlayCustom("Sad Sigh");
            Dropsy.SoundSad();
          })
      );
    }
  }
}
