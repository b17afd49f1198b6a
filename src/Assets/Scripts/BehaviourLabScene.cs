/*
 * Sets up the lab room from global flags and keeps it in step with martini mode. Start puts the
 * door, incubator, tube and disco balls straight into their final states and picks the music.
 * Update watches Flags.LabRobotsMartiniMode and shows one of the two switch visuals. On each
 * change it replays the disco animations, swaps the music and points the camera at the robot guard
 * until that guard's custom animation ends.
 */
using UnityEngine;

public class BehaviourLabScene : MonoBehaviour {

  GameObject martiniSwitch;
  GameObject guardSwitch;
  AudioClip martiniMusic;

  void Start () {
    martiniMusic = Resources.Load<AudioClip>("Audio/Music/WAV/Martini Mode");
    martiniSwitch = GameObject.Find("Switch Martinis").transform.FindChild("Visuals").gameObject;
    guardSwitch = GameObject.Find("Switch Guard").transform.FindChild("Visuals").gameObject;

    var door = GameObject.Find("Computer Door");
    if (Flags.LabDoorUnlocked) {
      door.GetComponent<AnimationController>().Play("Blasted");
    }

    var incubator = GameObject.Find("Computer Incubator");
    var tube = GameObject.Find("Tube");
    if (Flags.TubeAscended) {
      incubator.GetComponent<AnimationController>().Play("Blasted");
      tube.GetComponent<AnimationController>().Play("Ascend");
    }

    var disco1 = GameObject.Find("Disco Ball 1").GetComponent<AnimationController>();
    var disco2 = GameObject.Find("Disco Ball 2").GetComponent<AnimationController>();
    if (Flags.LabRobotsMartiniMode) {
      disco1.Play("Descend");
      disco2.Play("Descend");
      MusicPlayer.PlayMusic(martiniMusic);
    } else {
      disco1.Play("Ascend");
      disco2.Play("Ascend");
      MusicPlayer.PlayRoomTracks();
    }
    // Jumping to the last frame makes the disco balls appear already in place on load instead of
    // animating.
    disco1.SkipToLastFrame();
    disco2.SkipToLastFrame();
    // Recording the starting mode keeps Update from treating its first frame as a change.
    wasMartini = Flags.LabRobotsMartiniMode;

  }

  bool wasMartini;
  bool once;
  void Update () {
    bool isMartini = Flags.LabRobotsMartiniMode;

    // once is false on the first Update, so the switch visuals are set from the second frame on.
    if (once) {
      martiniSwitch.SetActive(isMartini);
      guardSwitch.SetActive(!isMartini);
    }
    once = true;
    
    if(isMartini != wasMartini){

      var disco1 = GameObject.Find("Disco Ball 1").GetComponent<AnimationController>();
      var disco2 = GameObject.Find("Disco Ball 2").GetComponent<AnimationController>();

      if (isMartini){
        disco1.Play("Descend");
        disco2.Play("Descend");
        MusicPlayer.PlayMusic(martiniMusic);
      } else {
        disco1.Play("Ascend");
        disco2.Play("Ascend");
        MusicPlayer.PlayRoomTracks();
      }

      wasMartini = isMartini;

      // Robot lab guard on camera when turning on/off his martini mode.
      var robot = GameObject.Find("Robot Guard");
      var manager = robot.GetComponent<AnimationManager>();

      // The camera follows the robot now. The queued event waits until the robot's
      // AnimationManager is no longer playing a custom animation, then returns the camera to
      // whoever is the current player.
      CameraSystem.Follow(robot.transform, false);

      Director.Enqueue(
        ScriptEvent.WaitFor(manager.NotPlayingCustom)
        .ThenDo(delegate() {
          CameraSystem.Follow(Player.Current.transform, false);
        })
      );
    }
  }
}
