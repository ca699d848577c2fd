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
	
	public void UnMute() {
		AudioListener.volume = 1;
	}
	
	public void InstantSpeedChangeToNormal() {
		pauseSpeed = 1;
	}
}
