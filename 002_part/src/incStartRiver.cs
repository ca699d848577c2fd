/*
 * Holds addNextRiverDist and, at start, caches the GameCtrl component found on the object tagged
 * GameController; its trigger callback checks for colliders tagged Player.
 */
using UnityEngine;

public class incStartRiver : MonoBehaviour {
	public int addNextRiverDist;
	
	private GameObject GameCtrller; 
	private GameCtrl GameCtrl;
	
	/// <summary>
	/// A MonoBehaviour constructor only supplies the default of 1000; a value saved in the scene
	/// replaces it.
	/// </summary>
	public incStartRiver() {
		addNextRiverDist = 1000;
	}
	
	public void Start() {
		GameCtrller = GameObject.FindGameObjectWithTag("GameController");
		GameCtrl = (GameCtrl)GameCtrller.GetComponent("GameCtrl");
	}
	public void Update() {
	}
	
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
		}
	}
}
