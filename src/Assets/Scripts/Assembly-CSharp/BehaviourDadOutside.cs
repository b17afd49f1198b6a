/*
 * Runs the dad character outside beside the motorcycle as a story sequence driven by the persisted
 * Flags. Awake caches components and hides the bird. Start uses the flags and the clock to choose
 * dad's position, his animation set and whether dad or the motorcycle appear at all. Update starts
 * at most one one-shot cutscene per frame, and each cutscene sets its guarding flag first so it
 * cannot start again. Player actions arrive through HandleEvent. Every cutscene is queued on
 * Director as script events and numeric waits that run in the order they were enqueued.
 */
using UnityEngine;
using System.Collections.Generic;


public class BehaviourDadOutside : MonoBehaviour, IHandleEvents {
  Walker walker;
  AnimationManager manager;
  Transform motorcycle;
  AnimationController motorcycleController;
  GameObject bird;
  public Sprite TyreSprite;

  private void Awake() {
    manager = GetComponent<AnimationManager>();
    walker = GetComponent<Walker>();

    motorcycle = GameObject.Find("Motorcycle").transform;
    motorcycleController = motorcycle.GetComponentInChildren<AnimationController>();

    // GameObject.Find only returns active objects, so the bird must start active in the scene. It
    // is switched off here and stays hidden until BirdStealsTyre enables it.
    bird = GameObject.Find("Thieving Mutant Bird");
    bird.SetActive(false);
  }

  private void Start() {
    // After the first meeting, dad starts at the motorcycle offset (+48, +3), the same spot
    // DadMeeting walks him to.
    if (Flags.MetDad) {
      transform.position = new Vector3(motorcycle.position.x + 48, motorcycle.position.y + 3);
    }

    // Dad uses the work animation set until he has gone to work. The tyre branch below can switch
    // back to the plain set.
    if (!Flags.DadGoneToWork) {
      manager.IdleAnimation = "Work Idle";
      manager.TalkingAnimation = "Work Talk";
      manager.WalkingAnimation = "Work Walk";
    }

    // The branches are checked in priority order, so the broken-motorcycle state wins over the
    // away and sick states.
    if (Flags.DadTyreHasBeenStolen && !Flags.DadTyreHasBeenReturned) {
      manager.IdleAnimation = "Idle";
      manager.TalkingAnimation = "Talk";
      manager.WalkingAnimation = "Walk";
      motorcycleController.Play("Idle Broken");
      Flags.DadHideMotorcycleJunk = true;
    } else if (Flags.DadGoneToWork && !Flags.DropsyHasPlacedDrawing || Flags.DadGoneToWorkAgain && !Flags.DadLeftJunkyard) {
      gameObject.SetActive(false);
      motorcycle.gameObject.SetActive(false);
    } else if (Flags.DadSickInside) {
      gameObject.SetActive(false);
      Flags.DadHideMotorcycleJunk = true;
      motorcycleController.Play("Idle No Trailer");
    }

    // This night check runs after the branches, so it can hide dad even when the branch above kept
    // him visible.
    if (Clock.CurrentTime == TimeOfDay.Night && (!Flags.DropsyHasPlacedDrawing || Flags.DadTyreHasBeenStolen) && (!Flags.DadLeftJunkyard || Flags.DadHasFainted)) {
      gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Only one cutscene can start per frame. Each one sets its flag immediately, which moves the
  /// next frame on to a later branch.
  /// </summary>
  private void Update() {
    if (!Flags.MetDad) {
      DadMeeting();
    } else if (Flags.DropsyHasPlacedDrawing && !Flags.DadTyreHasBeenStolen) {
      BirdStealsTyre();
    } else if (Flags.DadLeftJunkyard && !Flags.DadHasFainted) {
      FaintAfterWork();
    }
  }

  /// <summary>
  /// Every recognised Arrive action returns Handled, including a click that matches neither inner
  /// case, for example after he has gone to work while the tyre is still on the bike.
  /// </summary>
  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive" && action == "Click") {
      if (!Flags.DadGoneToWork) {
        EnqueueDemandPresentForMom();
      } else if (Flags.DadTyreHasBeenStolen) {
        Dialogue2.Play("Sad About Tyre", gameObject);
      }
    } else if (type == "Arrive" && action == "Hug") {
      Hug();
    } else if (type == "Arrive" && action == "Birthday Drawing") {
      ShowPresentToDad();
    } else if (type == "Arrive" && action == "Tyre") {
      DropsyReturnsTyre();
    } else {
      return EventResponse.Unhandled;
    }
    return EventResponse.Handled;
  }


  private void Hug() {
    // The Until waits for Dropsy's hug animation to finish, and Finally then stops dad's "Hugged"
    // animation so both end together.
    Director.Enqueue(
      Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
      ScriptEvent.Do(() => {
        manager.PlayCustom("Hugged");
        Player.Dropsy.manager.PlayCustom("Hug Success Side");
      }).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() => {
        Flags.HuggedDad = true;
        manager.StopCustom();
      })
    );
  }

  private void DadMeeting() {
    // MetDad is set before anything is queued so that Update does not call DadMeeting again next
    // frame.
    Flags.MetDad = true;
    Clock.PauseTime = false;
    AnimationController junk = motorcycle.FindChild("Junk").GetComponent<AnimationController>();
    Dropsy dropsy = Player.Dropsy;
    dropsy.walker.SetDirection(Directions.DownLeft);
    // Dad starts 55 units left of the motorcycle while the camera is already on his end spot at
    // +48, so he walks into view.
    transform.position = new Vector3(motorcycle.position.x - 55, motorcycle.position.y + 4);

    Director.Enqueue(
      // setup
      ScriptEvent.Do(() => CameraSystem.SnapTo(motorcycle.position.x + 48, motorcycle.position.y + 3)),
      manager.ScriptedPlayCustom("Junk Toss", () => {
        junk.Play("Junk Added");
      }),
      0.5, // wind down of animation

      walker.ScriptWalkTo(motorcycle.position.x + 48, motorcycle.position.y + 3, Directions.None),
      0.2,
      Dialogue2.ScriptPlay("Going To Work", gameObject),
      0.2,
      Player.Dropsy.walker.ScriptWalkTo(transform.FindChild("WalkToPoint"), Directions.Left),
      0.5, // little extra wait after movement

      ScriptEvent.Do(() => Toolbar.FlashIcon("Hug")), 3d, // hug tutorial
      ScriptEvent.Do(() => {
        manager.PlayCustom("Hugged Work");
        Player.Dropsy.manager.PlayCustom("Hug Success Side");
      })
        .Until(Player.Dropsy.manager.NotPlayingCustom)
        .Finally(() => {
          // The flag is only set after Dropsy's hug animation has finished.
          Flags.HuggedDad = true;
          Hugger.ForceAdd();
        }),
      3d
    );

    // The present demand is queued after the whole meeting sequence, so it plays once the final 3
    // second wait is over.
    EnqueueDemandPresentForMom();
  }

  private void EnqueueDemandPresentForMom() {
    Director.Enqueue(
      Dialogue2.ScriptPlay("Got A Present For Mom?", gameObject),
      0.2
    );

    // Inventory is checked when this method runs, not when the dialogue plays. The branch is fixed
    // at enqueue time.
    if (Inventory.Has("Birthday Drawing")) {
      ShowPresentToDad();
    } else {
      Player.Dropsy.EnqueueNo();
      Director.Enqueue(
        Dialogue2.ScriptPlay("Get Your Present", gameObject),
        0.2
      );
    }
  }


  private void ShowPresentToDad() {
    Director.Enqueue(
      ScriptEvent.Do(() => Player.Dropsy.manager.PlayCustom("Show Drawing")).Until(Player.Dropsy.manager.NotPlayingCustom),
      0.5f,
      Dialogue2.ScriptPlay("Go To Grave", gameObject),
      0.2
    );

    // This call sits between the two Director.Enqueue calls, after the grave dialogue is queued
    // and before the departure.
    WorldMap.EnqueueShowPoint("Mom Marker");

    Director.Enqueue(
      ScriptEvent.Do(() => {
        gameObject.SetActive(false);
        motorcycleController.Play("Dad Work Start");
        SoundPlayer.Play("Audio/Sounds/World SFX/motorcycle");
      }),
      1f,
      ScriptEvent.Repeat(() => {
        // Speed is 100 units/s, rising to 200 once x > 100 and to 300 once x > 200. For example,
        // starting at x = 0 the bike takes about 1 s to reach 100, 0.5 s to reach 200 and 1 s to
        // pass 500, about 2.5 s in total.
        motorcycle.position += new Vector3(100 * Time.deltaTime, 0);
        // Accelerate over time
        if (motorcycle.position.x > 100) {
          motorcycle.position += new Vector3(100 * Time.deltaTime, 0);
        }
        if (motorcycle.position.x > 200) {
          motorcycle.position += new Vector3(100 * Time.deltaTime, 0);
        }
      }).Until(() => motorcycle.position.x > 500),
      ScriptEvent.Do(() => {
        // The motorcycle is parked far off-screen rather than deactivated.
        motorcycle.transform.position = new Vector3(-1000, 1000, 0);
        Flags.DadGoneToWork = true; // Guarantees that he only leaves once.
      })
    );

  }

  void BirdStealsTyre() {
    // Both flags are set up front. The first moves Update past this branch, and the second is also
    // set by Start whenever the tyre is missing.
    Flags.DadTyreHasBeenStolen = true;
    Flags.DadHideMotorcycleJunk = true;
    motorcycle.GetComponentInChildren<AnimationController>().Play("Idle Broken");
    transform.position = new Vector3(motorcycle.position.x - 12, motorcycle.position.y - 6, 0);

    Director.Enqueue(
      ScriptEvent.Do(() => {
        CameraSystem.SnapTo(bird.transform.position);
      }),
      manager.ScriptedPlayCustom("Bird Fight"),
      ScriptEvent.Do(() => {
        bird.SetActive(true);
        CameraSystem.SnapTo(bird.transform.position);
        CameraSystem.Follow(bird.transform, false);
      }).ThenRepeat(delegate {
        // The bird flies right at 88 units/s with the camera following it, until x passes 700.
        bird.transform.position = new Vector3(bird.transform.position.x + Time.deltaTime * 88, bird.transform.position.y, bird.transform.position.z);
      }).Until(() => bird.transform.position.x > 700),
      1,
      ScriptEvent.Do(() => {
        CameraSystem.SnapTo(transform.position);
      }),
      Dialogue2.ScriptPlay("Sad About Tyre", gameObject),
      0.5,
      ScriptEvent.Do(() => CameraSystem.Follow(Player.Current.transform, false))
    );
  }

  void DropsyReturnsTyre() {
    // The flag is set at once, so Start shows the repaired state on later loads even if the scene
    // changes mid-sequence.
    Flags.DadTyreHasBeenReturned = true;

    Director.Enqueue(
      ScriptEvent.Do(() => Player.Dropsy.GiveObject(TyreSprite)).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(Inventory.Remove, "Tyre"),
      Dialogue2.ScriptPlay("Thanks For Tyre", gameObject),
      ScriptEvent.Do(() => {
        Dialogue2.Play("Happy", gameObject);
        SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
      }),
      2f,
      ScreenFader.ScriptFadeOut(),
      1f,
      ScriptEvent.Do(() => {
        // The motorcycle swap and the return to the work animations happen while the screen is
        // faded out, so the repair is never shown.
        motorcycleController.Play("Idle Trailer");
        SoundPlayer.Play("Audio/Sounds/World SFX/fixcrap");
        manager.IdleAnimation = "Work Idle";
        manager.TalkingAnimation = "Work Talk";
        manager.WalkingAnimation = "Work Walk";
      }),
      4f,
      ScreenFader.ScriptFadeIn(),
      2f,

      Dialogue2.ScriptPlay("Come With Me To Work?", gameObject),
      0.5f,
      ScriptEvent.Do(Dropsy.SoundDelighted),
      Player.Dropsy.manager.ScriptedPlayCustom("Dance"),
      walker.ScriptWalkTo(motorcycle.position.x + 48, motorcycle.position.y + 3, Directions.None),
      0.2f,

      Player.Dropsy.walker.ScriptWalkTo(new Vector3(-60, -3), Directions.Up),
      0.2f, // little wind down animation
      ScriptEvent.Do(() => {
        // Both player characters are disabled and dad's sprite is hidden, so the pair appear only
        // inside the motorcycle's "Dad Dropsy Work Start" animation.
        Player.Dropsy.Enabled = false;
        Player.Eughh.Enabled = false;
        transform.GetComponentInChildren<SpriteRenderer>().enabled = false; // face of dad management is silly
        SoundPlayer.Play("Audio/Sounds/World SFX/motorcycle");
        motorcycle.GetComponentInChildren<AnimationController>().Play("Dad Dropsy Work Start");
        CameraSystem.Unfollow();
      }),
      0.3,
      ScriptEvent.Repeat(() => {
        motorcycle.position += new Vector3(100 * Time.deltaTime, 0);
        // Accelerate over time
        if (motorcycle.position.x > 100) {
          motorcycle.position += new Vector3(100 * Time.deltaTime, 0);
        }
        if (motorcycle.position.x > 200) {
          motorcycle.position += new Vector3(100 * Time.deltaTime, 0);
        }
      }).Until(() => motorcycle.position.x > 500),
      ScriptEvent.Do(() => {
        // Time is paused, and the flag makes Start hide dad and the bike until DadLeftJunkyard is
        // set.
        Clock.PauseTime = true;
        Flags.DadGoneToWorkAgain = true; // Guarantees that he only leaves once
        SceneBridge.ChangeToScene("City Main");
        CameraSystem.Follow(Player.Dropsy.transform, false);
      })
    );
  }

  private void FaintAfterWork() {
    // The flag is set first so Update does not call this again. BehaviourDadSick later relies on
    // DadSickInside and DropsyHasWokenUp, which are set at the end of this sequence.
    Flags.DadHasFainted = true;
    motorcycleController.Play("Idle No Trailer");
    transform.position = new Vector3(80, -10, 0);
    Player.Dropsy.transform.position = new Vector3(40, -30, 0);
    manager.IdleAnimation = "Sick Idle";
    CameraSystem.SnapTo(Player.Dropsy.transform.position);
    // BehaviourTV reads Strings.TVChannel in Awake, so the TV in the next scene starts on this
    // channel and is switched on.
    Strings.TVChannel = "SnackAd";
    Flags.TVIsOn = true;

    Director.Enqueue(
      0.2,
      Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
      SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough-inportapotty"),
      manager.ScriptedPlayCustom("Cough Bad"),
      SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough3"),
      0.5,
      ScriptEvent.Do(() => manager.PlayCustom("Faint")),
      0.5,
      SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dad-fall"),
      ScriptEvent.Do(() => SoundPlayer.Play("Audio/Sounds/UISounds/incedental-suspense")),
      Player.Dropsy.walker.ScriptWalkTo(75, -30, Directions.Right),
      0.1,
      Player.Dropsy.manager.ScriptedPlayCustom("Crouch"),
      1,
      ScreenFader.ScriptFadeOut(),
      2,
      ScriptEvent.Do(delegate {
        Flags.DadSickInside = true;
        Flags.DropsyHasWokenUp = true;
        SceneBridge.ChangeToScene("Bigtop Living Area");
      }),
      1,
      ScriptEvent.Do(() => {
        // This runs 1 s after the scene change, in the living area, and places Dropsy at (486,
        // 15), the same seat BehaviourDadSick walks him back to.
        Player.Dropsy.transform.position = new Vector3(486, 15, 0);
        CameraSystem.SnapTo(Player.Dropsy.gameObject);
        Player.Dropsy.walker.SetDirection(Directions.Left);
      }),
      ScreenFader.ScriptFadeIn(),
      0.1
    );
  }
}
