/*
 * Throws this rigidbody with a mouse drag: the press and release points are projected into the
 * world at the object's depth, their offset divided by the hold time and scaled by factor becomes
 * a force, and afterwards ReturnBall puts the object back at its start.
 */
using UnityEngine;
using System.Collections;

public class testMouseDragVelocity : MonoBehaviour {
    
    public float factor;
    private Vector3 initPos;
    private float startTime; 
    private Vector3 startPos; 
    
    public testMouseDragVelocity() {
        factor = 1000;
    }
    
	public void Start() {
		initPos = transform.position;
	}
	
	public void OnMouseDown() {
		// A new throw cancels the last one's pending return.
		StopAllCoroutines();
		startTime = Time.time; 
		startPos = Input.mousePosition; 
		// Setting z to the z distance between object and camera makes ScreenToWorldPoint return a
		// point at the object's depth.
		startPos.z = transform.position.z - Camera.main.transform.position.z;
		startPos = Camera.main.ScreenToWorldPoint(startPos);
	}
	
	public void OnMouseUp() {
		float endTime = Time.time; 
		Vector3 endPos = Input.mousePosition;
		endPos.z = transform.position.z - Camera.main.transform.position.z;
		endPos = Camera.main.ScreenToWorldPoint(endPos);
	
		Vector3 velocity = (endPos - startPos);
		// The drag length becomes the forward part, so every throw also heads into +z; e.g. a drag
		// of (3,4,0) becomes (3,4,5).
		velocity.z = velocity.magnitude;
		// When press and release fall in the same frame, the hold time is 0, and this division
		// gives infinite or NaN components.
		velocity = velocity/(endTime-startTime);
		// Clearing the velocity first means the new force alone sets the throw.
		rigidbody.velocity = Vector3.zero;
		rigidbody.AddForce(velocity*factor);
		
		// The ball goes back to its start four seconds after the last release.
		StartCoroutine(ReturnBall());
	}
	
	/// <summary>
	/// Zeroing the velocity as well leaves the object resting at its start position.
	/// </summary>
	public IEnumerator ReturnBall() {
		yield return new WaitForSeconds(4);
		transform.position = initPos;
		rigidbody.velocity = Vector3.zero;
	}
}
