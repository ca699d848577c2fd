/*
 * At start, caches the object tagged GameController, its GameCtrl component, and the root object
 * of this hierarchy; connectingForest, island and spawnPos are public fields that can be set in
 * the inspector.
 */
using UnityEngine;

public class SpawnConnector : MonoBehaviour {
	public GameObject connectingForest;
	public GameObject island;
	
	public Vector3 spawnPos;
	private GameObject GameCtrller;
    private GameCtrl GameCtrl;
	
	private bool hasSpawned;
	
	private float currentDist;
	
	private GameObject rootObject;
	
	public void Start () {
		GameCtrller = GameObject.FindGameObjectWithTag("GameController");
        GameCtrl = (GameCtrl)GameCtrller.GetComponent("GameCtrl");
        
        rootObject = transform.root.gameObject;
	}
}
