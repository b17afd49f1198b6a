/*
 * Runs the mutant bird that guards a nest. Update watches Dropsy's position and whether he wears
 * the bird mask. With the mask on outside the nest, the bird flies him in; with it off inside the
 * nest, the bird flies him out. Each move is a Director sequence built from the small flight
 * helpers. On first entry, Start also queues the bird fetching the baby back to the nest. Clicking
 * without the mask makes the bird scream, and hugging with the mask sets the hug flag.
 */
using UnityEngine;

public class BehaviourMutantBirdNest: MonoBehaviour, IHandleEvents {

    private AnimationController anim;
    private Dropsy dropsy;
    private Transform birdpoint;
	private GameObject stupidbaby;
    private GameObject exit;
    /// <summary>
    /// Z used for every FlyTo target, whatever z the caller passes.
    /// </summary>
    private float ZTarget = 1f;
    /// <summary>
    /// Tyre-blocking reaction, turned off while Dropsy is in the nest; it may be absent.
    /// </summary>
    private BlockedReaction tyreBlock;

    void Start() {
        this.tyreBlock = UnityEngine.Object.FindObjectOfType<BlockedReaction>();
        this.anim = gameObject.GetComponentInChildren<AnimationController>();
        this.birdpoint = GameObject.Find("BirdWalkToPoint").transform;
        this.dropsy = Player.Dropsy;

		this.stupidbaby = GameObject.Find("Stupid Baby");
		this.exit = GameObject.Find("Exit to Forest Path");

		// If Dropsy hasn't seen the baby, way the bird needs to go find it
		if (!Flags.DropsyHasSeenStupidBaby) {
			GetBaby();
		}
        else {
			// If Dropsy has already seen the baby, put it back in the nest.
            stupidbaby.transform.position = new Vector3(289f, 128f, 2f);
        }

    }

    void Update() {

        if (!Director.BlockControl) {
            // The nest is a fixed region: for example, Dropsy at (320, 76), where the nest flight
            // leaves him, is inside because 320 > 290 and 76 > 40. At (220, 10), where the exit
            // flight leaves him, he is outside.
            bool dropsyIsInNest = dropsy.transform.position.x > 290 && dropsy.transform.position.y > 40f;

            // The two branches are exclusive, so at most one flight is queued per frame, and none
            // while Director blocks control.
            if (!dropsyIsInNest && this.dropsy.IsWearingBirdMask) {
                PutPlayerInNest();
            }
            else if (dropsyIsInNest && !this.dropsy.IsWearingBirdMask) {
                RemovePlayerFromNest();
            }

            if (this.tyreBlock != null) {
                this.tyreBlock.enabled = !dropsyIsInNest;
            }

        }
    }

	// Handle events
	public EventResponse HandleEvent(string type, string action) {
		// Hug reacts only with the mask on and Click only without it. Any Arrive is reported as
		// Handled even when neither branch ran.
		if (type == "Arrive" && action == "Hug" && dropsy.IsWearingBirdMask) {
			Hug();
		} else if (type == "Arrive" && action == "Click" && !dropsy.IsWearingBirdMask) {
			ScreamAtDropsy();
		}
		return type == "Arrive" ? EventResponse.Handled : EventResponse.Unhandled;
	}

	void ScreamAtDropsy() {
		SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
        this.anim.PlayAsInterrupt("Scream");
		dropsy.walker.Stop();
        dropsy.walker.SetDirection(Directions.Right);
		dropsy.EnqueueScared();
		Director.Enqueue(
			Dialogue2.ScriptPlay("Dropsy Is Not My Baby", gameObject), 
			ScriptEvent.Do(() => {
						Player.FireEvent("Shrug");
					})
		);	
	}

    void PutPlayerInNest() {
        if (Director.BlockControl) {
            return;
        }

        // BirdWalkToPoint is moved relative to its parent: (28, 0) here, and (-55, -84) when
        // leaving the nest.
        this.birdpoint.transform.localPosition = new Vector3(28f, 0f, 0f);

        // Eughh stops following and the exit is disabled while Dropsy is in the nest;
        // RemovePlayerFromNest restores both.
        Player.Eughh.shouldFollow = false;
        CameraSystem.Follow(transform);
        this.exit.SetActive(false);
        Director.Enqueue(
            SoundPlayer.ScriptPlay("Audio/Sounds/Characters/scarybird-talk"),
            SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/bird-wingsflapping"),
            this.anim.ScriptPlay("Fly"),
            this.dropsy.walker.ScriptTurnTo(Directions.Right),
            FlyToDropsy(),
            this.anim.PlayAnimationToEnd("Fly Turn"),
            ScriptEvent.Do(() => {
                Dropsy.SoundDelighted();
            }),
            FlyDropsyToNest(),
            this.anim.ScriptPlay("Fly"),
            FlyTo(new Vector3(296f, 78f, 0f), () => {
                this.anim.flipped = false;
            }),
            this.anim.ScriptPlay("Idle")
        );
    }

    void RemovePlayerFromNest() {
        if (Director.BlockControl) {
            return;
        }

        this.birdpoint.transform.localPosition = new Vector3(-55f, -84f, 0f);

        CameraSystem.Follow(transform);
        this.exit.SetActive(true);
        Director.Enqueue(
            SoundPlayer.ScriptPlay("Audio/Sounds/Characters/scarybird"),
            this.anim.PlayAnimationToEnd("Scream"),
            SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/bird-wingsflapping"),
            this.anim.ScriptPlay("Fly"),
            FlyToDropsy(),
            ScriptEvent.Do(() => {
                Dropsy.SoundDelighted();
            }),
            FlyDropsyOutOfNest(),
            this.anim.ScriptPlay("Fly"),
            FlyTo(new Vector3(296f, 78f, 0f), () => {
                this.anim.flipped = false;
            }),
            this.anim.ScriptPlay("Idle"),
            ScriptEvent.Do(() => {
                // Camera and Eughh are handed back only at the end of the sequence, after the bird
                // is back at its perch.
                CameraSystem.Follow(Player.Dropsy.transform);
                Player.Eughh.shouldFollow = true;
            }) 
        );
    }

    void Hug() {
        Director.Enqueue(
            Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
            ScriptEvent.Do(() => {
                this.anim.Play("Hugged");
                Player.Dropsy.manager.PlayCustom("Mask Hug Low");	
            }).Until(Player.Dropsy.manager.NotPlayingCustom)
            .Finally(() => { 
                Flags.HuggedMutantBird = true;
                this.anim.Play("Idle");
            })
        );
    }

    /// <summary>
    /// 64 units per second scaled by frame time; at 60 fps the bird moves about 1.07 units per
    /// frame.
    /// </summary>
    float FlySpeed { get { return Time.deltaTime * 64f; } }

    ScriptEvent FlyToDropsy() {
        // The target is recomputed every frame, 72 units above Dropsy, so the bird tracks him if
        // he moves. It stops within 2 units of that point.
        return ScriptEvent.Repeat(() => {
            transform.position = Util.Move2D(transform.position, this.dropsy.transform.position + new Vector3(0, 72f), this.FlySpeed);
        }).Until(() => Util.Dist2D(transform.position, this.dropsy.transform.position + new Vector3(0, 72f)) <= 2f);
    }

    ScriptEvent FlyTo(Vector3 target, System.Action end = null) {
        target.z = this.ZTarget;
        return ScriptEvent.Repeat(() => {
            transform.position = Util.Move2D(transform.position, target, this.FlySpeed);
        }).Until(() => Util.Dist2D(transform.position, target) <= 2f)
        .Finally(end);
    }

    /// <summary>
    /// Dropsy's sprite is hidden while the bird plays a carry animation, and BeingMoved is set for
    /// the flight. On arrival he is placed at (320, 76), keeping his z, which lies inside Update's
    /// nest region.
    /// </summary>
    ScriptEvent FlyDropsyToNest() {
        Vector3 target = new Vector3(320f, 148f);

        return ScriptEvent.Do(() => {
            this.anim.Play("Carry Dropsy Masked");
            this.dropsy.BeingMoved = true;
            this.dropsy.GetComponentInChildren<SpriteRenderer>().enabled = false;
        }).ThenRepeat(() => {
            transform.position = Util.Move2D(transform.position, target, this.FlySpeed);
        }).Until(() => Util.Dist2D(transform.position, target) <= 2f).Finally(() => {
            this.anim.Play("Fly");
            this.dropsy.BeingMoved = false;
            this.dropsy.walker.SetDirection(Directions.DownRight);
            this.dropsy.GetComponentInChildren<SpriteRenderer>().enabled = true;
            this.dropsy.transform.position = new Vector3(320f, 76f, this.dropsy.transform.localPosition.z);
        });
    }

    ScriptEvent FlyDropsyOutOfNest() {
        Vector3 target = new Vector3(220f, 82f);

        // This line runs when the method is called, which happens while Enqueue's arguments are
        // built, not when the step plays; Finally sets flipped again on arrival.
        this.anim.flipped = true;
                
        return ScriptEvent.Do(() => {
            this.anim.Play("Carry Dropsy Unmasked");
            this.dropsy.BeingMoved = true;
            this.dropsy.GetComponentInChildren<SpriteRenderer>().enabled = false;
        }).ThenRepeat(() => {
            transform.position = Util.Move2D(transform.position, target, this.FlySpeed);
        }).Until(() => Util.Dist2D(transform.position, target) <= 2f)
        .Finally(() => {
            this.anim.flipped = true;
            this.anim.Play("Fly");
            this.dropsy.BeingMoved = false;
            this.dropsy.walker.SetDirection(Directions.Left);
            this.dropsy.GetComponentInChildren<SpriteRenderer>().enabled = true;
            // (220, 10) lies outside the nest region, so Update will not react again while the
            // mask stays off.
            this.dropsy.transform.position = new Vector3(220f, 10f, Player.Dropsy.transform.localPosition.z);
        });
    }

    void GetBaby() {

		// Both targets are computed once, when GetBaby is called from Start; the baby's later
		// moves do not change them.
		var babyPos = this.stupidbaby.transform.position + new Vector3(-6f, -12f, 1f);
		var dest = new Vector3(289f, 128f, 1f);
		
		Director.Enqueue(
			2.2f,
			Player.Dropsy.walker.ScriptTurnTo(Directions.UpRight),
            ScriptEvent.Do(() => { 
                SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
            	this.anim.Play("Scream");
            }),
			1.0f,
            SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/bird-wingsflapping"),
			this.anim.ScriptPlay("Fly"),
			ScriptEvent.Repeat(() => {
				transform.position = Util.Move2D(transform.position, babyPos, this.FlySpeed);
			}).Until(() => Util.Dist2D(transform.position, babyPos) <= 2f),
			this.anim.PlayAnimationToEnd("Fly Turn"),
			ScriptEvent.Do(() => {
				this.anim.Play("Carry Stupid Baby");
				this.stupidbaby.GetComponent<SpriteRenderer>().enabled = false;
			}).ThenRepeat(() => {
							transform.position = Util.Move2D(transform.position, dest, this.FlySpeed);
			}).Until(() => Util.Dist2D(transform.position, dest) <= 2f).Finally(() => {
				this.anim.Play("Fly");
				// Puts the baby at the same spot Start uses when the flag is already set.
				this.stupidbaby.transform.position = new Vector3(289f, 128, 2f);
				this.stupidbaby.GetComponentInChildren<SpriteRenderer>().enabled = true;
			}),
			this.anim.ScriptPlay("Fly"),
			FlyTo(new Vector3(296f, 78f, 0f), () => {
				this.anim.flipped = false;
			}),
			this.anim.ScriptPlay("Idle")
		);

		// The flag is set as soon as the sequence is queued, not when it finishes.
		Flags.DropsyHasSeenStupidBaby = true;
	}

}
