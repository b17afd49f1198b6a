/*
 * Watches the game-state flags for any true flag whose key contains "Hugged" and, once per key,
 * pops in a sprite that grows from nothing, with a sound. Update polls each frame while the game
 * is loading, or while the player has control and no custom animation is playing. During loading
 * the keys are only recorded, so hugs restored from a save never replay.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hugger : MonoBehaviour {
	private static Hugger inst;
	private List<string> hugs = new List<string>();

	private bool appearing;
	private float timer;
	private SpriteRenderer spriteRenderer;

	void Awake() {
        inst = this;
        spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
	}

	void Update() {
		// && binds tighter than ||, so loading alone is enough to run Add, whatever the control
		// state is.
		if (GameState.IsLoading || !Director.BlockControl && Player.Dropsy.manager.NotPlayingCustom()) {
			Add();
		}

		if (appearing) {
            timer += Time.deltaTime;
			// The timer is clamped to 0..1, so the scale eases from 0 to 1 over the first second.
			// The sprite then stays fully shown until 2.4 seconds have passed.
			var scale = Util.EaseEnds(Util.Clamp(timer, 0f, 1f), 1f);
			transform.localScale = new Vector3(scale, scale, 1f);
            if (scale >= 0.1) {
                spriteRenderer.enabled = true;
            }
			if (timer > 2.4) {
				appearing = false;
			}
		} else {
            spriteRenderer.enabled = false;
		}
	}

	public static void ForceAdd() {
		inst.Add();
	}

	/// <summary>
	/// Forgets every recorded key, so each "Hugged" flag that is still set will trigger again on
	/// the next Add.
	/// </summary>
	public static void Clear() {
		if (inst != null) {
			inst.hugs.Clear();
		}
	}

	private void Add() {
		foreach (var pair in GameState.Flags) {
			if (pair.Key.Contains("Hugged") && pair.Value && !hugs.Contains(pair.Key)) {
				hugs.Add(pair.Key);
				if (!GameState.IsLoading) {
					Appear();
				}
			}
		}
	}

	private void Appear() {
		timer = 0;
		appearing = true;
		var sound = Resources.Load("Audio/Sounds/UISounds/incedental-hugyay", typeof(AudioClip)) as AudioClip;
		if (!DebugHelper.started) {
			SoundPlayer.PlayClip(sound);
			Dropsy.SoundDelighted();
		}
	}
}
