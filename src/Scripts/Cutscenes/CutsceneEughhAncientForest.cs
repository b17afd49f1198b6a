/*
 * Keeps Eughh sniffing at a fixed spot in the forest until Dropsy holds statue piece 1. Start
 * makes Eughh available and enabled unless he has got lost. Then, on each frame while the statue
 * flag is unset, Update stops him following, plays Sniff and pins him at (70, -65).
 */
using UnityEngine;

public class CutsceneEughhAncientForest : MonoBehaviour
{
    AnimationController controller;

    // Use this for initialization
    void Start()
    {
        controller = gameObject.GetComponentInChildren<AnimationController>();

        if (!Flags.EughhGotLost)
        {
            Eughh.IsAvailable = true;
            Player.Eughh.Enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        var eughh = Player.Eughh;
        var eughhanim = Player.Eughh.GetComponent<AnimationManager>();

        if (!Flags.DropsyHasStatuePiece1)
        {
            eughh.shouldFollow = false;
            eughhanim.PlayCustom("Sniff");
            // The position is reset every frame, so he stays on this spot for as long as the flag
            // is unset.
            eughh.transform.position = new Vector3(70, -65, 0);
        }
    }

    void EughhSmellsStatue()
    {
        var eughh = Player.Eughh;
        var eughhanim = Player.Eughh.GetComponent<AnimationManager>();

        Flags.EughhSmellsStatue = true;

        Director.Enqueue(
            ScriptEvent.Do(

                 () =>
                {
                    eughh.shouldFollow = false;
                    eughhanim.PlayCustom("Sniff");
                    eughh.transform.position = new Vector3(70, -65, 0);
                }));
    }
}
