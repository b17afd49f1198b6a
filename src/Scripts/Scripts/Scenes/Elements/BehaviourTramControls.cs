/*
 * Shows the tram closeup in its mine or junkyard state and hides the send button once the tram is
 * at the junkyard. After that, it slides the waste cars off to the left.
 */
using UnityEngine;

public class BehaviourTramControls : MonoBehaviour
{
	private GameObject button;
	private GameObject wasteCars;
	private float tramVelocity;

	private AnimationController controller;

	private void Awake()
	{
		wasteCars = GameObject.Find("Waste Cars");
		button = GameObject.Find("Send Car Button");
		controller = transform.FindChild("Closeup").GetComponent <AnimationController>();
	}

	private void Start()
	{
		// Parks the cars far off at start when the tram is already at the junkyard or Eughh has
		// not got lost.
		if (Flags.TramAtJunkyard || !Flags.EughhGotLost)
		{
			wasteCars.transform.position = new Vector3(0, -9000, 0);
		}
	}

	private void Update()
	{
		controller.Play(Flags.TramAtJunkyard ? "Tram At Junkyard" : "Tram At Mine");
		button.SetActive(!Flags.TramAtJunkyard);

		// Velocity falls 2 per second down to -20 per frame, and x is then clamped to ±9000.
		if (Flags.TramAtJunkyard)
			tramVelocity -= Time.deltaTime * 2;

		if (tramVelocity < -20)
			tramVelocity = -20;

		float x = wasteCars.transform.position.x;
		x = x + tramVelocity;
		if (x > 9000)
			x = 9000;
		else if (x < -9000)
			x = -9000;

		wasteCars.transform.position = new Vector3(x, wasteCars.transform.position.y, wasteCars.transform.position.z);
	}
}
