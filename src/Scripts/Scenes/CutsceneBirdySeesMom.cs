using UnityEngine;

/// <summary>
/// Once Dropsy has Birdy's mom and the Director is not blocking control, plays Birdy's grieving
/// cutscene. BirdyHasCried, set before queuing, keeps it to a single run. Birdy stops following,
/// walks beside Dropsy and speaks three dialogues with walks between them, then follows again.
/// </summary>
public class CutsceneBirdySeesMom : MonoBehaviour
{

    AnimationController controller;

    void Start()
    {
        controller = gameObject.GetComponentInChildren<AnimationController>();
    }

    void Update()
    {
        // Waiting for BlockControl to clear keeps this from starting while another script holds
        // control.
        if (!Director.BlockControl && Flags.DropsyHasBirdysMom && !Flags.BirdyHasCried)
            BirdyCries();
    }


    void BirdyCries()
    {
        Flags.BirdyHasCried = true;

        AnimationManager birdyanim = Player.Birdy.GetComponent<AnimationManager>();

        CloseupWindow.Close();

        // The walk targets in the ScriptWalkTo arguments use Dropsy's position at this call, not
        // when those steps play. With Dropsy at x 100, Birdy walks to x 20, then to x 60.
        Director.Enqueue(

            ScriptEvent.Do(() =>
            {
                Player.Birdy.shouldFollow = false;
                // This target is read when the step runs.
                Player.Birdy.walker.WalkTo(Player.Dropsy.transform.position.x - 50, Player.Dropsy.transform.position.y, Directions.Right);

            }),

            Player.Dropsy.walker.ScriptTurnTo(Directions.Left),

            birdyanim.ScriptedPlayCustom("Help"),

            Dialogue2.ScriptPlay("Mom...", GameObject.Find("Birdy")),

            0.1f,

            birdyanim.ScriptedPlayCustom("Help"),

            Dialogue2.ScriptPlay("Sad", GameObject.Find("Birdy")),

            2f,

            Player.Birdy.walker.ScriptWalkTo(Player.Dropsy.transform.position.x - 80, Player.Dropsy.transform.position.y, Directions.Left),

            4f,

            Player.Birdy.walker.ScriptWalkTo(Player.Dropsy.transform.position.x - 40, Player.Dropsy.transform.position.y, Directions.Right),

            birdyanim.ScriptedPlayCustom("Help"),

            Dialogue2.ScriptPlay("Bury Mom", GameObject.Find("Birdy")),

            2f,

            ScriptEvent.Do(() =>
            {
                Birdy.IsAvailable = true;
                Player.Birdy.Enabled = true;
                Player.Birdy.shouldFollow = true;
                birdyanim.StopCustom();
            }));
    }
}
