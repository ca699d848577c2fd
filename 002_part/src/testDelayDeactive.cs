/*
 * Shows its children for a while, then hides everything: Start activates each inactive direct
 * child, waits duration seconds (3 by default), then deactivates every child and this object.
 */
using UnityEngine;
using System.Collections;

public class testDelayDeactive : MonoBehaviour {
	public float duration;
	
    public testDelayDeactive() {
        duration = 3;
    }
    
    public IEnumerator Start() {
		foreach (Transform child in transform) {
			if (child.gameObject.activeInHierarchy == false) {
				child.gameObject.SetActive(true);
			}
		}
    	yield return new WaitForSeconds(duration);
		
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}
		gameObject.SetActive(false);
    }
    
    public void Update() {
    }
}
