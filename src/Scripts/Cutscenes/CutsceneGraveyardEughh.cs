/*
 * Once Dropsy has placed both the drawing and the sock, and with no closeup open and control free,
 * Eughh tells him to go home. Update checks those flags each frame. TellGoHome sets
 * EughhSaidGoHome so it runs once, closes the closeup window and queues a dance, Eughh walking
 * left and barking, two dialogue lines, and finally the restoring of his following.
 */
using UnityEngine;

public class CutsceneGraveyardEughh : MonoBehaviour
{
    AnimationController controller;

    // Use this for initialization
    void Start()
    {
        controller = gameObject.GetComponentInChildren<AnimationController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!CloseupWindow.IsOpen && !Director.BlockControl)
        {
            if (Flags.DropsyHasPlacedDrawing && Flags.DropsyHasPlacedSock)
            {
                if (!Flags.EughhSaidGoHome)
                {
                    TellGoHome();
                }

            }
        }
    }

    void TellGoHome()
    {
        Flags.EughhSaidGoHome = true;
        var eughhanim = Player.Eughh.GetComponent<AnimationManager>();

            CloseupWindow.Close();

            Director.Enqueue(
                ScriptEvent.Do(()=>{
                    Player.Dropsy.manager.PlayCustom("Dance");
                                   Dropsy.SoundDelighted();
            }),
                2f,

                ScriptEvent.Do(() =>
                {
                    Player.Dropsy.manager.StopCustom();
                    Player.Dropsy.walker.TurnTo(Directions.DownRight);

                    // Eughh stops following while he is scripted; following is turned back on in
                    // the last step.
                    Player.Eughh.shouldFollow = false;

                }),


                ScriptEvent.Do(() =>
                {
                    // Eughh barks when he reaches the point, and SetDirection turns him to face
                    // left.
                    Player.Eughh.walker.WalkTo(-225, -60, Directions.Left,
                        () =>
                        {
                            eughhanim.PlayCustom("Bark");
                        });
                    Player.Eughh.walker.SetDirection(Directions.Left);
                }),

                1f,

                Dialogue2.ScriptPlay
                    ("Go Home", GameObject.Find("Eughh")),

                0.5f,

                ScriptEvent.Do(() =>
                {
                    eughhanim.PlayCustom("Bark");
                }),

                Dialogue2.ScriptPlay
                    ("Use Toilet", GameObject.Find("Eughh")),


                0.1f,


                ScriptEvent.Do(() =>
                {
                    // Following is turned back on and the bark is stopped, undoing the earlier
                    // steps.
                    Player.Eughh.shouldFollow = true;
                                    eughhanim.StopCustom();
                }),
                0.1f
            );

    }
}
