/*
 * Drives a lab guard robot that patrols one of two fixed waypoint routes, chosen by which side of
 * x = 0 it stands on, and fires at the player when close and outside every safe-area polygon. Each
 * Update either reacts to a change in Flags.LabRobotsMartiniMode by stopping and playing a
 * transition animation, or patrols and, once fireCooler runs out, calls TryShoot. TryShoot spawns
 * a reticule and turns the walker toward the player. The turn callback calls Fire, whose Shooting
 * state pauses patrolling and re-aiming until the shoot animation ends. The guard that ran Awake
 * last also plays the transition sounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BehaviourLabRoboGuard : MonoBehaviour {
  AnimationController controller;
  AnimationManager manager;
  Walker walker;
  bool shuddered;
  enum States {
    Patrolling,
    Alerted,
    Shooting
  };
  /// <summary>
  /// Starts as Patrolling, the enum's default value; only Patrolling lets Update advance the route,
  /// and Shooting stops TryShoot from turning the guard again.
  /// </summary>
  States state;
  bool isMartini;
  /// <summary>
  /// Every instance assigns itself in Awake, so this holds whichever guard awoke last, and only
  /// that one plays the transition sounds.
  /// </summary>
  static BehaviourLabRoboGuard mainMartini;
  /// <summary>
  /// Seconds the walker has been stopped at the current waypoint; Patrol moves on once this reaches
  /// 1.
  /// </summary>
  float stoppedTimer;
  int patrolIndex;
  Vector2[] leftPatrol;
  Vector2[] rightPatrol;
  /// <summary>
  /// Seconds left before TryShoot may run; it starts at 0, so a guard can aim on its first ordinary
  /// frame, and becomes 4 after each shot.
  /// </summary>
  float fireCooler;
  /// <summary>
  /// Spawn offset of the blast relative to the guard, keyed by facing; Fire looks it up with
  /// walker.direction, so the facing must be one of these eight keys.
  /// </summary>
  Dictionary<Directions,Vector3> muzzleOffsets;
  PolygonCollider2D[] safeAreas;
  /// <summary>
  /// Highest strip index already handled by MartiniSoundHooks during the current transition
  /// animation.
  /// </summary>
  int martiniFrame;
  /// <summary>
  /// Aim marker; while it exists TryShoot does not spawn another or repeat the warning sounds, and
  /// Fire destroys it when the blast spawns.
  /// </summary>
  GameObject reticule;

  /// <summary>
  /// Fills the waypoint routes and the muzzle table when the component is constructed, before Awake
  /// runs.
  /// </summary>
  public BehaviourLabRoboGuard () {
    // Route used while the guard's x is negative; Patrol visits the points in order and wraps back
    // to the first.
    leftPatrol = new Vector2[] {
      new Vector2(-360, -80),
      new Vector2(-350, -60),
      new Vector2(-300, -40),
      new Vector2(-180, -40),
      new Vector2(-160, -45),
      new Vector2(-160, -80)
    };
    rightPatrol = new Vector2[] {
      new Vector2(360, -80),
      new Vector2(350, -70),
      new Vector2(230, -70),
      new Vector2(220, -40),
      new Vector2(150, -40),
      new Vector2(150, -80)
    };
    muzzleOffsets = new Dictionary<Directions,Vector3>();
    muzzleOffsets.Add(Directions.UpLeft, new Vector3(-14, 52, 0.01f));
    muzzleOffsets.Add(Directions.Left, new Vector3(-39, 50, 0));
    muzzleOffsets.Add(Directions.DownLeft, new Vector3(-42, 38, -0.01f));
    
    muzzleOffsets.Add(Directions.UpRight, new Vector3(41, 53, 0.01f));
    muzzleOffsets.Add(Directions.Right, new Vector3(39, 49, 0));
    muzzleOffsets.Add(Directions.DownRight, new Vector3(20, 40, -0.01f));

    muzzleOffsets.Add(Directions.Up, new Vector3(22, 34, 0.01f));
    muzzleOffsets.Add(Directions.Down, new Vector3(-21, 29, -0.01f));
  }

  /// <summary>
  /// When martini mode is already on at load, the guard starts directly in martini animations, so
  /// Update sees no mismatch and plays no transition.
  /// </summary>
  void Awake () {
    mainMartini = this;
    controller = gameObject.GetComponentInChildren<AnimationController>();
    manager = gameObject.GetComponent<AnimationManager>();
    walker = gameObject.GetComponent<Walker>();
    if (Flags.LabRobotsMartiniMode) {
      isMartini = true;
      manager.IdleAnimation = "Jolt Martini";
      manager.WalkingAnimation = "Idle Martini";
      manager.TalkingAnimation = "Idle Martini";
    }
  }

  void Start () {
    // Collects every polygon collider on the single object named Safe Areas; TryShoot tests the
    // player against all of them.
    safeAreas = GameObject.Find("Safe Areas").GetComponents<PolygonCollider2D>();
  }

  void Update () {
    // A mismatch between the global flag and isMartini means the mode was toggled; isMartini flips
    // only in the animation's completion callback, so until then this branch runs each frame and
    // the guard neither patrols nor shoots.
    if (isMartini && !Flags.LabRobotsMartiniMode) {
      walker.Stop ();
      manager.PlayCustom("Start Gun", delegate() {
        isMartini = false;
        manager.IdleAnimation = "Jolt";
        manager.WalkingAnimation = "Idle";
        manager.TalkingAnimation = "Idle";
      });
    } else if(!isMartini && Flags.LabRobotsMartiniMode) {
      walker.Stop ();
      manager.PlayCustom("Start Martini", delegate() {
        isMartini = true;
        manager.IdleAnimation = "Jolt Martini";
        manager.WalkingAnimation = "Idle Martini";
        manager.TalkingAnimation = "Idle Martini";
      });
    } else {
      if (state == States.Patrolling) {
        Patrol ();
      }
      
      // Counts the cooldown down by frame time; TryShoot runs on any frame where it is 0 or below.
      if (fireCooler > 0) {
        fireCooler -= Time.deltaTime;
      } else {
        TryShoot();
      }
    }

    // Only one guard plays the martini sounds.
    if(mainMartini == this){
      MartiniSoundHooks();
    }
  }

  /// <summary>
  /// Plays sounds on chosen strip frames of the two transition animations. martiniFrame only rises
  /// while an animation plays, so each listed frame sounds once even though Update calls this every
  /// game frame. For example, at stripIndex 11 of Start Martini the first call plays the sound and
  /// sets martiniFrame to 11, and later calls at index 11 return early.
  /// </summary>
  void MartiniSoundHooks(){
    if (controller.Playing == "Start Martini"){
      // Remember current frame so a sound is not played
      // multiple times on the same frame.
      if (martiniFrame >= controller.stripIndex){
        return;
      } else {
        martiniFrame = controller.stripIndex;

        if(controller.stripIndex == 11){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-1-draweropen");
        } else if (controller.stripIndex == 18){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 23){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-3-grabgun");
        } else if (controller.stripIndex == 24){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 30){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 34){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-4-grabmartini");
        } else if (controller.stripIndex == 35){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 40){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 45){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 48){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-5-bottlespin");
        } else if (controller.stripIndex == 55){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-7-pour");
        } else if (controller.stripIndex == 57){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 62){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-6-shake");
        } else if (controller.stripIndex == 69){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-7-pour");
        } else if (controller.stripIndex == 73){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 84){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-8-olive");
        } else if (controller.stripIndex == 85){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-1-draweropen");
        }
      }
    } else if (controller.Playing == "Start Gun"){
      // Remember current frame so a sound is not played
      // multiple times on the same frame.
      if (martiniFrame >= controller.stripIndex){
        return;
      } else {
        martiniFrame = controller.stripIndex;
        if(controller.stripIndex == 1){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-1-draweropen");
        } else if (controller.stripIndex == 6){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 11){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-4-grabmartini");
        } else if (controller.stripIndex == 12){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 17){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 23){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-3-grabgun");
        } else if (controller.stripIndex == 24){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-2-roboticarm");
        } else if (controller.stripIndex == 29){
          SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/martini/robot-martini-1-draweropen");
        }
      }
    } else {
      // Reset once neither transition plays, so low frames of the next one, such as Start Gun
      // frame 1, are not skipped as already handled.
      martiniFrame = 0;
    }
  }

  /// <summary>
  /// Runs only when the cooldown is spent and the guard is not in martini mode. Distance is
  /// measured in the xy plane, ignoring depth. The player must be within 128 units and outside
  /// every safe area.
  /// </summary>
  void TryShoot () {
    if (isMartini)
      return;
      
    // See if Dropsy is too far. If so, do nothing.
    float d = Vector3.Distance(new Vector3(transform.position.x, transform.position.y, 0), new Vector3(Player.Current.transform.position.x, Player.Current.transform.position.y, 0));
    if (d > 128f) {
      return;
    }
    
    // Or, if Dropsy is in a safe area, do nothing.
    foreach(PolygonCollider2D poly in safeAreas) {
      if (poly.OverlapPoint(Player.Current.transform.position)) {
        return;
      }
    }
    
    // The first call in range creates the reticule and plays both warning sounds; later calls
    // reuse it until Fire destroys it.
    if (reticule == null) {
      reticule = GameObject.Instantiate(Resources.Load("Prefabs/Effects/Robot Reticule") as GameObject);
      SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot-warning");
      SoundPlayer.Play("Audio/Sounds/Characters/Robo Speech/robovoice (15)");
    }
    
    // diff points from the player to the guard; Util turns it into an angle and then into a
    // Directions value for the turn.
    Vector3 diff = transform.position - Player.Current.transform.position;
    float angle = Util.AngleFromVector(diff);
    Directions dir = Util.DirectionFromAngle(angle, true);

    // Outside Shooting, the marker snaps to the player and the walker turns, calling Fire when the
    // turn completes.
    if (state != States.Shooting) {
      reticule.transform.position = Player.Current.transform.position;
      walker.TurnTo(dir, Fire);
    }
    
    // When the current player is Dropsy the marker sits 32 units above the player's position. This
    // also runs during Shooting, so the marker keeps tracking until the blast spawns.
    if (Player.Current == Player.Dropsy) {
      reticule.transform.position = Player.Current.transform.position + new Vector3(0, 32, 0);
    }

  }

  /// <summary>
  /// Plays the shoot animation named after the current facing, e.g. "Shoot Left". The callback
  /// passed with 10 spawns a blast at the facing's muzzle offset, aimed at the reticule, then
  /// removes the reticule. The completion callback returns to Patrolling with a 4-second cooldown.
  /// </summary>
  void Fire() {
    state = States.Shooting;
    manager.PlayCustom("Shoot " + walker.direction.ToString(), delegate() {
      state = States.Patrolling;
      fireCooler = 4f;
    }, 10, delegate() {
      // With no reticule there is no target, so no blast is spawned.
      if (reticule != null) {
        SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot--shoot-fire");
        GameObject blast = GameObject.Instantiate(Resources.Load("Prefabs/Effects/Lazer Blast") as GameObject);
        blast.GetComponent<BehaviourLabLazerblast>().target = reticule.transform.position;
        blast.transform.position = transform.position + muzzleOffsets[walker.direction];
        GameObject.Destroy(reticule);
        reticule = null;
        fireCooler = 4f;
      }
    });
  }

  /// <summary>
  /// The route is picked by the guard's current side of x = 0, and patrolIndex carries over if it
  /// crosses. After the walker has been stopped for 1 second, the index advances and wraps from 5
  /// to 0, then the guard walks to that point. Because patrolIndex starts at 0, the first walk goes
  /// to index 1.
  /// </summary>
  void Patrol () {
    Vector2[] path = transform.position.x < 0 ? leftPatrol : rightPatrol;
    if (walker.IsStopped()) {
      
      if (stoppedTimer < 1f) {
        stoppedTimer += Time.deltaTime;
      } else {
        stoppedTimer = 0f;
        patrolIndex++;
        if (patrolIndex >= path.Length) {
          patrolIndex = 0;
        }
        walker.WalkTo(path[patrolIndex], Directions.None, null);
      }
    }
  }

}
