/*
 * Makes the lab vent grate shudder when Mousy first moves over it and fall once Mousy moves off
 * it. The fall is saved in a flag, and that flag also switches off the navigation obstacle under
 * the grate.
 */
using UnityEngine;

public class BehaviourLabGrate : MonoBehaviour
{
void Start()
{
grateBlocker = GameObject.Find("Obstacle Vent Grate Hasnt Fallen").GetComponent<PolyNavObstacle>();
// On reload, a grate that has already fallen is shown at the end of its fall, without sound.
if (Flags.LabVentGrateFallen)
{
controller.Play("Fall");
controller.SkipToLastFrame();
shuddered = true;
transform.position = new Vector3(transform.position.x, transform.position.y, 0.0085f);
}
}
void Awake()
{
// Awake runs before Start, so controller is ready when Start replays the fall.
controller = GetComponent<AnimationController>();
collider = GetComponent<Collider2D>();
}

// Update is called once per frame
void Update()
{
var mousePoint = new Vector2(Player.Mousy.transform.position.x, Player.Mousy.transform.position.y);

if (!Flags.LabVentGrateFallen)
{
if (collider.OverlapPoint(mousePoint))
{
if (!shuddered)
{
shuddered = true;
controller.Play("Shudder");
}
}
else if (shuddered)
{
SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-hit");
controller.Play("Fall", null, 7, () => SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-impact"));
transform.position = new Vector3(transform.position.x, transform.position.y, 0.0085f);
Flags.LabVentGrateFallen = true;
}
}
grateBlocker.enabled = !Flags.LabVentGrateFallen;
}

private AnimationController controller;
private Collider2D collider;
private bool shuddered;
private PolyNavObstacle grateBlocker;
}
