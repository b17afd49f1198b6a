/*
 * Plays Birdy's first appearance under the same flag test as the squirrel cutscene. Birdy is
 * enabled and held in place while the squirrel and Dropsy walk in from the left. Birdy then walks
 * up and speaks three dialogues, and a map marker is queued. Finally Birdy resumes following and
 * BirdyAskedForHelp is set, which stops both cutscenes from starting again.
 */
using UnityEngine;

public class CutsceneBirdyHelp : MonoBehaviour
{
    void Start()
    {
        if (Flags.AntInvitedDropsy && !Flags.BirdyAskedForHelp)
            Play();
    }

    void Play()
    {
        GameObject squirrel = GameObject.Find("Philosophy Squirrel");
        Walker squirrelWalker = squirrel.GetComponent<Walker>();

        Player.Birdy.Enabled = true;
        Birdy.IsAvailable = true;

        // Following is off so the scripted walk is not overridden. The last step turns it back on.
        Player.Birdy.shouldFollow = false;

        Player.Birdy.transform.position = new Vector3(360, 20, 0);

        Director.Enqueue(

            ScriptEvent.Do(() =>
            {
                // Both start at (-32, 0) and walk at the same time. This step does not wait for
                // them to arrive.
                squirrel.transform.position = new Vector3(-32, 0, 0);
                squirrelWalker.WalkTo(new Vector3(240, 16, 0), Directions.Left);
                Player.Dropsy.transform.position = new Vector3(-32, 0, 0);
                Player.Dropsy.walker.WalkTo(new Vector3(100, -2, 0), Directions.Right);
            }),

            0.1f,

            Player.Birdy.walker.ScriptWalkTo(160, -2, Directions.Left, () => Player.Birdy.manager.PlayCustom("Help")),

            Dialogue2.ScriptPlay("Dropsy Help", GameObject.Find("Birdy")),

            0.1f,

            Dialogue2.ScriptPlay("Birdy Mom", GameObject.Find("Birdy")),

            0.1f,

            Dialogue2.ScriptPlay("Go To Mines", GameObject.Find("Birdy")),

            0.5f,

            ScriptEvent.Do(() => 
            {
                WorldMap.EnqueueShowPoint("Birdy's Mom Marker");
            }),

                        ScriptEvent.Do(() =>
            {
                Player.Birdy.shouldFollow = true;
                Player.Birdy.manager.StopCustom();
                Flags.BirdyAskedForHelp = true;
            }));
    }

}
