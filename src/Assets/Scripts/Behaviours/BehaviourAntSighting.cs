/*
 * Makes a passing ant walk to Exit and vanish the first time the room is seen, recording the
 * sighting in a scene-specific flag so that later visits destroy it at Start.
 */
using UnityEngine;

public class BehaviourAntSighting : MonoBehaviour
{
public bool HasPassedHere
{
get
{
return Flags.AntWalkedToObelisks || 
(Application.loadedLevelName == "Road West B" && Flags.AntWalkedToPlains);
}
set
{
if (Application.loadedLevelName == "Desert Road" ||
Application.loadedLevelName == "Plains South")
{
Flags.AntWalkedToObelisks = value;
}
else if (Application.loadedLevelName == "Road West B")
{
Flags.AntWalkedToPlains = value;
}
}
}
void Awake()
{
walker = gameObject.GetComponent<Walker>();
}
void Start()
{
if (HasPassedHere)
Destroy(gameObject);
}

void Update()
{
if (Director.BlockControl)
{
Destroy(gameObject);
}
else if (!HasPassedHere)
{
// The flag is set before walking so that the next frame skips this branch.
HasPassedHere = true;

walker.WalkTo(Exit.position.x, Exit.position.y, Directions.None, () => Destroy(gameObject));
}
}
public Transform Exit;
private Walker walker;
}
