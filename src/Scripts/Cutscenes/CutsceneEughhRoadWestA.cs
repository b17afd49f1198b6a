/*
 * Has Eughh sniff the statue on the west road the first time he is available there and the statue
 * piece has not been taken. Update calls EughhSmellsStatue, which sets EughhHasSniffedStatue at
 * once so it runs only once. It then queues Dropsy stepping aside, Eughh walking in and sniffing
 * for two seconds, and Eughh walking off south. At the end, Eughh is made unavailable and
 * disabled.
 */
using UnityEngine;

public class CutsceneEughhRoadWestA : MonoBehaviour
{
    AnimationController controller;

    // Use this for initialization
    void Awake()
    {
        controller = gameObject.GetComponentInChildren<AnimationController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Eughh.IsAvailable)
        {
            if (!Flags.EughhHasSniffedStatue && !Flags.DropsyHasStatuePiece1)
            {
                EughhSmellsStatue();
            }
        }
    }

    void EughhSmellsStatue()
    {
        Flags.EughhHasSniffedStatue = true;

        var eughh = Player.Eughh;
        var eughhManager = eughh.GetComponent<AnimationManager>();

        eughh.shouldFollow = false;

        Director.Enqueue(
            ScriptEvent.Do(() => { Player.Dropsy.walker.WalkTo(150, 70, Directions.Down); }),

            eughh.walker.ScriptWalkTo(139, 50, Directions.Left).Finally(() =>  eughhManager.PlayCustom("Sniff")),

            2f,
            ScriptEvent.Do(() =>
            {
                eughhManager.StopCustom();
                eughh.walker.WalkTo(135, -30, Directions.Down);
            }),

            2f,
        ScriptEvent.Do(()=>
                {
            Eughh.IsAvailable = false;
            eughh.Enabled = false;
                }));
    }
}
