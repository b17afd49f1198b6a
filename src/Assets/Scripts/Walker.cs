/*
 * Moves a character with a polygon navigation agent and keeps a facing angle for its sprites. A
 * walk request sets State to Walking and sets a destination. The agent's callback then either
 * sends the next queued path point or switches to Turning. Update rotates toward the requested
 * facing until FinalAction stops the agent and runs the stored arrived callback once. Walking
 * speed is cut on vertical and diagonal headings, and the Script methods wrap these calls as
 * script events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Walker : MonoBehaviour
{
	public enum States
	{
		Stopped,
		Walking,
		Turning
	}
	
	public States State
	{ get; set; }
	
	/// <summary>
	/// Angles come from Atan2(x, y), so 0 is up, 90 is right and a leftward heading wraps to 270.
	/// </summary>
	public bool IsFacingLeft { get { return currentAngle > 180; } }
	
	/// <summary>
	/// Setting it toggles the component and the nav agent together.
	/// </summary>
	public bool Enabled { get { return enabled; } set { enabled = navAgent.enabled = value; } }
	
	public Vector2 Destination { get; private set; }
	
	private float currentAngle;
	private Directions targetDirection;
	
	public Directions direction;
	[NonSerialized] public bool eightDir = true;
	
	private PolyNavAgent navAgent;
	
	private float currentMaxSpeed;
	private float originalMaxSpeed;
	
	private Queue<Vector2> path;
	
	private Action arrived;

	
	private void Awake()
	{
		navAgent = gameObject.GetComponent<PolyNavAgent>();
		
		SetDirection(direction);
	}
	
	private void Start()
	{
		// Baseline speed that UnmatchSpeed restores.
		originalMaxSpeed = currentMaxSpeed = navAgent.maxSpeed;
	}

	private void Update()
	{
		if (State == States.Walking)
		{
			RotateTowards(Mathf.Atan2(navAgent.movingDirection.x, navAgent.movingDirection.y) * 180 / Mathf.PI, 8);
		}
		else if (State == States.Turning)
		{
			float ang = Util.AngleFromDirection(targetDirection);
			
			// Finishes once within 5 degrees of the target, or at once when no facing was asked
			// for.
			if (targetDirection == Directions.None || Util.AngleDistance(currentAngle, ang) < 5)
			{
				FinalAction();
			}
			else
			{
				RotateTowards(ang, 6);
			}
		}
		
		direction = Util.DirectionFromAngle(currentAngle, eightDir);
		
		// Vertical headings run at 60% and diagonals at 80% of the current maximum: a maximum of
		// 10 gives 6 and 8.
		navAgent.maxSpeed =
			(direction == Directions.Up || direction == Directions.Down ? (currentMaxSpeed * 0.6f) :
				(direction == Directions.UpLeft || direction == Directions.UpRight ||
				 direction == Directions.DownLeft || direction == Directions.DownRight ? navAgent.maxSpeed = currentMaxSpeed * 0.8f : currentMaxSpeed));
	}
	
	private void RotateTowards(float angle, float speed)
	{
		// LerpAngle may return values outside 0–360; the loops below wrap the angle back so the
		// facing tests hold.
		currentAngle = Mathf.LerpAngle(currentAngle, angle, speed * Time.deltaTime);
		
		while (currentAngle < 0) currentAngle += 360;
		while (currentAngle > 360) currentAngle -= 360;
		
	}
	
	private void FinalAction()
	{
		State = States.Stopped;
		
		if (arrived != null)
		{
			// The callback is cleared before it runs so it can start a new walk; the State check
			// then leaves that new walk's agent running.
			Action temp = arrived;
			arrived = null;
			
			if (temp != null) temp();
		}
		
		if (State == States.Stopped) navAgent.Stop();
	}

	public void SetDirection(Directions direction)
	{
		this.direction = targetDirection = direction;
		
		currentAngle = Util.AngleFromDirection(direction);
	}
	
	/// <summary>
	/// Copies the other walker's current maximum, not its heading-scaled speed.
	/// </summary>
	public void MatchSpeed(Walker target) { currentMaxSpeed = target.currentMaxSpeed; }
	public void UnmatchSpeed() { currentMaxSpeed = originalMaxSpeed; }
	
	public ScriptEvent ScriptedMatchSpeed(Walker target) { return ScriptEvent.Do(() => { MatchSpeed(target); }); }
	public ScriptEvent ScriptedUnmatchSpeed() { return ScriptEvent.Do(UnmatchSpeed); }

	public void WalkTo(Vector3 pos, Directions facing = Directions.None, Action arrived = null) { WalkTo(pos.x, pos.y, facing, arrived); }
	public void WalkTo(float x, float y, Directions facing = Directions.None, Action arrived = null)
	{
		AnimationManager anim = GetComponent<AnimationManager>();
		if (anim != null) anim.StopCustom();
		
		State = States.Walking;
		
		targetDirection = facing;
		
		path = null;
		SetDestination(new Vector2(x, y));
		
		// Replaces any earlier callback; a null argument leaves none.
		this.arrived = null;
		this.arrived += arrived;
	}
	
	public void Follow(Vector2[] path, Directions facing = Directions.None, Action arrived = null)
	{
		// An empty path is ignored and leaves the current state.
		if (path.Length == 0) return;
		
		State = States.Walking;
		
		targetDirection = facing;
		
		this.path = new Queue<Vector2>(path);
		
		SetDestination(this.path.Dequeue());
		
		this.arrived = null;
		this.arrived += arrived;
	}
	
	private void SetDestination(Vector2 dest)
	{
		// Targets within 1 unit skip the agent and go straight to turning.
		if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), dest) < 1)
		{
			State = States.Turning;
		}
		else
		{
			Destination = dest;

			navAgent.SetDestination(Destination, success =>
			{
				if (success)
				{
					if (path != null && path.Count > 0)
					{
						SetDestination(path.Dequeue());
					}
					else
					{
						State = States.Turning;
						
						AnimationManager anim = GetComponent<AnimationManager>();
						if (anim != null) anim.StopCustom();
					}
				}
				else
				{
					// On failure the walker stops where it is and the arrived callback is not run,
					// since only the turning state reaches FinalAction.
					State = States.Stopped;
					Destination = transform.position;
				}
			});
		}
	}
	
	public void TurnTo(Directions facing, Action arrived = null)
	{
		AnimationManager anim = GetComponent<AnimationManager>();
		if (anim != null) anim.StopCustom();
		
		navAgent.Stop();
		State = States.Turning;
		targetDirection = facing;
		
		this.arrived = null;
		this.arrived += arrived;
	}
	
	public void LookAt(Vector3 pos, Action finished = null) { LookAt(pos.x, pos.y, finished); }
	public void LookAt(float x, float y, Action finished = null)
	{
		navAgent.Stop();
		State = States.Turning;
		
		// The target facing is snapped to one of eight directions from the offset to the point.
		targetDirection = Util.DirectionFromAngle(Util.AngleFromVector(new Vector2(x - transform.position.x, y - transform.position.y)), true);
		
		arrived = null;
		arrived += finished;
	}
	
	public void Stop()
	{
		navAgent.Stop();
		Destination = transform.position;
		// Does not run the arrived callback.
		State = States.Stopped;
	}
	
	public bool IsStopped()
	{
		return State == States.Stopped;
	}
	
	public ScriptEvent ScriptWalkTo(Transform transform, Directions facing = Directions.None, Action arrived = null)
	{
		// The event completes once the walker is back in the Stopped state.
		return ScriptEvent.Do(() => { WalkTo(transform.position.x, transform.position.y, facing, arrived); }).Until(() => State == States.Stopped);
	}
	public ScriptEvent ScriptWalkTo(Vector3 pos, Directions facing = Directions.None, Action arrived = null)
	{
		return ScriptWalkTo(pos.x, pos.y, facing, arrived);
	}
	public ScriptEvent ScriptWalkTo(float x, float y, Directions facing = Directions.None, Action arrived = null)
	{
		return ScriptEvent.Do(() => { WalkTo(x, y, facing, arrived); }).Until(() => State == States.Stopped);
	}
	
	public ScriptEvent ScriptTurnTo(Directions facing = Directions.None, Action arrived = null)
	{
		// Completes when the facing matches or no facing was given.
		return ScriptEvent.Do(() => { TurnTo(facing, arrived); }).Until(() => facing == Directions.None || direction == facing);
	}
}
