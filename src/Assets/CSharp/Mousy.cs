using UnityEngine;

public class Mousy : Player, IHandleEvents
{
    public static bool IsAvailable
    {
		get { return Flags.MousyAvailable; }
		set { Flags.MousyAvailable = value; }
    }

    public override Players PlayerType { get { return Players.Mousy; } }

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
				Player.Dropsy.manager.ScriptedPlayCustom("Hug Mousy", () => { Flags.HuggedMousy = true; })
			});
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
    }
}
