/*
 * A kid who runs away when Dropsy comes within 80 units on either side. The kid does not take
 * events, and everything happens in Update. Once the kid runs, GameboyKidRanAway makes Update do
 * nothing and Start removes him on later loads.
 */
using UnityEngine;

public class BehaviourGameboyKid : MonoBehaviour {

	AnimationManager manager;
	AnimationController controller;
	Walker walker;
  
  void Start () {
    manager = GetComponent<AnimationManager>();
    controller = GetComponentInChildren<AnimationController>();
    walker = GetComponent<Walker>();
    if (Flags.GameboyKidRanAway) Destroy(gameObject);
  }

  void Update () {
    float dropsyX = Player.Dropsy.transform.position.x;
    float myX = transform.position.x;
    if (!Flags.GameboyKidRanAway) {
      // He faces away from Dropsy: Left when Dropsy is further right, and Right otherwise.
      walker.SetDirection(dropsyX > myX ? Directions.Left : Directions.Right);
      // Example: with the kid at x=300, Dropsy at 250 picks the first pair of exits and Dropsy at
      // 350 picks the second. At exactly 220, 300 or 380, neither check fires.
      if (dropsyX < myX && dropsyX > myX - 80) {
        RunAway(GameObject.Find(Application.loadedLevelName == "City Main" ? "Exit to City Playground" : "Exit to City Main").transform);
      }
      if (dropsyX > myX && dropsyX < myX + 80) {
        RunAway(GameObject.Find(Application.loadedLevelName == "City Main" ? "Exit to Road West D" : "Exit to Forest Sad Tree").transform);
      }
    }
  }
  
  void RunAway(Transform exit) {
    // The flag is set first so that Update stops calling RunAway on the frames while the scene
    // plays.
    Flags.GameboyKidRanAway = true;
    Player.Dropsy.walker.Stop();
    Transform exitPoint = exit.FindChild("WalkOffPoint");
    Director.Enqueue(
      ScriptEvent.Do(delegate { Dialogue2.Play("Dropsy Is Scary", gameObject); }),
      0.3,
      SoundPlayer.ScriptPlay("Audio/Sounds/Characters/People Speech/littlekid-7"),
      1.5,
      SoundPlayer.ScriptPlay("Audio/Sounds/Characters/People Speech/littlekid-scream-long"),
      walker.ScriptWalkTo(exitPoint.position, Directions.None, delegate { Destroy(gameObject); }),
      Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, delegate {
        Player.Dropsy.manager.PlayCustom("Sad Sigh");
        Dropsy.SoundSad();
      })
    );
  }
}
