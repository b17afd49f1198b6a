using UnityEngine;
using System;

/// <summary>
/// Each navigation obstacle is active only while the current player is outside its collider. While
/// DisableBothFlag is set or ForceDisable is on, both obstacles stay off.
/// </summary>
public class ObstacleGate : MonoBehaviour {
	
	public PolyNavObstacle SideA;
	public PolyNavObstacle SideB;
	
	public string DisableBothFlag;
	public bool ForceDisable;
	
	private Collider2D colliderSideA;
	private Collider2D colliderSideB;
	
	void Awake () {
		colliderSideA = SideA.gameObject.GetComponent<Collider2D>();
		colliderSideB = SideB.gameObject.GetComponent<Collider2D>();
	}
	
	void Update () {
		if (Flags.Get(DisableBothFlag) || ForceDisable) {
			SideA.enabled = SideB.enabled = false;
		}
		else {
			SideA.enabled = !colliderSideA.OverlapPoint(Player.Current.transform.position);
			SideB.enabled = !colliderSideB.OverlapPoint(Player.Current.transform.position);
		}
	}
}
