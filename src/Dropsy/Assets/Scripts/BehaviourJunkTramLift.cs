/*
 * Shows the mine tram lift and its control computer according to Flags.TramAtJunkyard, and handles
 * the "Send Tram" and "Rescue Dog" events. Each frame Update sets the send button, the computer
 * animation, the loading sprite and the waste sprite from the flags, then RunLift moves the lift
 * toward its top or bottom stop. SendTram only clears the flag, so the lift itself is animated by
 * later frames of RunLift. RescueDog queues the scene that adds Eughh to the party.
 */
using UnityEngine;

public class BehaviourJunkTramLift : MonoBehaviour, IHandleEvents
{
	private GameObject lift;
	private SpriteRenderer waste;
	private GameObject trapDog;
	private AnimationController computerAnimator;
	private GameObject sendButton;
	private SpriteRenderer loading;

	private void Awake()
	{
		lift = GameObject.Find("Tram Lift");
		waste = GameObject.Find("Waste").GetComponent<SpriteRenderer>();
		trapDog = GameObject.Find("Eughh Lost");
		computerAnimator = GameObject.Find("Tram Computer").GetComponentInChildren<AnimationController>();
		sendButton = GameObject.Find("Button");
		loading = GameObject.Find("Loading").GetComponent<SpriteRenderer>();

		// If the tram is away when the scene loads, the lift starts at its bottom stop instead of
		// sliding down in view.
		if (!Flags.TramAtJunkyard)
		{
			lift.transform.position = new Vector3(156, -70, lift.transform.position.z);
		}
	}

	private void Start()
	{
		// The trapped dog shows only when Eughh got lost and the tram is at the junkyard.
		trapDog.SetActive(Flags.EughhGotLost && Flags.TramAtJunkyard);
	}

	private void Update()
	{
		sendButton.SetActive(Flags.TramAtJunkyard);
		computerAnimator.Play(Flags.TramAtJunkyard ? "Tram At Junkyard" : "Tram At Mine", null, -1, null);
		loading.enabled = !Flags.TramAtJunkyard;

		waste.enabled = !Flags.TramIsEmpty;

		RunLift();
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Send Tram")
		{
			SendTram();
		}
		else if (type == "Rescue Dog")
		{
			RescueDog();
		}
		else
		{
			return EventResponse.Unhandled;
		}

		return EventResponse.Handled;
	}

	private void RescueDog()
	{
		// Eughh is parked far off at (9000, 0), both now and again when enabled, so it stays out
		// of sight until the hug animation ends and it is moved onto Dropsy.
		Player.Eughh.transform.position = new Vector3(9000, 0);
		Director.Enqueue(
			ScriptEvent.Do(() =>
			{
				Player.Eughh.Enabled = true;
				Eughh.IsAvailable = true;
				Player.Eughh.transform.position = new Vector3(9000, 0);
			}),
			Player.Dropsy.manager.ScriptedPlayCustom("Hug Eughh", null, 3, () => trapDog.SetActive(false)),
			ScriptEvent.Do(() =>
			{
				Player.Eughh.transform.position = Player.Dropsy.transform.position;
				Player.Eughh.shouldFollow = true;
				Flags.EughhRescued = true;
				Player.Dropsy.walker.TurnTo(Directions.Left, null);
			}),
			Player.Eughh.walker.ScriptWalkTo(32, 0, Directions.Right, null),
			ScriptEvent.Do(() => Dialogue2.Play("Love Dropsy", Player.Eughh.gameObject)),
			3);
	}

	private void RunLift()
	{
		// The lift moves 24 units per second and is clamped between -70 and 6, with x always 156.
		// Going from bottom to top takes about 76 / 24 ≈ 3.2 seconds.
		float height = lift.transform.position.y;

		if (Flags.TramAtJunkyard)
		{
			height += Time.deltaTime * 24;
		}
		else
		{
			height -= Time.deltaTime * 24;
		}

		if (height > 6)
		{
			height = 6;
		}

		if (height < -70)
		{
			height = -70;
		}

		lift.transform.position = new Vector3(156, height, lift.transform.position.z);
	}

	private void SendTram()
	{
		Flags.TramAtJunkyard = false;

		CloseupWindow.Close();
		// Holds Dropsy's turn step until the lift drops below -64, within 6 units of its floor;
		// from the top that takes about 2.9 seconds.
		Director.Enqueue(Player.Dropsy.walker.ScriptTurnTo(Directions.Right, null).Until(() => lift.transform.position.y < -64));
	}
}
