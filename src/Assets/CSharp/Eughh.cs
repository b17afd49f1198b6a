using UnityEngine;

public class Eughh : Player, IHandleEvents
{
    public static bool IsAvailable
    {
		get { return Flags.EughhAvailable; }
		set { Flags.EughhAvailable = value; }
    }

    public override Players PlayerType { get { return Players.Eughh; } }

    public override void Awake()
    {
		base.Awake();
		PutInStage();
    }

    public override void Start()
    {
		Enabled = IsAvailable;
		base.Start();
    }

    public override void Update()
    {
		base.Update();
		UpdateFollow(IsAvailable);
    }

    // Interaction
    public EventResponse HandleEvent(string type, string action)
    {
		if (type == "Arrive" && action == "Hug")
		{
			Director.Enqueue(new object[] {
				Player.Dropsy.walker.ScriptTurnTo(Directions.Down),
				Player.Dropsy.manager.ScriptedPlayCustom("Hug Eughh", () => { Flags.HuggedEughh = true; })
			});
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
    }

    public override void EnqueueShrug()
    {
		Director.Enqueue(manager.ScriptedPlayCustom("Bark"));
    }
}
