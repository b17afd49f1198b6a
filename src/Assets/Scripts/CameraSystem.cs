/*
 * Drives a 2D camera from shared static state. Each frame Update rebuilds the aperture and the
 * clamp bounds from the "CameraBinder" collider, picks a target to follow, eases pos toward a
 * target point through MoveCamera and FollowedOffset, then writes the clamped pos to the transform
 * at z -500. The static methods Follow, Unfollow, PanTo and SnapTo only change follow, panTo and
 * pos, so the next Update carries out what they ask. With nothing followed, the camera keeps
 * easing toward the last panTo.
 */
using System;
using UnityEngine;

public class CameraSystem : MonoBehaviour
{
	public const float DefaultPanSpeed = 3f;

	public static bool ActiveInCutscene = false;
	public static bool Instant = false;
	public static float panSpeed = DefaultPanSpeed;

	private static Transform follow;
	/// <summary>
	/// These bounds are rebuilt on every Update, so the starting values only matter before the
	/// first frame.
	/// </summary>
	private static Vector2 BoundsMin = new Vector2(0, 55);
	private static Vector2 BoundsMax = new Vector2(0, 55);
	private Vector3 DropsyOffset = new Vector3(0, 48, 0);
	private static Vector3 panTo;

	private Vector2 MovementOffset = new Vector2(40, 24);

	public static Vector2 Aperture = new Vector2( 320, 180 );

	private static CameraSystem Instance
	{
		get
		{
			// Looks the camera up by name on every access and yields null when no "Main Camera"
			// exists.
			var cameraObject = GameObject.Find( "Main Camera" );
            return ( cameraObject == null ) ? null : cameraObject.GetComponent<CameraSystem>();
		}
	}

	public static Vector2 pos;
	private static Vector3 shotspot = Vector3.zero;

	private void Start()
	{
		// Keeps the camera across scene loads, alongside the static state that lives through them
		// anyway.
		GameObject.DontDestroyOnLoad( this );
	}

	private void Update()
	{
		// Height is fixed at 90 and width follows the aspect ratio: at 1920x1080, 90 * 1.777...
		// rounds to 160.
		Aperture = new Vector2( (int)Math.Round( 90 * ((float)Screen.width / Screen.height), MidpointRounding.AwayFromZero ), 90 );

		if ( follow != null && !follow.gameObject.activeInHierarchy )
		{
			follow = null;
		}
		var cameraBinder = GameObject.Find( "CameraBinder" ).GetComponent<Collider2D>();
		BoundsMin = new Vector2( cameraBinder.bounds.min.x + Aperture.x, cameraBinder.bounds.min.y + 90 );
		BoundsMax = new Vector2( cameraBinder.bounds.max.x - Aperture.x, cameraBinder.bounds.max.y - 90 );

		// The player is attached only when follow is empty or already a Player, so a non-player
		// target set through Follow is kept.
		if ( ( follow == null || follow.GetComponent<Player>() != null ) && Player.Current != null && !Director.BlockControl )
		{
			follow = Player.Current.transform;
		}

		MoveCamera();

		// Clamping again here applies the new bounds even when MoveCamera left pos alone because
		// control was blocked.
		pos.x = Mathf.Clamp( pos.x, BoundsMin.x, BoundsMax.x );
		pos.y = Mathf.Clamp( pos.y, BoundsMin.y, BoundsMax.y );
		// The int casts truncate toward zero, so the camera sits on whole units.
		transform.position = new Vector3( (int)pos.x, (int)pos.y, -500 );
	}

	private void LateUpdate()
	{
		// Runs after all Updates and jumps straight to panTo, overriding the eased position.
		if ( Instant )
		{
			pos.x = Mathf.Clamp( panTo.x, BoundsMin.x, BoundsMax.x );
			pos.y = Mathf.Clamp( panTo.y, BoundsMin.y, BoundsMax.y );
			transform.position = new Vector3( (int)pos.x, (int)pos.y, -500 );
		}
	}

	public static void ScreenshotClamp()
	{
		// The position is saved so ScreenshotUnclamp can restore it. The inset uses a fixed 160
		// rather than Aperture.x.
		shotspot = pos;
		var cameraBinder = GameObject.Find( "CameraBinder" ).GetComponent<Collider2D>();
		BoundsMin = new Vector2( cameraBinder.bounds.min.x + 160, cameraBinder.bounds.min.y + 90 );
		BoundsMax = new Vector2( cameraBinder.bounds.max.x - 160, cameraBinder.bounds.max.y - 90 );
		pos.x = Mathf.Clamp( pos.x, BoundsMin.x, BoundsMax.x );
		pos.y = Mathf.Clamp( pos.y, BoundsMin.y, BoundsMax.y );
		Instance.transform.position = new Vector3( (int)pos.x, (int)pos.y, -500 );
	}
	public static void ScreenshotUnclamp()
	{
		pos = shotspot;
		Instance.transform.position = new Vector3( (int)pos.x, (int)pos.y, -500 );
	}

	private void MoveCamera()
	{
		panTo = FollowedOffset();
		panTo.x = (int)panTo.x;
		panTo.y = (int)panTo.y;
		if ( !Director.BlockControl || ActiveInCutscene )
		{
			// Mathf.Lerp clamps t to 1. At 60 fps with speed 3, each frame covers 5% of the
			// remaining distance.
			var speed = Time.deltaTime * panSpeed;
			pos.x = Mathf.Clamp( Mathf.Lerp( pos.x, panTo.x, speed ), BoundsMin.x, BoundsMax.x );
			pos.y = Mathf.Clamp( Mathf.Lerp( pos.y, panTo.y, speed ), BoundsMin.y, BoundsMax.y );
		}
	}

	private Vector2 FollowedOffset()
	{
		// With no target, the last panTo is returned unchanged, so PanTo and SnapTo targets
		// persist.
		if ( follow == null )
		{
			return panTo;
		}

		Vector3 v = follow.position + (Player.Current == Player.Dropsy ? DropsyOffset : Vector3.zero);
		var w = follow.GetComponent<Walker>();
		if ( w != null )
		{
			// Leads the camera in the walker's facing direction. UpRight adds (40, 24), Left adds
			// (-40, 0), and any other direction adds nothing.
			v.x += ( ( w.direction == Directions.UpRight || w.direction == Directions.Right || w.direction == Directions.DownRight ) ? MovementOffset.x :
						( ( w.direction == Directions.UpLeft || w.direction == Directions.Left || w.direction == Directions.DownLeft ) ? -MovementOffset.x : 0 ) );
			v.y += ( ( w.direction == Directions.UpLeft || w.direction == Directions.Up || w.direction == Directions.UpRight ) ? MovementOffset.y :
						( ( w.direction == Directions.DownLeft || w.direction == Directions.Down || w.direction == Directions.DownRight ) ? -MovementOffset.y : 0 ) );
		}
		return v;
	}

	public static void Unfollow()
	{
		follow = null;
	}

	public static void Follow( Transform transform, bool instantSnap = false )
	{
		follow = transform;
		// Sets pos without clamping. The next Update clamps it.
		if ( instantSnap ) pos = panTo = Instance.FollowedOffset();
	}

	public static void PanTo( string name )
	{
		var go = GameObject.Find( name );
		PanTo( go.transform.position );
	}

	public static void PanTo( Vector3 position )
	{
		// Clearing follow makes FollowedOffset return this point, until Update reattaches the
		// player when control is not blocked.
		follow = null;
		panTo = position;
	}

	public static void SnapTo( GameObject go )
	{
		SnapTo( go.transform.position );
	}

	public static void SnapTo( Vector3 position )
	{
		SnapTo( position.x, position.y );
	}

	public static void SnapTo( float x, float y )
	{
		follow = null;

		// Clamps against the bounds computed on the last Update.
		pos.x = panTo.x = Mathf.Clamp( x, BoundsMin.x, BoundsMax.x );
		pos.y = panTo.y = Mathf.Clamp( y, BoundsMin.y, BoundsMax.y );
	}

	public static Ray ScreenPointToRay( Vector3 point )
	{
		var cameraObject = GameObject.Find( "Main Camera" );
		// Returns a default Ray when no object is named "Main Camera". ScreenToWorldPoint returns
		// Vector3.zero in the same case.
		if ( cameraObject == null ) return new Ray();
		Camera camera = cameraObject.GetComponent<Camera>();

		return camera.ScreenPointToRay( point );
	}

	public static Vector3 ScreenToWorldPoint( Vector3 point )
	{
		var cameraObject = GameObject.Find( "Main Camera" );
		if ( cameraObject == null ) return Vector3.zero;
		Camera camera = cameraObject.GetComponent<Camera>();

		return camera.ScreenToWorldPoint( point );
	}
}
