/*
 * Runs the penthouse ant's scene, where a seated ant and a separate standing ant act as one
 * character, and Start shows only the seated sprite. Each frame, while Director.BlockControl is
 * false, a player left of this object's x plus 100 starts the long job-offer cutscene until
 * Flags.DropsyHasTakenJob is set. After that flag is set, coming within x plus 50 queues a short
 * reminder instead. The cutscene swaps the two sprites back and forth, moves the camera between
 * them, and sets the job flag only in its final step.
 */
using UnityEngine;

public class BehaviourAntPenthouse : MonoBehaviour
{
void Awake()
{
}

// Use this for initialization
void Start()
{
manager = GetComponentInChildren<AnimationManager>();
walker = GetComponent<Walker>();

// Both ant objects are looked up by name once, and the cutscene lambdas use these cached
// transforms.
ant = GameObject.Find("Ant").transform;
antSit = GameObject.Find("Ant Sitting").transform;

ant.GetComponentInChildren<SpriteRenderer>().enabled = false;
antSit.GetComponentInChildren<SpriteRenderer>().enabled = true;
}

// Update is called once per frame
void Update()
{
if (!Director.BlockControl)
{
// With this object at x = -100, the offer starts once the player's x drops below 0.
if (Player.Current.transform.position.x < transform.position.x + 100 &&
!Flags.DropsyHasTakenJob)
{
JobOffer();
return;
}
}
// This check is reached only when the first one did not return, that is, after the job is taken or
// while the player is beyond the 100 offset.
if (!Director.BlockControl)
{
if (Player.Current.transform.position.x < transform.position.x + 50)
{
Talk();
}
}
}

private void Talk()
{
if (!Flags.DropsyHasTakenJob)
{
JobOffer();
return;
}

// Both characters walk to the same spot beside the ant before the Megacircus line, and the map
// marker is queued afterwards.
Director.Enqueue
(
Player.Dropsy.walker.ScriptWalkTo(-85, -57, Directions.Left),
Player.Current.walker.ScriptWalkTo(-85, -57, Directions.Left),
Dialogue2.ScriptPlay("Go To Megacircus", GameObject.Find("Ant Sitting")),
ScriptEvent.Do(() => WorldMap.EnqueueShowPoint("Megacircus Marker"))
);
}

private void JobOffer()
{
var dropsy = Player.Dropsy;

// The camera starts on the seated ant and is handed to the standing ant once that ant appears.
CameraSystem.Follow(antSit, false);
Director.Enqueue(
// Ant asks question about walking dog.
Player.Dropsy.walker.ScriptWalkTo(-89, -57, Directions.Left),
Player.Current.walker.ScriptWalkTo(-89, -57, Directions.Left),
Dialogue2.ScriptPlay("Welcome", GameObject.Find("Ant Sitting")),

// Ant Ponders
1f,

// Become Ant
ScriptEvent.Do(() =>
{

// The standing ant is given suit animations and placed at (-180, -40) before its sprite is shown,
// and the seated sprite is hidden so only one ant is visible.
ant.GetComponent<AnimationManager>().IdleAnimation = "Idle Suit";
ant.GetComponent<AnimationManager>().WalkingAnimation = "Walk Suit";
ant.GetComponent<AnimationManager>().TalkingAnimation = "Talk Suit";

ant.GetComponent<Walker>().SetDirection(Directions.Right);
ant.transform.position = new Vector3(-180, -40, 0);
ant.GetComponentInChildren<SpriteRenderer>().enabled = true;
antSit.GetComponentInChildren<SpriteRenderer>().enabled = false;
CameraSystem.Follow(ant, false);
}),

// Ant goes outside
ant.GetComponent<Walker>().ScriptWalkTo(-25, -50, Directions.None), 
ScriptEvent.Do(() => 
{
ant.GetComponent<Walker>().SetDirection(Directions.Left);
dropsy.walker.SetDirection(Directions.Right);
}),

// Ant asks to ponder
1f,
ant.GetComponent<AnimationManager>().ScriptedPlayCustom("Ponder"),
2f,
Dialogue2.ScriptPlay("Need Help", gameObject),
1f,
// Ant walks to top
ant.GetComponent<Walker>().ScriptWalkTo(-90, -35, Directions.None),
ScriptEvent.Do(() => 
{
dropsy.walker.SetDirection(Directions.Up);
ant.GetComponent<Walker>().SetDirection(Directions.Left);
// Vista animations are used only during the circus speech and are swapped back to the suit set
// after Dropsy moves.
ant.GetComponent<AnimationManager>().TalkingAnimation = "Vista";
ant.GetComponent<AnimationManager>().IdleAnimation = "Vista Idle";
}),

// Ant gives speech about circus
1f,
Dialogue2.ScriptPlay("New Circus", gameObject),
1f,
// Dropsy walks sides of ant
dropsy.walker.ScriptWalkTo(-20, -35, Directions.UpLeft),
ScriptEvent.Do(() => 
{
ant.GetComponent<AnimationManager>().TalkingAnimation = "Talk Suit";
ant.GetComponent<AnimationManager>().IdleAnimation = "Idle Suit";

ant.GetComponent<Walker>().SetDirection(Directions.Right);
}),

// Ant asks Dropsy to work for him
Dialogue2.ScriptPlay("Work For Me", gameObject),
1f,
ScriptEvent.Do(() =>
{
dropsy.walker.SetDirection(Directions.Left);
Player.Dropsy.manager.PlayCustom("Worried");
Dropsy.SoundSad();
}),
3f,
Dialogue2.ScriptPlay("Pay For Dad", gameObject),
1f,
Dialogue2.ScriptPlay("Give Dad Medicine", gameObject),
1f,
Dialogue2.ScriptPlay("Kids Like Dropsy", gameObject),
1f,
ScriptEvent.Do(() =>
{
dropsy.walker.SetDirection(Directions.Left);
Player.Dropsy.manager.PlayCustom("Dance");
Dropsy.SoundDelighted();

}),
3f,
Dialogue2.ScriptPlay("Make Deal", gameObject),
1f,
// Dropsy walks to ant
dropsy.walker.ScriptWalkTo(-60, -40, Directions.Left),
ScriptEvent.Do(() => Player.Dropsy.manager.PlayCustom("Hug Success Side")),
0.5,
// Ant gets hugged
ant.GetComponent<AnimationManager>().ScriptedPlayCustom("Hugged"),
0.5,
ScriptEvent.Do(() =>
{
Flags.HuggedAnt = true;
Hugger.ForceAdd();

}),
3f,
Dialogue2.ScriptPlay("Happy", gameObject),
1f,

// Ant hides
ant.GetComponent<Walker>().ScriptWalkTo(-175, -50, Directions.None),
ScriptEvent.Do(() =>
{
// This reverses the earlier swap: the standing ant disappears offscreen and the seated ant is
// shown again.
ant.GetComponentInChildren<SpriteRenderer>().enabled = false;

antSit.GetComponentInChildren<SpriteRenderer>().enabled = true;

}),


// Dropsy goes back
dropsy.walker.ScriptWalkTo(-89, -55, Directions.Left),

// Ant goes
Dialogue2.ScriptPlay("Go To Megacircus", GameObject.Find("Ant Sitting")),
ScriptEvent.Do(() => 
{
WorldMap.EnqueueShowPoint("Megacircus Marker");
}),
ScriptEvent.Do(() => 
{
// The flag is set last, so the offer stays pending until this final step, and the camera then
// returns to Dropsy.
Flags.DropsyHasTakenJob = true;
CameraSystem.Follow(dropsy.transform, false);
})
);


}

/// <summary>
/// Before the job is taken, a hug runs the whole offer; afterwards it queues only the Megacircus
/// line.
/// </summary>
private void Hug()
{
if (!Flags.DropsyHasTakenJob)
{
JobOffer();

}
else
{
Director.Enqueue(
Dialogue2.ScriptPlay("Go To Megacircus", GameObject.Find("Ant Sitting")));
}
}

private AnimationManager manager;
private Walker walker;

private Transform ant;
private Transform antSit;
}
