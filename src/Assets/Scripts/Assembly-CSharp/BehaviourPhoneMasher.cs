/*
 * On a Mash event, restarts the animations of a few randomly chosen phone digits.
 */
using UnityEngine;


public class BehaviourPhoneMasher : MonoBehaviour, IHandleEvents {
  public AnimationController[] digits;

  public EventResponse HandleEvent(string type, string action) {
    if (type == "Mash") {
      // Next(2, 6) gives 2 to 5 restarts, and Next(12) picks index 0 to 11, so digits needs at
      // least 12 entries. The same digit may be picked more than once.
      for (int i = Util.random.Next(2, 6); i-- > 0;) {
        digits[Util.random.Next(12)].Restart();
      }
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }
}
