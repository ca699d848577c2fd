/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class testObj : MonoBehaviour {

	
	public void Start () {
		
	}
	public void Update () {
		
	}
}
