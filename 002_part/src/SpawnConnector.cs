using UnityEngine;

public class SpawnConnector : MonoBehaviour {
	public GameObject connectingForest;
	public GameObject island;
	
	public Vector3 spawnPos;
	private GameObject GameCtrller;
    private GameCtrl GameCtrl;
	
	private bool hasSpawned;
	
	private float currentDist;
	
	private GameObject parentTag;
	
	public void Start () {
		// This needs an object tagged GameController that carries GameCtrl.
		GameCtrller = GameObject.FindGameObjectWithTag("GameController");
        GameCtrl = (GameCtrl)GameCtrller.GetComponent("GameCtrl");
        
        // This holds the topmost object of the hierarchy, not a tag.
        parentTag = transform.root.gameObject;
	}
}
