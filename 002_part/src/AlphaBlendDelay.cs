/*
 * Fades a sprite in: Start makes it fully transparent and waits two seconds, then Update raises
 * alpha by blendValue per second, so the default 0.1 reaches full opacity about ten seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AlphaBlendDelay : MonoBehaviour {
	
	public float blendValue;
	private bool startBlend;
	
	public AlphaBlendDelay() {
		blendValue = 0.1F;
	}
	
	// Use this for initialization
	public virtual IEnumerator  Start (){
		
		Color startColor = GetComponent<SpriteRenderer>().color;
		startColor.a = 0;
		GetComponent<SpriteRenderer>().color = startColor;
		
		yield return new WaitForSeconds (2);
		startBlend = true;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (startBlend) {
			float newAlpha = GetComponent<SpriteRenderer>().color.a + blendValue * Time.deltaTime;
			Color blendColor = GetComponent<SpriteRenderer>().color;
			blendColor.a = newAlpha;
			GetComponent<SpriteRenderer>().color = blendColor;
		}
	}
}
