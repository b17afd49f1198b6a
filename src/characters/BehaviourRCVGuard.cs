/*
 * Scripts the Red Clay Valley guard, who blocks the player until Flags.DropsyCanEnterRCV is set.
 * Each frame, Update either keeps the guard stepped aside once entry is allowed, or halts the
 * player when they come too close. HandleEvent sends items and clicks to short Director scripts;
 * the Thor Amulet one grants entry and hugs. Any unmatched arrival action makes the guard stop the
 * player, so every "Arrive" event is reported handled.
 */
using System;
using UnityEngine;

/// <summary>
/// BehaviourRCVGuard is the scripting controller for the Red Clay Valley guard.
/// </summary>
public class BehaviourRCVGuard
: MonoBehaviour, IHandleEvents
{
    /// <summary>
    /// The animation controller for the guard.
    /// </summary>
    private AnimationController animController;
    /// <summary>
    /// Used for custom animations and the talking pose; animController above is used for
    /// interrupt-style talk clips.
    /// </summary>
    private AnimationManager animManager;
    private Walker walker;
    /// <summary>
    /// The two Sprite fields are assigned from outside; nothing in this class reads them.
    /// </summary>
    public Sprite GiveAmulet;
    public Sprite GiveGarlic;
    /// <summary>
    /// Called automatically by MonoBehaviour.
    /// Gets the AnimationController component attacthed to this object.
    /// </summary>
    private void Start ()
    {
        animController = GetComponentInChildren<AnimationController>();
        animManager = GetComponent <AnimationManager>();
        walker = GetComponent <Walker>();
    }
    
    /// <summary>
    /// Called automatically by MonoBehaviour.
    /// Moves the guard aside if Flags.DropsyCanEnterRCV is true,
    /// otherwise halts the player when too close.
    /// </summary>
    private void Update ()
    {
        // Looked up by name every frame; once entry is allowed it is moved next to the guard's
        // aside position.
        GameObject walkToPoint = GameObject.Find ("RCGuardWalkToPoint");
        if (Flags.DropsyCanEnterRCV)
        {
            animManager.TalkingAnimation = "Talk Happy";
            // Re-applied every frame while the flag is set, which keeps the guard out of the way
            // whatever moved him.
            transform.position = new Vector3 (-172, -34, 0);
            walkToPoint.transform.position = new Vector3 (-136, -40, 0);
        }
        else if (!Director.BlockControl) {
            // Checked only while Director.BlockControl is false. With the guard at x = -200, a
            // player at x = -160 is under -150 and is halted and walked back 50 units.
            if (Player.Current.transform.position.x <
            transform.position.x + 50){
                Halt (true);
            }
        }
    }
    
    /// <summary>
    /// Responds to mouse click events.
    /// </summary>
    public EventResponse HandleEvent (string type, string action)
    {
        if (type == "Arrive")
        {
            // Items and clicks behave differently before and after entry is allowed, so the flag
            // is read once and every branch tests it.
            bool can = Flags.DropsyCanEnterRCV;
            if (action == "Click" && can){
                TalkGuard();
            } else
            if (action == "Hug" && can) {
                HugGuard();
            } else
            if (action == "Thor Amulet" && can) {
                Player.FireEvent (
                    "Shrug",
                    null
                ); // Can't pull cheeky crap here.
            } else
            if (action == "Thor Amulet" && !can) {
                TakeAmulet();
            } else
            if (action == "Garlic" && can) {
                Player.FireEvent (
                    "Shrug",
                    null
                ); // Can't jeopardise their case
            } else
            if (action == "Garlic" && !can) {
                TakeGarlic();
            } else
            if (action == "Vampire Mask" && !can){
                GetVampired();
            } else
            if (action == "Picture Half 2"){
                // The picture branch ignores the entry flag and works in either state.
                TakePicture();
            } else
            {
                // Any action not matched above, such as the Vampire Mask once entry is allowed or
                // a Click before it, ends here.
                Halt(false); // No matter what, the guard is going to stop
                			// the player.
            }
            return EventResponse.Handled;
        }
        else
        return EventResponse.Unhandled; // not interested
    }
    
    /// <summary>
    /// Halts the player (obviously)
    /// </summary>
    /// <param name="becauseTooClose">If true, WalkTo on the player.</param>
    private void Halt (bool becauseTooClose)
    {
        Player player = Player.Current;

        // The player stops at once, before the queued warning plays.
        player.walker.Stop();
        Director.Enqueue(
            ScriptEvent.Do (delegate() {
                    animController.PlayAsInterrupt("Talk");
                    Dialogue2.Find("You Shall Not Pass", gameObject).Play();
                }
            ),
            3.0f,
            becauseTooClose
                ? player.walker.ScriptWalkTo(
                        player.transform.position.x + 50f,
                        player.transform.position.y,
                        Directions.Left
                   )
                : null,
            ScriptEvent.Do(Dropsy.SoundSad)
        );
        // The shrug is queued after the halt script, so it follows the sad sound.
        player.EnqueueShrug();
    }
    
    private void TakeGarlic () {
        Player player = Player.Current;
        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Garlic"),
            ScriptEvent.Do (delegate() {
                    animController.PlayAsInterrupt("Talk");
                    Dialogue2.Find("Garlic Is Not Enough", gameObject).Play();
                }
            )
        );
    }
    
    private void TakePicture () {
        Player player = Player.Current;
        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Picture Half 2"),
            ScriptEvent.Do (delegate() {
                    animController.PlayAsInterrupt("Talk");
                    Dialogue2.Play("Shaman Is Wacko", gameObject);
                }
            )
        );
    }
    
    private void TakeAmulet () {
        Player player = Player.Current;
        // Sets the happy talking pose before "I Am Convinced"; it stays for later dialogue such as
        // "Enjoy RCV".
        animManager.TalkingAnimation = "Talk Happy";
        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Thor Amulet"),
            ScriptEvent.Do (delegate() {
                    Dialogue2.Find("I Am Convinced", gameObject).Play();
                }
            ),
            5f,
            ScriptEvent.Do (delegate() {
                    animManager.PlayCustom ("Wave Through");
                    // Moves the guard to the same aside spot Update then enforces once the flag is
                    // set three seconds later.
                    transform.position = new Vector3 (-172, -34, 0);
                }
            ),
            3.0f,
            ScriptEvent.Do (delegate() {
                    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
                    // From here Update stops halting the player and keeps the guard aside, and
                    // Dropsy walks through toward the valley.
                    Flags.DropsyCanEnterRCV = true;
                    Dropsy.SoundDelighted();
                    Player.Dropsy.walker.WalkTo(-139, -40, Directions.Up);
                }
            ),
            1.0f,
            ScriptEvent.Do (delegate() {
                   Player.Dropsy.GetComponent<AnimationManager>().
                       PlayCustom ("Hug Success Side");
                   animManager.PlayCustom ("Hugged");
                }
            ),
            1.5f,
            ScriptEvent.Do (delegate() {
                    // Set after the 1.5-second hug animations finish.
                    Flags.HuggedRCVGuard = true;
                    Flags.DropsyCanEnterRCV = true;
                }
            )
        );
    }
    
    private void TalkGuard () {
        animManager.TalkingAnimation = "Talk Happy";
        Director.Enqueue (
            ScriptEvent.Do (delegate() {
                Dialogue2.Find("Enjoy RCV", gameObject).Play();
            }
            )
        );
    }
    
    /// <summary>
    /// Only plays after entry is allowed; the trailing 1.5 holds the script while the hug
    /// animations run.
    /// </summary>
    private void HugGuard () {
            Director.Enqueue (
            ScriptEvent.Do (delegate() {
                    SoundPlayer.Play("Audio/Sounds/Characters/People Speech/woman-laugh");
                    Player.Dropsy.GetComponent<AnimationManager>().
                        PlayCustom ("Hug Success Side");
                    animManager.PlayCustom ("Hugged");
                }
            ),
            1.5f
            );
    }
    
    public void GetVampired(){      
        // The talking pose stays "Vampire" until TakeAmulet or TalkGuard sets "Talk Happy".
        animManager.TalkingAnimation = "Vampire";
        Director.Enqueue (
            SoundPlayer.ScriptPlay(
                "Audio/Sounds/new sounds/dropsy-spook2"
            ),
            Player.Dropsy.manager.ScriptedPlayCustom("Vampire"),
            ScriptEvent.Do (delegate () {
                Dialogue2.Find("No Vampires!!", gameObject).Play();
            }
        )
        );
    }
}
