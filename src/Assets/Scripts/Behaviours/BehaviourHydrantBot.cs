/*
 * Drives a hydrant robot that answers Arrive events. A click queues its line, a hug walks Dropsy
 * to a hug point, and Eughh walks Eughh to a pee point, marks the hydrant for this scene and makes
 * the bot short out. In the snack cake complex main scene both points are the bot itself, and the
 * bot walks off and destroys itself once Dropsy passes x = -192.
 */
using UnityEngine;

public class BehaviourHydrantBot : MonoBehaviour, IHandleEvents
{
    private AnimationManager manager;
    private Walker walker;
    private Transform peepoint;
    private Transform hugpoint;
    void Start()
    {
        manager = GetComponentInChildren<AnimationManager>();
        walker = GetComponentInChildren<Walker>();

        if (Application.loadedLevelName.ToLower() != "snack cake complex main")
        {
            peepoint = GameObject.Find("HydrantBotPeePoint").transform;
            hugpoint = GameObject.Find("HydrantBotHugPoint").transform;
        }
        else peepoint = hugpoint = transform;

        // The bot is kept only in skyscraper reception, when there is no previous scene, or when
        // arriving from road farm east; otherwise it is removed.
        if (RoomProperties.CurrentSceneName.ToLower() != "skyscraper reception" &&
            RoomProperties.PreviousSceneName != null &&
            RoomProperties.PreviousSceneName.ToLower() != "road farm east")
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (Application.loadedLevelName.ToLower() == "snack cake complex main")
        {
            var p = Player.Dropsy.transform;

            // Checking IsStopped means a new walk is issued only when the walker is not already
            // moving.
            if (p.position.x > -192 && walker.IsStopped())
            {
                walker.WalkTo(-72, 0, Directions.None, () => Destroy(gameObject));
            }
        }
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
            else if (action == "Eughh")
            {
                Pee();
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
            Director.Enqueue(
                Dialogue2.ScriptPlay("New Miracle Cake", gameObject));
    }

    private void Hug()
    {
        Director.Enqueue(
            Player.Dropsy.walker.ScriptWalkTo(
                hugpoint.position.x, hugpoint.position.y, Directions.Left, () =>
                {
                    Player.Dropsy.manager.PlayCustom("Hug Success Low");

                    Flags.HuggedHydrantBot = true;
                }));
    }

    private void Pee()
    {
        Director.Enqueue(
            Player.Eughh.walker.ScriptWalkTo(
                peepoint.position.x, peepoint.position.y, Directions.Left, () =>
                {
                    Player.Eughh.manager.PlayCustom("Pee");
                    // The key includes the scene name, so each room's hydrant is marked
                    // separately, for example "Marked Hydrant Skyscraper Reception".
                    Flags.Set("Marked Hydrant " + RoomProperties.CurrentSceneName, true);
                }),
            3.0,
            manager.ScriptedPlayCustom("Angry Down"),
            manager.ScriptedPlayCustom("Short Out")
                );
    }
}
