/*
 * Makes the companion Eughh walk to this point and sniff while Dropsy is the current player and
 * close to it, and releases the companion when that stops. A static currentSniffer lets only one
 * point claim Eughh at a time, and Update drops the claim once the conditions fail. Every
 * instance's Awake clears the claim when the scene loads.
 */
using UnityEngine;
using System;
using System.Linq;

public class SniffPoint : MonoBehaviour
{
	public string[] FlagsMustBeOn, FlagsMustBeOff;
	public Directions Direction;
	public bool Barker;
	public string[] BarkerFlagsMustBeOn, BarkerFlagsMustBeOff;
	private static SniffPoint currentSniffer = null; // should not be able to overlap! two sniffers should conflict!
	private bool arrived;
	private float barkTimer;

	private void Awake() { currentSniffer = null; }
	
	private void Update() {
		if (Director.BlockControl || !Eughh.IsAvailable)
			return;
		var x = this.transform.position.x;
		var y = this.transform.position.y;
		var dropsyX = Player.Dropsy.transform.position.x;
		var dropsyY = Player.Dropsy.transform.position.y;
		// Dropsy must be within 160 units horizontally and 90 units vertically of this point,
		// every FlagsMustBeOn flag must be set and every FlagsMustBeOff flag must be clear; an
		// empty list adds no condition.
		var goodConditions =
			(Player.Current == Player.Dropsy && (currentSniffer == null || currentSniffer == this)
			&& (dropsyX < x + 160 && dropsyX > x - 160 && dropsyY < y + 90 && dropsyY > y - 90)
			&& (FlagsMustBeOn.Length == 0 || !FlagsMustBeOn.Any(f => !Flags.Get(f)))
			&& (FlagsMustBeOff.Length == 0 || !FlagsMustBeOff.Any(f => Flags.Get(f))));
		var goodBarkConditions = (Barker
			&& (BarkerFlagsMustBeOn.Length == 0 || !BarkerFlagsMustBeOn.Any(f => !Flags.Get(f)))
			&& (BarkerFlagsMustBeOff.Length == 0 || !BarkerFlagsMustBeOff.Any(f => Flags.Get(f))));

		if (goodConditions && !Director.BlockControl) {
			currentSniffer = this;
			Player.Eughh.shouldFollow = false;
			if (!arrived) {
				// WalkTo is called again every frame until its callback sets arrived.
				Player.Eughh.walker.WalkTo(transform.position, Direction, () => { arrived = true; });
			} else {
				if (goodBarkConditions) barkTimer += Time.deltaTime;
				// While the bark conditions hold, the timer grows and a Bark plays every 5
				// seconds; otherwise the Sniff animation is kept running.
				if (barkTimer >= 5f) {
					Player.Eughh.audioSource.Stop();
					Player.Eughh.manager.PlayCustom("Bark");
					barkTimer = 0.0f;
				}
				if (Player.Eughh.controller.CurrentName != "Sniff" && Player.Eughh.controller.CurrentName != "Bark") {
					Player.Eughh.manager.PlayCustom("Sniff");
					if (Settings.Sound) Player.Eughh.audioSource.PlayOneShot(Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/eughh-sniff"));
				}
			}
		} else if (currentSniffer == this) {
			Player.Eughh.audioSource.Stop();
			arrived = false;
			currentSniffer = null;
			Player.Eughh.shouldFollow = true;
			if (Player.Eughh.controller.CurrentName == "Sniff")
				Player.Eughh.manager.StopCustom();
		}
	}
}
