/*
 * Answers Arrive events for the snack cake man: a click queues his dialogue line, and a hug plays
 * matching hug animations on Dropsy and on him at once. Any other action or event type is left
 * unhandled.
 */
using UnityEngine;

public class BehaviourSnackCakeMan : MonoBehaviour, IHandleEvents
{
private Walker walker;
private AnimationManager manager;
void Start()
{
walker = gameObject.GetComponent<Walker>();
manager = gameObject.GetComponent<AnimationManager>();
}

void Update()
{
}

public EventResponse HandleEvent(string type, string action)
{
if (type == "Arrive")
{
if (action == "Click")
{
Talk();
}
else if (action == "Hug")
{
Hug();
}
else
{
return EventResponse.Unhandled;
}
return EventResponse.Handled;

}
return EventResponse.Unhandled;
}

private void Talk()
{
Director.Enqueue(
Dialogue2.ScriptPlay("Miracle Cakes Coming Soon", gameObject));
}

private void Hug()
{
Director.Enqueue(
ScriptEvent.Do(() =>
{
Player.Dropsy.manager.PlayCustom("Hug Success Side");
manager.PlayCustom("Hug");
}));
}
}
