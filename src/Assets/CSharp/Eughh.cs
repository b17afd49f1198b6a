/*
 * A companion shown at Start only if its flag is set. It joins the Stage on Awake and, while
 * available, follows Dropsy each frame.
 */
using UnityEngine;

public class Eughh : Player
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
}
