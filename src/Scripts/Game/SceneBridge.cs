/*
 * Connects scenes: on load, the bridge that matches the previous scene and the stored bridge point
 * places the players and starts the camera follow, and during play a bridge turns a click, an
 * arrival or a named event into a walk to its exit marker and a scene load. Before loading,
 * ChangeToTargetScene records each enabled player's position and target scene in GameState.
 * ChangeToScene stores the bridge point in a static field that the next scene's bridges read in
 * Start. BlockPlacement and UseLoadedPositions are static switches that PlacePlayers checks, and
 * it resets the second after using it.
 */
using UnityEngine;
using System;
using System.Linq;

public class SceneBridge : MonoBehaviour, IHandleEvents
{
	public Players usableBy;
	public Directions entryFacing;
	public Directions exitFacing;
	public bool isDefaultEntryPoint = true;
	public string toScene = string.Empty, bridgePoint = string.Empty, onEvent = string.Empty, withAction = string.Empty;
	/// <summary>
	/// When set, it is called before an exit starts; returning true consumes the event and cancels
	/// the exit.
	/// </summary>
	public Func<bool> ExitHook = null;
	/// <summary>
	/// Static, so it keeps its value across Application.LoadLevel; it holds the bridgePoint of the
	/// bridge used to leave the last scene.
	/// </summary>
	public static string BridgePointToUse = string.Empty;
	public static bool BlockPlacement = false, UseLoadedPositions = false;
	private Transform walkto, walkoff;
	private bool UsableByCurrentPlayer { get { return (Player.Current.PlayerType == usableBy); } }

	public void Awake()
	{
		// The marker children only supply positions, so their renderers are hidden; either marker
		// may be missing.
		walkto = transform.FindChild("WalkToPoint");
		if (walkto != null && walkto.GetComponent<Renderer>() != null) walkto.GetComponent<Renderer>().enabled = false;
		walkoff = transform.FindChild("WalkOffPoint");
		if (walkoff != null && walkoff.GetComponent<Renderer>() != null) walkoff.GetComponent<Renderer>().enabled = false;
	}

	public void Start()
	{
		Flags.Set("Map " + Application.loadedLevelName, true);
		string ts = toScene.ToLower(), psn = (RoomProperties.PreviousSceneName ?? string.Empty).ToLower();
		// With the bridge point "Car", no bridge in the scene places players.
		if (BridgePointToUse == "Car") return;
		var allBridges = FindObjectsOfType<SceneBridge>();
		// Every bridge runs this same search, so all of them agree on one winner: the first whose
		// target is the previous scene (compared in lower case) and whose bridgePoint matches,
		// else the first default entry point. If neither exists, every bridge calls PlacePlayers.
		var expected = allBridges.FirstOrDefault(b => (b.toScene.ToLower() == psn) && (b.bridgePoint == BridgePointToUse)) ??
					allBridges.FirstOrDefault(b => b.isDefaultEntryPoint);
		if (expected == this || expected == null)
			PlacePlayers();
	}

	private void Update()
	{
		// Only the current player can click this bridge; the collider is switched every frame
		// because Player.Current can change.
		var poly = gameObject.GetComponent<PolygonCollider2D>();
		if (poly != null)
			poly.enabled = UsableByCurrentPlayer;
	}

	public EventResponse HandleEvent(string type, string action)
	{
		// This event type skips the usable-by check and exits at once.
		if (type == "ChangeToTargetScene")
		{
			ChangeToTargetScene();
			return EventResponse.Handled;
		}
		if (!UsableByCurrentPlayer)
			return EventResponse.Unhandled;
		if (!string.IsNullOrEmpty(onEvent))
		{
			// With onEvent set, ExitHook is asked on every event that gets this far, not just on
			// the matching one.
			if (ExitHook != null && ExitHook())
				return EventResponse.Handled;
			if (type == onEvent && withAction == action)
			{
				if (walkoff == null)
					ChangeToTargetScene();
				else
					Player.Current.walker.WalkTo(walkoff.transform.position, Directions.None, ChangeToTargetScene);
			}
		}
		else
		{
			if (!Director.BlockControl)
			{
				// A click exits only when a walk-off marker exists; Arrive also exits without one
				// by loading directly, and both skip the autosave while Flags.PoliceChase is set.
				if ((type == "Click") && walkoff != null)
				{
					if (ExitHook != null && ExitHook())
						return EventResponse.Handled;
					if (!Flags.PoliceChase)
						FileWindow.Autosave();
					Player.Current.walker.WalkTo(walkoff.transform.position, Directions.None, ChangeToTargetScene);
					return EventResponse.Handled;
				}
				else if (type == "Arrive")
				{
					if (ExitHook != null && ExitHook())
						return EventResponse.Handled;
					if (!Flags.PoliceChase)
						FileWindow.Autosave();
					if (walkoff == null)
						ChangeToTargetScene();
					else
						Player.Current.walker.WalkTo(walkoff.transform.position, Directions.None, ChangeToTargetScene);
					return EventResponse.Handled;
				}
			}
		}
		return EventResponse.Unhandled;
	}

	private void ChangeToTargetScene()
	{
		Player[] allPlayers = new Player[] { Player.Dropsy, Player.Eughh, Player.Mousy, Player.Birdy };
		// Positions are saved only for enabled players, so disabled ones keep their older entries.
		foreach (var p in allPlayers)
			if (p != null && p.Enabled)
				GameState.Positions[p.PlayerType] = p.transform.position;
		// A bridge for Both moves every companion along and also records the target under the Both
		// key.
		if (usableBy == Players.Both)
			GameState.Scenes[Players.Birdy] = GameState.Scenes[Players.Mousy] = GameState.Scenes[Players.Eughh] = GameState.Scenes[Players.Both] = toScene;
		else
			GameState.Scenes[usableBy] = toScene;
		ChangeToScene(toScene, bridgePoint);
	}

	public static void ChangeToScene(string sceneName) { ChangeToScene(sceneName, string.Empty); }

	public static void ChangeToScene(string sceneName, string bridgePoint)
	{
		BridgePointToUse = bridgePoint;
		// Cleared before the load; PlacePlayers in the new scene sets it again.
		Player.Current = null;
		CloseupWindow.Close();
		FileWindow.Close();
		OptionsWindow.Close();
		Resources.UnloadUnusedAssets();
		System.GC.Collect(1);
		Application.LoadLevel(sceneName);
	}

	private void PlacePlayers()
	{
		if (BlockPlacement) return;
		// Spawns at the walk-off marker if there is one, else at the walk-to marker, so at least
		// one of them must exist.
		var place = (walkoff != null) ? walkoff.position : walkto.position;
		// Both, and any value not matched here, falls back to Dropsy.
		Player.Current = (usableBy == Players.Both) ? Player.Dropsy :
						 (usableBy == Players.Eughh) ? Player.Eughh :
						 (usableBy == Players.Mousy) ? Player.Mousy :
						 (usableBy == Players.Birdy) ? Player.Birdy : Player.Dropsy;
		Player[] allPlayers = new Player[] { Player.Dropsy, Player.Eughh, Player.Mousy, Player.Birdy };
		Player[] companionPlayers = new Player[] { Player.Eughh, Player.Mousy, Player.Birdy };
		// When restoring a save, each player is enabled only if its recorded scene is this level,
		// and is then stopped and moved to its saved position; the flag is reset so it applies to
		// a single load.
		if (UseLoadedPositions)
		{
			UseLoadedPositions = false;
			var psn = Application.loadedLevelName.ToLower();
			foreach (var p in allPlayers)
			{
				p.Enabled = GameState.Scenes[p.PlayerType].ToLower() == psn;
				if (p.Enabled) { p.walker.Stop(); p.transform.position = GameState.Positions[p.PlayerType]; }
			}
			CameraSystem.Follow(Player.Current.transform, true);
			return;
		}
		Player.Current.transform.position = place;
		Player.Current.Enabled = true;
		Player.Current.walker.SetDirection(entryFacing);
		if (walkto != null && !UseLoadedPositions)
			Player.Current.walker.WalkTo(walkto.transform.position, entryFacing);
		// When Dropsy arrives, every available companion is pulled into this scene at the same
		// spawn point, and all four scene entries are set to this level.
		if (Player.Current == Player.Dropsy)
		{
			GameState.Scenes[Players.Birdy] =
			GameState.Scenes[Players.Mousy] =
			GameState.Scenes[Players.Eughh] =
			GameState.Scenes[Players.Dropsy] = Application.loadedLevelName;
			foreach (var p in companionPlayers)
			{
				if (p == Player.Eughh ? Eughh.IsAvailable :
					p == Player.Mousy ? Mousy.IsAvailable :
					p == Player.Birdy ? Birdy.IsAvailable : false)
				{
					p.Enabled = true;
					p.transform.position = (UseLoadedPositions ? GameState.Positions[p.PlayerType] : place);
					if (walkto != null) p.walker.WalkTo(walkto.transform.position, entryFacing);
				}
			}
		}
		else
		{
			// When another player leads, players recorded in this level stay at their saved spots
			// if available (Dropsy counts as available); the rest, apart from the current player,
			// are disabled.
			var psn = Application.loadedLevelName.ToLower();
			foreach (var p in allPlayers)
			{
				if (GameState.Scenes[p.PlayerType].ToLower() == psn && p != Player.Current)
				{
					if (p == Player.Eughh ? Eughh.IsAvailable :
						p == Player.Mousy ? Mousy.IsAvailable :
						p == Player.Birdy ? Birdy.IsAvailable : true)
					{
						p.transform.position = GameState.Positions[p.PlayerType];
						continue;
					}
				}
				if (p != Player.Current) p.Enabled = false;
			}
		}
		CameraSystem.Follow(Player.Current.transform, true);
	}
}
