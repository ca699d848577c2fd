/*
 * Destroys this object as soon as its x position falls below -24, checked every frame.
 */
using UnityEngine;

public class CoinGrpCtrl : MonoBehaviour {

	public void Start () {
	}
	public void Update () {
		if (transform.position.x < -24) {
			Destroy(gameObject);
		}
	}
	
}
