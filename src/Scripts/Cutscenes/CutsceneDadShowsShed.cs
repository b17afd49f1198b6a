/*
 * Plays the scene in which Scarf Dad praises Dropsy, tells a secret and leads him into the shed.
 * Update hides the dad unless final training is complete and the police chase has not begun;
 * inside that window, it starts Play while DadHasOpenedShed is unset. Play sets that flag first,
 * so it runs once. It then queues a walk and dialogue, a hug held until Dropsy's custom animation
 * ends, a walk held until the dad stops, and the change to the shed interior.
 */
using UnityEngine;


// DAD TAKES DROPSY INTO THE SHED
public class CutsceneDadShowsShed : MonoBehaviour
{
    GameObject scarfDad;
    Walker scarfWalker;
    AnimationManager scarfManager;

    void Awake()
    {
        scarfDad = GameObject.Find("Scarf Dad");
        scarfWalker = scarfDad.GetComponent<Walker>();
        scarfManager = scarfDad.GetComponent<AnimationManager>();
    }

    private void Update()
    {
        if (Flags.FinalTrainingComplete && !Flags.PoliceChase)
        {
            if (!Flags.DadHasOpenedShed && Flags.FinalTrainingComplete)
            {
                Play();
            }
        }
        else
        {
            scarfDad.SetActive(false);
        }
    }

    void Play()
    {
        Flags.DadHasOpenedShed = true;
        CameraSystem.Follow(scarfDad.transform);

        Director.Enqueue(

            Player.Dropsy.walker.ScriptWalkTo(135, -15, Directions.UpLeft),

            Dialogue2.ScriptPlay
                ("Proud Of Dropsy", scarfDad),

            1,

        ScriptEvent.Do(() =>
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                scarfManager.PlayCustom("Hug");
            })
            .Until(Player.Dropsy.manager.NotPlayingCustom)
            .Finally(
            () =>
            {
                scarfManager.StopCustom();
            }),

        1,

        Dialogue2.ScriptPlay
            ("Tell Secret", scarfDad),

        1,

        ScriptEvent.Do(() =>
        {
            // Dropsy walks at the dad's speed so they move together; the match is undone in the
            // next step, just before the scene change.
            Player.Dropsy.walker.MatchSpeed(scarfWalker);
            scarfWalker.WalkTo(-208, 16);
            Player.Dropsy.walker.WalkTo(-170, -12);
        })
        .Until(scarfWalker.IsStopped),


        ScriptEvent.Do(() =>
        {
            Player.Dropsy.walker.UnmatchSpeed();
            SceneBridge.ChangeToScene("Bigtop Shed Interior");
        })
        );
    }
}
