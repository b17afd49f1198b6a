/*
 * Guards the theme park entrance until Dropsy shows a snack ID. Until the ID flag is set, each
 * frame stops any uncontrolled approach closer than 40 units left of the guard and pushes the
 * player back. Arrivals with the ID card let him through, while any other action gets a halt or a
 * reminder.
 */
using System;
using UnityEngine;

public class BehaviourThemeParkGuard : MonoBehaviour, IHandleEvents
{
    private AnimationController animController;
    private AnimationManager manager;

    private void Start()
    {
        this.animController = this.GetComponentInChildren<AnimationController>();
        this.manager = this.GetComponent<AnimationManager>();
    }

    /// <summary>
    /// Every "Arrive" returns Handled. "ID Card" passes, "Click" talks, and any other action
    /// triggers the halt.
    /// </summary>
    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "ID Card")
            {
                ShowID();
            }
            else if (action == "Click")
            {
                Talk();
            }
            else
            {
                Halt(true);
            }
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    void Update()
    {
        if (!Director.BlockControl && !Flags.DropsyHasShownID)
        {
            // For example, with the guard at x 100, a player at x 61 is past 60 and is halted.
            if (Player.Current.transform.position.x > transform.position.x - 40)
            {
                Halt(true);
            }
        }
    }

    void Talk()
    {
        if (Flags.DropsyHasShownID)
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Proceed", gameObject));
        }
        else
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Have Snack ID", gameObject));
        }
    }

    void Halt(bool tooClose)
    {
        Player p = Player.Current;

        // Stopping the walker immediately cuts off the approach before the queued halt scene
        // plays.
        p.walker.Stop();
        this.manager.TalkingAnimation = "Halt";
        animController.PlayAsInterrupt("Halt");

        ScriptEvent scriptmovement = ScriptEvent.Do(() =>
        {
            SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
            Player.Dropsy.manager.PlayCustom("Scared");
        });
        ScriptEvent talk = ScriptEvent.Do(() =>
        {
            this.manager.TalkingAnimation = "Talk";
        });
        ScriptEvent showSnackID = Dialogue2.ScriptPlay("Have Snack ID", gameObject);
        // The retreat is 60 units left and 10 down from where the player stands when Halt is
        // called. "Shrug" fires after the walk.
        ScriptEvent move = p.walker.ScriptWalkTo(p.transform.position.x - 60, p.transform.position.y - 10, Directions.Right, () => Player.FireEvent("Shrug"));
        
        Director.Enqueue(scriptmovement,
            Dialogue2.ScriptPlay("Halt",gameObject),
            talk,
            showSnackID,
            tooClose ? move : null);

    }

    void ShowID()
    {
        Player p = Player.Current;
        p.walker.Stop();
        p.walker.TurnTo(Directions.Right);
        this.manager.TalkingAnimation = "Talk";
        ScriptEvent show = ScriptEvent.Do(() =>
        {
            Player.Dropsy.manager.StopCustom();
            // The ID flag is set only when this step plays, which also ends the proximity check in
            // Update. Dropsy then walks 90 right and 40 down and dances.
            Flags.DropsyHasShownID = true;
            Dialogue2.Play("Proceed", gameObject);
        });
        ScriptEvent fire = p.walker.ScriptWalkTo(p.transform.position.x + 90f, p.transform.position.y - 40, Directions.DownRight, () =>
        {
            Player.Dropsy.manager.PlayCustom("Dance");
            Dropsy.SoundDelighted();
        });
        Director.Enqueue(
            show,
            3f,
            fire
        );
    }
}
