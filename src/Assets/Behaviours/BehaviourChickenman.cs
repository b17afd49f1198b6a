/*
 * Moves the masked man between City North and City Costume Shop through four flags. Start removes
 * him wherever the flag state says he is absent. Update swaps his idle and walk animations and,
 * inside the shop, starts the argument scene whenever control is free. A refused hug sends him to
 * argue, and the argument sets BirdmanArgued. Only after that does a hug succeed, which sets
 * BirdmanDitchedMask and removes him from every scene.
 */
using UnityEngine;

public class BehaviourChickenman : MonoBehaviour, IHandleEvents {
  AnimationManager manager;
  Walker walker;

  void Start() {
    manager = GetComponent<AnimationManager>();
    walker = GetComponent<Walker>();
    // He stays in City North before the argument starts or after it ends. He stays in City Costume
    // Shop only while he has gone to argue and not yet argued. A ditched mask removes him
    // everywhere. For example, with GoneToArgue true and Argued false, he is destroyed in City
    // North and kept in the shop.
    if (Flags.BirdmanDitchedMask ||
        (Flags.BirdmanGoneToArgue && !Flags.BirdmanArgued && Application.loadedLevelName == "City North") ||
        ((Flags.BirdmanArgued || !Flags.BirdmanGoneToArgue) && Application.loadedLevelName == "City Costume Shop")) {
      Destroy(gameObject);
    }
    // Destroy takes effect at the end of the frame, so this line still runs after a Destroy above.
    // Inside the shop his day/night tint is switched off.
    if (Application.loadedLevelName == "City Costume Shop") gameObject.GetComponentInChildren<DayNightTint>().enabled = false;
  }

  void Update () {
    if (Flags.BirdmanArgued) manager.IdleAnimation = "Smoke";
    if (Flags.BirdmanDitchedMask) manager.WalkingAnimation = "Storm";
    // This fires on every frame where Director.BlockControl is false. Only that flag keeps the
    // scene from being queued again while it plays, and the walk at its end destroys him.
    if (Flags.BirdmanGoneToArgue && !Flags.BirdmanDitchedMask && Application.loadedLevelName == "City Costume Shop" && !Director.BlockControl) GetYelledAt();
  }
  
  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive" && action == "Hug") {
      // Before the argument a hug is refused, and after it a hug is accepted. Actions other than
      // Hug fall through as Unhandled.
      if (!Flags.BirdmanArgued) RefuseHug(); else GetHugged();
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }
  
  void RefuseHug() {
    // He walks off through this exit's WalkOffPoint child, so this scene needs an object with that
    // exact name and that child.
    Transform exit = GameObject.Find("Exit to City Costume Shop").transform.FindChild("WalkOffPoint");
    Director.Enqueue(
      ScriptEvent.Do(delegate {
        manager.PlayCustom("Avoid");
        // Until holds the sequence on this step until Dropsy's custom animation ends, so his sigh
        // waits for the stumble to finish.
        Player.Dropsy.manager.PlayCustom("Hug Stumble", null, 19, delegate { Dropsy.SoundSad(); });
      }).Until(() => Player.Dropsy.manager.NotPlayingCustom()),
      manager.ScriptedPlayCustom("Sigh"),
      walker.ScriptWalkTo(exit.position, Directions.None, delegate {
        Destroy(gameObject);
        // Setting GoneToArgue makes Start keep him in the shop and remove him from City North on
        // the next load.
        Flags.BirdmanGoneToArgue = true;
      }),
      1.0);
    // The shrug is queued after the whole sequence above.
    Player.Dropsy.EnqueueShrug();
  }

  void GetYelledAt() {
    // A fixed walk-off point in scene coordinates, used here instead of a named exit object.
    Vector3 exitPoint = new Vector3(144, 22);
    walker.SetDirection(Directions.Left);
    // The camera follows him for the scene and goes back to Dropsy when his walk ends.
    CameraSystem.Follow(transform, true);
    GameObject clerk = GameObject.Find("Costume Shop Clerk");
    Dialogue2 yell = Dialogue2.Find("Yell At Employee", clerk);
    AnimationManager clerkManager = clerk.GetComponent<AnimationManager>();
    Director.Enqueue(
      Dialogue2.ScriptPlay("Hate Clown Hugs", gameObject),
      ScriptEvent.Do(delegate {
        clerkManager.TalkingAnimation = "Yell";
        yell.Play();
      }).Until(yell.IsFinished),
      Dialogue2.ScriptPlay("Hate Clowns", gameObject),
      ScriptEvent.Do(delegate {
        clerkManager.TalkingAnimation = "Yell";
        yell.Play();
      }).Until(yell.IsFinished).Finally(delegate {
        clerkManager.TalkingAnimation = "Talk";
      }),
      manager.ScriptedPlayCustom("Sigh"),
      walker.ScriptWalkTo(exitPoint, Directions.None, delegate {
        Destroy(gameObject);
        Flags.BirdmanArgued = true;
        CameraSystem.Follow(Player.Dropsy.transform, false);
      })
    );
  }
  
  void GetHugged() {
    Transform exit = GameObject.Find("BirdmanExitPoint").transform;
    Director.Enqueue(
        ScriptEvent.Do(delegate {
          manager.PlayCustom("Hugged");
          Dropsy.SoundHug();
          Player.Dropsy.manager.PlayCustom("Hug Success Side");
       }).Until(() => Player.Dropsy.manager.NotPlayingCustom()),
       manager.ScriptedPlayCustom("Angry",
         delegate {
           Flags.BirdmanDitchedMask = true;
           Flags.HuggedBirdman = true;
           // The walk to the exit starts directly, not through the queue. The yell sound, Dropsy's
           // delighted sound and his dance follow in the queue while the man walks off.
           walker.WalkTo(exit.position, Directions.None, delegate { Destroy(gameObject); });
         }),
       SoundPlayer.ScriptPlay("Audio/Sounds/Characters/People Speech/man-yell-loop"),
       ScriptEvent.Do(Dropsy.SoundDelighted),
       Player.Dropsy.manager.ScriptedPlayCustom("Dance")
    );
  }
}
