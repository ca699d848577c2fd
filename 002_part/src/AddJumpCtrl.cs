/*
 * Trigger pad that launches whatever enters it upward. The player is launched through the
 * Rigidbody on its collider's parent, with a spawned effect and a landing sound. Pirates and
 * "monkeyJump" objects are launched through the Rigidbody on the collider's own object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AddJumpCtrl : MonoBehaviour {
	
	public int force;
	public GameObject jumpFX;
	public AudioClip landSFX;
	
	public float offset;
	
	/* gamecontroller stuff */
	private GameObject GameCtrller;
	private GameCtrl GameCtrl;
	
	public AddJumpCtrl() {
		force = 1000;
	}
	
	// Use this for initialization
	public virtual void  Start (){
		GameCtrller = GameObject.FindGameObjectWithTag ("GameController");
		GameCtrl = (GameCtrl)GameCtrller.GetComponent ("GameCtrl");
	}
	
	public virtual IEnumerator  OnTriggerEnter ( Collider other  ){
		float vforce;
		if (other.gameObject.tag == "Player") {
			
			if( jumpFX ) {
				GameObject spawnedFX = CFX_SpawnSystem.GetNextObject(jumpFX,true);
	            spawnedFX.transform.position 	= other.transform.position + new Vector3(0, 0+offset ,0);
	            
	            yield return typeof(WaitForEndOfFrame);
				
				AudioSource.PlayClipAtPoint( landSFX, transform.position );
			}
			
			// Reduces to force divided by diffFactor, clamped to 100..1000: with force 1000,
			// diffFactor 2 gives 500, and diffFactor 0.5 gives 2000, which is clamped to 1000.
			vforce = Mathf.Clamp(6.6f/(6.6f * GameCtrl.diffFactor) * force, 100,1000);
			
			// Zeroing velocity first makes the jump height independent of the speed at which the
			// player arrived.
			other.transform.parent.GetComponent<Rigidbody>().velocity = Vector3.zero;
			
			other.transform.parent.GetComponent<Rigidbody>().AddForce (0, vforce, 0);
			
		}
		else if (other.gameObject.tag == "Pirate" || other.gameObject.tag == "monkeyJump") {
			AnimatorStateInfo animPlaying;
			animPlaying = ((Animator)other.GetComponentInParent(typeof(Animator))).GetCurrentAnimatorStateInfo(0);
			
			// A pirate playing its drawSwordFull animation is not launched.
			if (!animPlaying.IsName ("drawSwordFull")) {
				
				vforce = Mathf.Clamp(6.6f/(6.6f * GameCtrl.diffFactor) * force, 100,1000);
				
				other.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
				
				other.transform.GetComponent<Rigidbody>().AddForce (0, vforce, 0);
			}
		}
	}
}
