/*
 * On load, between Ant's invitation and Birdy asking for help, the squirrel walks in and speaks to
 * Dropsy. Both then walk off to the right, the screen fades, and the game changes to the forest
 * scene.
 */
using UnityEngine;

public class CutsceneBigtopSquirrel : MonoBehaviour
{
    void Start()
    {
        // No flag is set here, so the cutscene plays on each load while the condition holds.
        // BirdyAskedForHelp is set by CutsceneBirdyHelp.
        if (Flags.AntInvitedDropsy && !Flags.BirdyAskedForHelp)
            Play();
    }

    void Play()
    {
        GameObject squirrel = GameObject.Find("Philosophy Squirrel");
        Walker squirrelWalker = squirrel.GetComponent<Walker>();
        AnimationController squirrelController = squirrel.GetComponentInChildren<AnimationController>();

        squirrel.transform.position = new Vector3(340, -7, 0);

        Director.Enqueue(

            squirrelWalker.ScriptWalkTo(220, -2, Directions.Left),

            Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight),

            Dialogue2.ScriptPlay("Help Birdy", squirrel),

            ScriptEvent.Do(() =>
            {
                squirrelWalker.WalkTo(664, 0, Directions.Right);
                Player.Dropsy.walker.WalkTo(664, 0, Directions.Right);
            }),

            2f,

            ScreenFader.ScriptFadeOut(),
            2f,
            ScriptEvent.Do(() => SceneBridge.ChangeToScene("Forest Sad Tree")),
            ScreenFader.ScriptFadeIn()
            
            );
    }

}
