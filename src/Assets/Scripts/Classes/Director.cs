/*
 * Runs a static first-in first-out queue of cutscene steps, advanced by Update each frame. An int,
 * float or double sets a wait in seconds, an Action runs once, and a ScriptEvent stays current
 * across Updates until its end condition holds. Other types are dequeued and dropped. BlockControl
 * stays true while steps remain and briefly after they run out.
 */
using System;
using System.Collections.Generic;

public class Director
{
	static private List<object> list = new List<object>();
	static public int Count { get { return list.Count; } }
	static public bool BlockControl { get { return blockTimer > 0 || list.Count > 0; } }
	
	static private object current;
	static private double wait;

	static private bool shouldBlock;
	static private double blockTimer;
	
	static public void Update()
	{
		// Counts down by frame time and is floored at 0.
		wait = ( wait <= 0 ) ? 0 : wait - UnityEngine.Time.deltaTime;
		
		if ( wait <= 0 )
		{
			if ( current == null )
			{
				current = Dequeue();
				if ( current == null )
				{
					shouldBlock = false;
				}
			}
			
			if ( current != null )
			{
				shouldBlock = true;
				if ( current is ScriptEvent )
				{
					ActOnScriptEvent( current as ScriptEvent );
				}
				else
				{
					if ( current is Action )				( current as Action )();
					else if ( current is int )					{ wait = (int)current; }
					else if ( current is float )				{ wait = (float)current; }
					else if ( current is double )				{ wait = (double)current; }
					
					current = null;
				}
				
				// When an item finishes with no wait, the next one is dequeued now but only runs
				// on the following Update.
				if ( current == null && wait <= 0 )
				{
					current = Dequeue();
				}
			}
		}
		
		if ( shouldBlock )
		{
			blockTimer = 1;
		}
		else
		{
			// After blocking stops, the timer falls from 1 at 5 per second, so BlockControl stays
			// true about 0.2 s longer.
			blockTimer -= 5 * UnityEngine.Time.deltaTime;
			if ( blockTimer < 0 )
			{
				blockTimer = 0;
			}
		}
	}
	
	static private void ActOnScriptEvent( ScriptEvent script )
	{
		// The start condition is polled on each Update until it holds. StartAction runs once, on
		// that Update.
		if ( !script.started )
		{
			if ( script.StartCondition == null || script.StartCondition() )
			{
				script.started = true;

				if ( script.StartAction != null ) script.StartAction();
			}
		}

		if ( script.started )
		{
			if ( script.EndCondition == null || script.EndCondition() )
			{
				// Resetting started lets the same ScriptEvent be queued and run again.
				script.started = false;
				if ( script.EndAction != null ) script.EndAction();

				current = null; // Immediately move on.
			}
			else if ( script.RunAction != null )
			{
				script.RunAction();
			}
		}
	}
	
	static public void Enqueue( params object[] items )
	{
		foreach ( var item in items )
		{
			// Null items are skipped, so they never end up in the queue.
			if ( item != null )
			{
				list.Add( item );
			}
		}
	}
	
	static private object Dequeue()
	{
		if ( list.Count == 0 )
		{
			return null;
		}
		
		var item = list[0];
		list.RemoveAt( 0 );
		
		return item;
	}
	
	static public void Cancel()
	{
		// Drops the current step without calling a ScriptEvent's EndAction.
		list.Clear();
		current = null;
		shouldBlock = false;
		blockTimer = 0;
		wait = 0;
	}
}
