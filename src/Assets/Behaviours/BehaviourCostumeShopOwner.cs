/*
 * A costume shop owner who blocks Dropsy until the pendant is given. On each frame where control
 * is free and the flag is unset, he yells at Dropsy if Dropsy is within reach. He then scares
 * Dropsy and walks him off to WalkOffPoint. Clicks, hugs and pendants are answered from the same
 * flag.
 */
using UnityEngine; 

public class BehaviourCostumeShopOwner : MonoBehaviour, IHandleEvents {
  AnimationManager manager;
  public Transform WalkOffPoint;
  Dialogue2 hateClowns;
  Dialogue2 thankYou;
  
  void Start () {
    manager = gameObject.GetComponent<AnimationManager>();
    hateClowns = Dialogue2.Find("Hate Clowns", gameObject);
    thankYou = Dialogue2.Find("Thank You", gameObject);
  }

  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive") {
      if (action == "Click"){
        Talk(); 
      } else if (action == "Hug"){
        Hug();        
      } else if (action.Contains("Pendant")) { 
        ShowPendant();
      } else {
        return EventResponse.Unhandled;
      }
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }

  void Update () {
    if (!Director.BlockControl && !Flags.DropsyHasGivenPendant) {
       // Example: with the owner at x=500, the yell fires for Dropsy at any x below 700, including
       // every position to his left.
       if (Player.Dropsy.transform.position.x < transform.position.x + 200) YellAtClown();
    }
  }
  
  void Talk(){
    if (Flags.DropsyHasGivenPendant){
      manager.TalkingAnimation = "Talk";
      manager.controller.Play("Talk");
      thankYou.Play();
    } else {
      manager.TalkingAnimation = "Yell";
      manager.controller.Play("Yell");
      hateClowns.Play();
    }
  }
  
  void Hug(){
    if (Flags.DropsyHasGivenPendant){
      manager.PlayCustom("Hug");
      Player.Dropsy.GetComponent<AnimationManager>().PlayCustom("Hug Success Side");
      // Here the hug plays straight away rather than through the queue, and the flag is set as the
      // hug starts.
      Flags.HuggedCostumeShopOwner = true;
    } else {
      manager.TalkingAnimation = "No";
      hateClowns.Play();
      Player.FireEvent("Shrug");
     }
  }
  
  void YellAtClown() {
    // Dropsy is stopped and the camera snapped before anything is queued, so the scene starts
    // where Dropsy stood.
    Player.Dropsy.walker.Stop();
    CameraSystem.ActiveInCutscene = false;
    CameraSystem.SnapTo(transform.position);
    Director.Enqueue(
      ScriptEvent.Do(delegate {
        manager.TalkingAnimation = "Yell";
        hateClowns.Play();
        SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
        Player.Dropsy.manager.PlayCustom("Scared");
      })
        .Until(() => Player.Dropsy.manager.NotPlayingCustom())
        .Finally(delegate {
          manager.TalkingAnimation = "Talk";
          CameraSystem.Follow(Player.Dropsy.transform);
        }),
      Player.Dropsy.walker.ScriptWalkTo(WalkOffPoint.position.x, WalkOffPoint.position.y, Directions.Right)
    );
  }
  
  /// <summary>
  /// This gives the same refusal as a hug before the pendant, and it does so whatever the flag
  /// says.
  /// </summary>
  void ShowPendant() {
      manager.TalkingAnimation = "No";
      hateClowns.Play();
      Player.FireEvent("Shrug");
   }
}
