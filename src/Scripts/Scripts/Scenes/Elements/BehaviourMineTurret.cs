/*
 * Until the turret is flagged chewed, fires at the current player whenever they stand inside this
 * object's polygon, at most once per two-second cooldown, and clears the tramway door flag every
 * frame. Once chewed it only shows the Cut and siren Off animations.
 */
using UnityEngine;

public class BehaviourMineTurret : MonoBehaviour
{
	private PolygonCollider2D targetArea;
	public AnimationController controller;
	public AnimationController siren;
	public AudioClip[] Barks;
	private float cool = 0f;
	private bool shot = false;

	private void Awake()
	{
		targetArea = GetComponent<PolygonCollider2D>();
	}

	private void Start()
	{
	}

	private void Update ()
	{
		if (Flags.MineTurretChewed)
		{
			controller.Play("Cut");
			siren.Play("Off");
		}
		else
		{
			Flags.MineTramwayDoorOpened = false;
			if (targetArea.OverlapPoint(Player.Current.transform.position))
			{
				Fire();
			}
			if (cool > 0)
			{
				cool -= Time.deltaTime;
			}
			else
			{
				controller.Play("Idle");
			}
		}
	}

	private void Fire()
	{
		if (cool > 0 || Director.BlockControl)
			return;

		// Update counts this down; while it is above zero further shots are refused and Idle is
		// not forced.
		cool = 2f;
		SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot-warning");
		SoundPlayer.PlayClip(Util.Random(Barks));
		controller.Play("Shoot",
			() =>
			{
				controller.Play("Idle");
				shot = false;
			},
			6,
			() =>
			{
				// The shot guard lets this frame callback spawn only one blast per Shoot
				// animation; the end callback resets it.
				if (!shot)
				{
					shot = true;
					SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot--shoot-fire");
					GameObject minionLazerblast = Instantiate(Resources.Load("Prefabs/Effects/Lazer Blast") as GameObject);
					minionLazerblast.GetComponent<BehaviourLabLazerblast>().target = Player.Current.transform.position;
					minionLazerblast.transform.position = new Vector3(-152f, -50f, 0);
				}
			});
	}
}
