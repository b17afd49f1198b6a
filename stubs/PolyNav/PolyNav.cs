// Small working replacement for the PolyNav 2D path-finding plug-in (asset store): an agent walks in a straight
// line toward its goal at maxSpeed world units a second; an enabled obstacle whose collider lies across that
// line means no path, and the callback gets false.
using System;
using System.Linq;
using UnityEngine;

public class PolyNavObstacle : MonoBehaviour
{
	public bool Blocks(Vector2 from, Vector2 to)
	{
		var col = GetComponent<Collider2D>();
		if (!enabled || col == null || !col.enabled || !gameObject.activeInHierarchy) return false;
		float length = Vector2.Distance(from, to);
		for (float d = 0; d <= length; d += 2)
			if (col.OverlapPoint(Vector2.Lerp(from, to, length == 0 ? 1 : d / length))) return true;
		return col.OverlapPoint(to);
	}
}

public class PolyNavAgent : MonoBehaviour
{
	public float maxSpeed = 100;
	public Vector2 primeGoal;
	public Vector2 movingDirection;
	Action<bool> callback;
	bool moving;

	public void SetDestination(Vector2 goal, Action<bool> callback = null)
	{
		Vector2 from = transform.position;
		primeGoal = goal;
		// Any obstacle across the straight line fails the call here, where PolyNav itself would
		// look for a path around it.
		if (FindObjectsOfType<PolyNavObstacle>().Any(o => o.Blocks(from, goal)))
		{
			Stop();
			if (callback != null) callback(false);
			return;
		}
		this.callback = callback;
		movingDirection = (goal - from).normalized;
		moving = true;
	}

	public void Stop()
	{
		moving = false;
		callback = null;
		movingDirection = Vector2.zero;
	}

	void Update()
	{
		if (!moving) return;
		Vector3 pos = transform.position;
		Vector2 next = Vector2.MoveTowards(pos, primeGoal, maxSpeed * Time.deltaTime);
		transform.position = new Vector3(next.x, next.y, pos.z);
		if (Vector2.Distance(next, primeGoal) > 0.01f) return;
		var done = callback;
		Stop();
		if (done != null) done(true);
	}
}
