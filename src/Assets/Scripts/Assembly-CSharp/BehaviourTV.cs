/*
 * A TV with power and channel knobs. The channel lives in Strings.TVChannel and the power state in
 * Flags.TVIsOn, so both persist across scenes. Update mirrors the power state to both screen
 * renderers and to the knob sprites every frame. LateUpdate copies the small screen's sprite onto
 * the full screen. Channels are the entries of the controller's animation library, cycled in
 * order.
 */
using UnityEngine;


public class BehaviourTV : MonoBehaviour, IHandleEvents {
  public AnimationController controller;
  public SpriteRenderer smallScreenRenderer;
  public SpriteRenderer fullScreenRenderer;
  public SpriteRenderer powerKnob;
  public SpriteRenderer channelKnob;
  public Sprite knobOn;
  public Sprite knobOff;
  public Sprite[] knobChannels;
  /// <summary>
  /// Tracked separately from the channel and reset to 0 on each load.
  /// </summary>
  int knobChannelIndex = 0;
  string channelName;

  private void Awake() {
    channelKnob = GameObject.Find("Channel Knob").GetComponent<SpriteRenderer>();
    powerKnob   = GameObject.Find("Power Knob").GetComponent<SpriteRenderer>();

    channelName = Strings.TVChannel;
    // With no stored channel, ChangeChannel finds no match, so -1 becomes 0 and the first library
    // entry plays.
    if (string.IsNullOrEmpty(channelName)) {
      ChangeChannel();
    } else {
      controller.Play(channelName);
    }
  }

  private void Update() {
    fullScreenRenderer.enabled = smallScreenRenderer.enabled = Flags.TVIsOn;
    powerKnob.sprite = Flags.TVIsOn ? knobOn : knobOff;
    channelKnob.sprite = knobChannels[knobChannelIndex];
  }

  private void LateUpdate() {
    // LateUpdate runs after every Update this frame, so the full screen copies the sprite the
    // small screen ended up with.
    fullScreenRenderer.sprite = smallScreenRenderer.sprite;
  }

  public EventResponse HandleEvent(string type, string action) {
    if (type == "Change Channel") {
      ChangeChannel();
    } else if (type == "Power") {
      TogglePower();
    } else {
      return EventResponse.Unhandled;
    }
    return EventResponse.Handled;
  }

  void ChangeChannel() {
    int channelIndex = -1;
    // Find which index is the current one
    for (int i = 0; i < controller.Library.Length; i++) {
      if (controller.Library[i].Name == Strings.TVChannel) {
        channelIndex = i;
      }
    }

    // Switch to next channel
    channelIndex++;
    // For example, with 3 channels and the current one at index 2, index 3 wraps to 0.
    if (channelIndex >= controller.Library.Length) {
      channelIndex = 0;
    }
    channelName = controller.Library[channelIndex].Name;

    // Update everything
    controller.Play(channelName);
    Strings.TVChannel = channelName;
    knobChannelIndex++;
    // The knob image cycles through its own array, independent of the library length.
    if (knobChannelIndex >= knobChannels.Length) knobChannelIndex = 0;
  }

  void TogglePower() {
    Flags.TVIsOn = !Flags.TVIsOn;
  }
}
