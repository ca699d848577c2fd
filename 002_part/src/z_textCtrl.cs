/*
 * Sets this object's TextMesh to font size 30, makes it drift up and to the right while growing
 * each frame, and destroys it after 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

public class z_textCtrl : MonoBehaviour {
	public IEnumerator Start() {
		TextMesh text = GetComponent<TextMesh>();
		text.fontSize = 30;
		yield return new WaitForSeconds(0.7f);
		Destroy(this.gameObject);
	}
	
	public void Update() {
		// Scaling by deltaTime gives a per-second rate that does not depend on frame rate: 0.8
		// units of movement and 0.1 of scale.
		transform.Translate(0.8f*Time.deltaTime,0.8f*Time.deltaTime,0);
		transform.localScale = transform.localScale + new Vector3(0.1f*Time.deltaTime,0.1f*Time.deltaTime,0.1f*Time.deltaTime);
	}
}
