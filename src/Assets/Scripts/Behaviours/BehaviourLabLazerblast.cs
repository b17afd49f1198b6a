/*
 * Moves a laser shot toward target and explodes it once it is within 12 units, and in the mine
 * interior the shot chases the current player at double speed. An explosion first tests the player
 * for a hit. Outside the mine, a miss can blast the computer door or incubator and set their
 * flags. Every explosion spawns a hit effect and destroys the shot.
 */
using UnityEngine;

public class BehaviourLabLazerblast : MonoBehaviour
{
void Start()
{
var sa = GameObject.Find("Safe Areas");
if (sa == null)
{
// An empty array lets the safe-area loop in KillPlayer run with no effect.
safeAreas = new PolygonCollider2D[0];
}
else
{
safeAreas = sa.GetComponents<PolygonCollider2D>();
}
}

void Update()
{
inMine = Application.loadedLevelName.ToLower() == "mine interior";

if (inMine)
{
target = new Vector3(Player.Current.transform.position.x, Player.Current.transform.position.y, -10);
}

var dir = target - transform.position;
if (dir.magnitude < 12)
{
Explode();
}
else
{
// At 400 units per second and a 0.02 s frame, the shot advances 8 units, so from 100 away it
// arrives in about 12 frames.
transform.position = transform.position + dir.normalized * (inMine ? 800 : 400) * Time.deltaTime;
}

transform.position = new Vector3(transform.position.x, transform.position.y, -10);
target.z = -10;
}

private void Explode()
{
if (!KillPlayer() && !inMine)
{
var doors = GameObject.Find("Computer Door").GetComponents<PolygonCollider2D>();

foreach (var door in doors)
{
if (door.OverlapPoint(target))
{
SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/skyscraper-computer-blow");
DestroyDoorLock();
break;
}
}

var incubators = GameObject.Find("Computer Incubator").GetComponents<PolygonCollider2D>();

foreach (var incuba in incubators)
{
if (incuba.OverlapPoint(target))
{
SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/skyscraper-computer-blow");
DestroyIncubator();
break;
}
}
}

var effect = Instantiate(Resources.Load("Prefabs/Effects/Lazer Hit") as GameObject);
SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot-laser-hit");
effect.transform.position = target;

Destroy(gameObject);
}

private bool KillPlayer()
{
// This latch stops a repeated call from queuing a second death.
if (killed)
{
return true;
}

var point = Player.Current.transform.position;

if (Player.Current == Player.Dropsy)
{
// Dropsy's hit point is raised by 32, and Dropsy gets a 24-unit hit radius instead of 12.
point.y += 32;
}
point.z = 0;

foreach (var safeArea in safeAreas)
{
if (safeArea.OverlapPoint(Player.Current.transform.position))
{
return false;
}
}

var dist = Vector3.Distance(new Vector3(transform.position.x, transform.position.y, 0), point);

// In the mine, any explosion outside a safe area counts as a hit.
if (dist < 12 || ((Player.Current == Player.Dropsy && dist < 24) || inMine))
{
Player.Current.walker.Stop();

SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-electrocute");
Player.Current.manager.PlayCustom("Zap");
killed = true;

var dropsyWasShot = Player.Current == Player.Dropsy;
Director.Enqueue(
1,
ScreenFader.ScriptFadeOut(),
1,
ScriptEvent.Do(() =>
{
// Outside the mine the scene changes to Skyscraper Reception; in the mine the current player is
// moved onto Dropsy instead.
if (!inMine)
{
SceneBridge.ChangeToScene("Skyscraper Reception",
SceneBridge.BridgePointToUse);
}
else
{
Player.Current.transform.position = Player.Dropsy.transform.position;
Player.Current.manager.StopCustom();
CameraSystem.SnapTo(Player.Current.transform.position);
}
}),
1,
ScriptEvent.Do(() =>
{
if (dropsyWasShot)
{
Player.Dropsy.walker.Stop();
Player.Dropsy.manager.PlayCustom("Stunned");
}
}),
ScreenFader.ScriptFadeIn());
}

return killed;
}

private void DestroyDoorLock()
{
var door = GameObject.Find("Computer Door");
door.GetComponent<AnimationController>().Play("Blasted");
// BehaviourLabDoor reads this flag each frame and plays its open animation.
Flags.LabDoorUnlocked = true;
}

private void DestroyIncubator()
{
var incubator = GameObject.Find("Computer Incubator");
var tube = GameObject.Find("Tube");
var cake = GameObject.Find("Miracle Cake");

incubator.GetComponent<AnimationController>().Play("Blasted");
SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-skyscraper-lab-tube-rising");
tube.GetComponent<AnimationController>().Play("Ascend");
Flags.TubeAscended = true;
}

public Vector3 target;
private PolygonCollider2D[] safeAreas;
private bool inMine;

private bool killed;
}
