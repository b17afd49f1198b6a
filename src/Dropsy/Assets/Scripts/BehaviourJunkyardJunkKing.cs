/*
 * Drives the Junk King: it yells at intervals while JunkKingIsYelling is set and switches its idle
 * and talk animations on JunkKingHappy. It answers clicks and hugs only on arrival, and a hug is
 * accepted only after the soup is finished.
 */
using UnityEngine;

public class BehaviourJunkyardJunkKing : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
    private Transform hugpoint;
    
    /// <summary>
    /// Counts down 50 per second. Starting at 100, the first yell comes after 2 seconds and later
    /// yells every 3.6 seconds (180 / 50). The timer also runs while the king is quiet, so a yell
    /// follows at once when yelling turns on.
    /// </summary>
    private float timer = 100;
    private void Awake()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
        hugpoint = GameObject.Find("JunkKingHugPoint").transform;
    }
    
    private void Update()
    {
        timer -= 50 * Time.deltaTime;

        if (timer < 0 && Flags.JunkKingIsYelling)
        {
            timer = 180;

            // Random.Range with integers leaves out the upper bound, so this picks "Yell1" to
            // "Yell3".
            Dialogue2.Play("Yell" + Random.Range(1, 4), gameObject);
        }

        manager.IdleAnimation = Flags.JunkKingHappy ? "Idle Happy" : "Idle";
        manager.TalkingAnimation = Flags.JunkKingHappy ? "Talk Happy" : "Yell";
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Click")
            {
                Talk();
            }
            else if (action == "Hug")
            {
                Hug();
            }
            else
            {
                return EventResponse.Unhandled;
            }

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void Talk()
    {
        if (Flags.JunkSoupFinished)
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Like Dropsy", gameObject));
        }
        else
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Yell1", gameObject));
        }
    }
    
    private void Hug()
    {
        if(Flags.JunkSoupFinished)
        {
            // Dropsy walks to the hug point and faces up-left, and the arrival callback starts
            // both hug animations.
            Director.Enqueue(
                Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.UpLeft,
                    () =>
                    {
                        Player.Dropsy.manager.PlayCustom("Hug Success Side");
                        manager.PlayCustom("Hug");
                        Flags.HuggedJunkKing = true;
                    }));
        }
        else
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Yell1", gameObject));
        }
    }
}
