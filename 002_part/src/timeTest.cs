/*
 * Logs the time elapsed since start twice: after a 2-second wait and again 5 seconds later, so
 * about 2 and then about 7.
 */
using UnityEngine;
using System.Collections;

public class timeTest : MonoBehaviour {
    
	public IEnumerator Start() {
		float startTime = Time.time;
		yield return new WaitForSeconds(2);
		Debug.Log(Time.time-startTime);
		yield return new WaitForSeconds(5);
		Debug.Log(Time.time-startTime);
	}
	
	public void Update() {
		
	}
}
