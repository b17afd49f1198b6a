/*
 * Pops up a mark whenever a game flag whose key contains "Marked" becomes true. Add records each
 * new key in territories and, unless a load is in progress, starts the appear animation with a
 * sound, so flags set during loading are recorded silently. Clear empties the record so the same
 * flags will trigger again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EughhMark : MonoBehaviour
{

	private bool appearing;
	private float timer;
	private SpriteRenderer spriteRenderer;
	
	private static EughhMark inst;
	
	private List<string> territories = new List<string>();
	
	private void Awake()
	{
		inst = this;
		
		spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
	}
	
	private void Update()
	{
		if (GameState.IsLoading || !Director.BlockControl && Player.Dropsy.manager.NotPlayingCustom()) Add();
		
		if (appearing)
		{
			timer += Time.deltaTime;
			
			// Scale eases from 0 to 1 over the first second; the sprite shows from 0.1 and hides
			// again after 2.4 seconds.
			float s = Util.EaseEnds(timer.Clamp(0, 1), 1);
			transform.localScale = new Vector3(s, s, 1);
			if (s >= 0.1) spriteRenderer.enabled = true;
			
			if (timer > 2.4) appearing = false;
		}
		else
		{
			spriteRenderer.enabled = false;
		}
		
	}
	
	public static void ForceAdd()
	{
		inst.Add();
	}
	
	public static void Clear()
	{
		if (inst != null) inst.territories.Clear();
	}
	
	private void Add()
	{
		foreach (KeyValuePair<string, bool> flag in GameState.Flags)
		{
			if (flag.Key.Contains("Marked") && flag.Value && !territories.Contains(flag.Key) && Player.Eughh.manager.NotPlayingCustom())
			{
				territories.Add(flag.Key);
				
				if (!GameState.IsLoading) Appear();
			}
		}
	}
	
	private void Appear()
	{
		timer = 0;
		
		appearing = true;
		
		if (!DebugHelper.started)
		{
			AudioClip clip = Resources.Load("Audio/Sounds/UISounds/incedental-hugyay", typeof(AudioClip)) as AudioClip;
			SoundPlayer.PlayClip(clip);
		}
	}
}
