/*
 * Base for the playable characters. Awake caches the character's components and records the
 * instance in a static slot chosen by PlayerType, so other code reaches it as Player.Dropsy,
 * Eughh, Birdy or Mousy. Current is the character being played and falls back to Dropsy when
 * unset. A Shrug event queues the current character's turn-down-and-shrug script, which the No and
 * Scared reactions reuse. Companions call UpdateFollow each frame.
 */
using UnityEngine;

public abstract class Player : MonoBehaviour
{
    public static Dropsy Dropsy;
    public static Player Eughh, Birdy, Mousy;
    public static Dropsy dropsy;
    public static Birdy birdy;

    private static Player current;
    public static Player Current
    {
		get { return current ?? Dropsy; }
		set { current = value; }
    }

    public static void FireEvent(string type, string action = null)
    {
		if (type == "Shrug") Current.EnqueueShrug();
    }

    public Walker walker;
    public AnimationManager manager;
    public AnimationController controller;
    public SpriteRenderer spriteRenderer;
    public AudioSource audioSource;
    public bool shouldFollow = true;

    // Shows or hides the character; a hidden one still walks and animates for the cutscenes
    private bool shown = true;
    public bool Enabled
    {
		// Hiding leaves the GameObject active, so Enabled reads false while the character's
		// scripts keep running; setting it false never deactivates the object.
		get { return shown && gameObject.activeSelf; }
		set
		{
			shown = value;
			if (value) gameObject.SetActive(true);
			foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.enabled = value;
			foreach (Collider2D c in GetComponents<Collider2D>()) c.enabled = value;
		}
    }

    public abstract Players PlayerType { get; }

    protected virtual int FollowDistance { get { return 64; } }

    public virtual void Awake()
    {
		walker = GetComponent<Walker>();
		manager = GetComponent<AnimationManager>();
		controller = GetComponentInChildren<AnimationController>();
		spriteRenderer = controller != null ? controller.GetComponent<SpriteRenderer>() : GetComponentInChildren<SpriteRenderer>();
		audioSource = GetComponentInChildren<AudioSource>();
		// Each new instance overwrites its slot, so a slot holds the last one awakened. Any type
		// other than Dropsy, Eughh or Birdy lands in Mousy.
		if (PlayerType == Players.Dropsy) Dropsy = (Dropsy)this;
		else if (PlayerType == Players.Eughh) Eughh = this;
		else if (PlayerType == Players.Birdy) Birdy = this;
		else Mousy = this;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    // Companions walk back to Dropsy once he is FollowDistance away
    protected void UpdateFollow(bool available)
    {
		if (!available) shouldFollow = false;
		// Does nothing while a companion is being played, while this one is still walking, or once
		// shouldFollow is false; unavailability sets it false here and nothing here sets it back.
		if (Current != Dropsy || Current == this || !shouldFollow || !walker.IsStopped()) return;
		Vector3 target = Dropsy.transform.position;
		if (Vector2.Distance(transform.position, target) > FollowDistance)
			walker.WalkTo(target + (transform.position - target).normalized * (FollowDistance / 2), Directions.None);
    }

    // Parent under the Stage, which is kept across levels
    protected void PutInStage()
    {
		GameObject stage = GameObject.Find("Stage");
		if (stage == null) return;
		transform.parent = stage.transform;
		DontDestroyOnLoad(stage);
    }

    public virtual void EnqueueShrug()
    {
		Director.Enqueue(new object[] {
			walker.ScriptTurnTo(Directions.Down),
			manager.ScriptedPlayCustom("Shrug")
		});
    }

    public virtual void EnqueueNo()
    {
		EnqueueShrug();
    }

    public virtual void EnqueueScared()
    {
		EnqueueShrug();
    }
}
