/*
 * Sets up the record store: at night, once the band has a job, it plays the three clip sets and
 * queues the flag marking the performance finished; otherwise it hides the band and stage objects.
 */
using UnityEngine;

public class CutsceneRecordStore : MonoBehaviour
{
	GameObject band;
	GameObject stage;

	void Start()
	{
		band = GameObject.Find("Band");
		stage = GameObject.Find("Background Performance");

		if (Flags.BandHasJob && Clock.CurrentTime == TimeOfDay.Night)
		{
			BandPerforms();
		}
		else
		{
			NormalRecordStore();
		}
	}

	/// <summary>
	/// Clip sets assigned in the Unity inspector and passed together to MusicPlayer.PlayTracks.
	/// </summary>
	public AudioClip[] BandMusic;
	public AudioClip[] PerformanceAmbience1;
	public AudioClip[] PerformanceAmbience2;

	void BandFinished()
	{
		GameObject.Find("Band").SetActive(false);
		GameObject.Find("Background Performance").SetActive(false);
	}

	void BandPerforms()
	{
		MusicPlayer.PlayTracks(BandMusic, PerformanceAmbience1, PerformanceAmbience2);

		Director.Enqueue
		(
			ScriptEvent.Do(()=> { Flags.BandFinishedPlaying = true; })
		);
	}

	private void NormalRecordStore()
	{
		// Each object is null-checked before it is hidden.
		if (band != null) band.SetActive(false);
		if (stage != null) stage.SetActive(false);
	}
}
