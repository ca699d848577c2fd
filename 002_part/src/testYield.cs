/*
 * At start, logs 0 through 9 one second apart; Start ends only once Wait has finished.
 */
using UnityEngine;
using System.Collections;

public class testYield : MonoBehaviour {
    
	public IEnumerator Start() {
		yield return StartCoroutine(Wait());
	}
	
	public IEnumerator Wait() {
		for(int i = 0 ; i < 10 ; i++) {
			Debug.Log(i);
			yield return new WaitForSeconds(1);
		}
	}
}
