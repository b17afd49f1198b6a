/*
 * Shows the door open or closed each frame to match Flags.LabDoorUnlocked.
 */
using UnityEngine;

public class BehaviourLabDoor : MonoBehaviour
{
void Update()
{
if (Flags.LabDoorUnlocked)
{
GetComponent<AnimationController>().Play("Door Open");
}
else
{
GetComponent<AnimationController>().Play("Door Close");
}
}
}
