using UnityEngine;

/// <summary>
/// Sets the player running at the speed the scene gives it.
/// </summary>
public class PlayerCtrl : MonoBehaviour {
	public float speed = 5;
	
	public void startMove() {
		((Rigidbody)GetComponent(typeof(Rigidbody))).velocity = new Vector3(speed, 0, 0);
	}
	
	// After a pause the run starts again.
	public void ShowResStart() {
		startMove();
	}
}
