using UnityEngine;

/// <summary>
/// The run's state on the object tagged GameController: gold picked this run, difficulty, speed,
/// points and distance, and the reward video's state.
/// </summary>
public class GameCtrl : MonoBehaviour {
	public int goldCount;
	public float diffFactor = 1;
	public float pauseSpeed;
	public float points;
	public float dist;
	public bool rewardVideoCached;
	public bool hasGetReward;
	public Rigidbody player;
	
	// While a run goes, the distance grows by the player's forward movement, and the points with it, one a unit.
	public void FixedUpdate() {
		if (pauseSpeed == 1) {
			float moved = player.velocity.x * Time.fixedDeltaTime;
			dist += moved;
			points += moved;
		}
	}
	
	public void UnMute() {
		AudioListener.volume = 1;
	}
	
	public void InstantSpeedChangeToNormal() {
		pauseSpeed = 1;
	}
}
