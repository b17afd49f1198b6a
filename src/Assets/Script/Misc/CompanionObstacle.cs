using UnityEngine;

// Blocks the path of the characters it names: its PolyNavObstacle is on while one of them is played.
[RequireComponent(typeof(PolyNavObstacle))]
public class CompanionObstacle : MonoBehaviour {
	public bool obstacleForDropsy;
	public bool obstacleForEughh;
	public bool obstacleForMousy;
	public bool obstacleForBirdie;

	void Update () {
		Players current = Player.Current.PlayerType;
		GetComponent<PolyNavObstacle>().enabled =
			current == Players.Eughh ? obstacleForEughh :
			current == Players.Mousy ? obstacleForMousy :
			current == Players.Birdy ? obstacleForBirdie :
			obstacleForDropsy;
	}
}
