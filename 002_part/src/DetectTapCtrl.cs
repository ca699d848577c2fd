/*
 * Removes a coin the player taps: each frame, the first touch is cast as a ray from the main
 * camera, and when the ray hits a collider tagged coin, the hit object is destroyed.
 */
using UnityEngine;

public class DetectTapCtrl : MonoBehaviour {
	private GameObject GameCtrller; 
	private GameCtrl GameCtrl;
	private GameObject Barty;
	public void Start () {
		GameCtrller = GameObject.FindGameObjectWithTag("GameController");
		GameCtrl = (GameCtrl)GameCtrller.GetComponent("GameCtrl");
		Barty = GameObject.FindGameObjectWithTag("Player");
	}
	public void Update () {
		if (Input.touchCount > 0) {
			Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)) {
				if(hit.collider.tag == "coin") {
					Destroy(hit.transform.gameObject);
				}
			}
		}
	}
}
