/*
 * Makes dad lead Dropsy to bed the first time the shed is left. If DadHasShownShed is already set,
 * dad is deactivated; otherwise leaving through the bigtop exit runs GoToBed. GoToBed queues a
 * long night sequence of fades and scene changes: sleeping, the shed interior with the door's
 * "Robot" animation, sleeping again, and finally the living area, where the bed's wake-up sequence
 * is queued.
 */
using UnityEngine;


public class BehaviourDadShed : MonoBehaviour {
  Walker walker;


  private void Awake() {
    walker = GetComponent<Walker>();

    if (Flags.DadHasShownShed) {
      gameObject.SetActive(false);
    } else {
      // The hook is only added while the flag is unset, so later loads after the cutscene get
      // neither dad nor the hook.
      GameObject.Find("Exit to BigTop Outside").GetComponent<SceneBridge>().ExitHook += delegate {
        GoToBed();
        return true;
      };
    }
  }


  void GoToBed() {
    // The flag is set when the sequence is queued, before any of it plays.
    Flags.DadHasShownShed = true;

    Director.Enqueue(
      Dialogue2.ScriptPlay("Let's Go To Bed", gameObject),
      0.5,
      ScriptEvent.Do(() => {
        // WalkTo is not a scripted step, so the queue does not wait for arrival. The 0.5 s and 2 s
        // waits give both characters time to walk.
        walker.WalkTo(168, -28, Directions.None);
      }),
      0.5,
      ScriptEvent.Do(() => {
        Player.Dropsy.walker.WalkTo(168, -28, Directions.Right);
      }),

      2,
      ScreenFader.ScriptFadeOut(),
      2,
      ScriptEvent.Do(() => {
        SceneBridge.ChangeToScene("Dropsy Sleeping");
        Clock.SkipForwardTo(TimeOfDay.Night);
        Flags.OpeningNight = true;
      }),
      ScreenFader.ScriptFadeIn(),
      8,

      ScreenFader.ScriptFadeOut(),
      2,
      ScriptEvent.Do(() => {
        Clock.SkipForwardTo(TimeOfDay.Night);
        SceneBridge.ChangeToScene("Bigtop Shed Interior");
      }),
      1,
      ScriptEvent.Do(() => Player.Dropsy.Enabled = false),
      ScreenFader.ScriptFadeIn(),
      2,

      ScriptEvent.Do(() => {
        GameObject.Find("Door").GetComponent<AnimationController>().Play("Robot");
      }),
      6,
      ScreenFader.ScriptFadeOut(),
      2,
      ScriptEvent.Do(() => {
        SceneBridge.ChangeToScene("Dropsy Sleeping");
      }),
      ScreenFader.ScriptFadeIn(),

      5,
      ScreenFader.ScriptFadeOut(),
      2,
      ScriptEvent.Do(() => {
        SceneBridge.ChangeToScene("Bigtop Living Area");
      }),
      1.0,
      ScriptEvent.Do(() => {
        FindObjectOfType<Bed>().EnqueueWakeUp();
      })
    );
  }
}
