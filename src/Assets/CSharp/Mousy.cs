/*
 * A companion shown at Start only if its flag is set. It joins the Stage on Awake and, while
 * available, follows Dropsy each frame.
 */
using UnityEngine;

public class Mousy : Player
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
}
