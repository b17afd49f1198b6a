/*
 * Handles clicks and hugs on the space mom. A click plays a dialogue line directly. A hug turns
 * off fading to white, plays both hug animations, fades out, changes to the Credits scene and then
 * fades back in.
 */
using UnityEngine;

public class SpaceMom : MonoBehaviour, IHandleEvents {

  AnimationManager manager;

  public void Awake () {
    manager = GetComponentInChildren<AnimationManager>();
  }

  public EventResponse HandleEvent (string type, string action) {
    if (type == "Arrive" && action == "Click") {
      Dialogue2.Play("Love Dropsy", gameObject);
      return EventResponse.Handled;
    }

    if (type == "Arrive" && action == "Hug") {
      ScreenFader.FadesToWhite = false;

      Director.Enqueue(
        ScriptEvent.Do(delegate() {
          Player.Dropsy.manager.PlayCustom("Hug SpaceMom");
          manager.PlayCustom("Hug");
        }), 10,
        ScreenFader.ScriptFadeOut(), 5,
        ScriptEvent.Do(delegate() {
          SceneBridge.ChangeToScene("Credits");
        }),
        ScreenFader.ScriptFadeIn()
      );
      return EventResponse.Handled;
    }

    return EventResponse.Unhandled;
  }
}
