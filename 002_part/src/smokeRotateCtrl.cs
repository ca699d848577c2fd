/*
 * On each physics step, casts a ray straight down that only reaches layer 11 and sets the gravity
 * modifier of the first ParticleSystem on this object or its children from the slope of the
 * surface hit.
 */
using UnityEngine;

public class smokeRotateCtrl : MonoBehaviour {

	private int layerMask;
	private float rotateAmt;
	
	public smokeRotateCtrl() {
	// 2048 is 1 << 11, so the mask lets the ray hit layer 11 alone.
	layerMask = 2048;
	}

    public void Start () {
        
    }

    public void FixedUpdate () {
		RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.up, out hit, Mathf.Infinity, layerMask))
        {
        	// A normal with negative x gives its full size; otherwise the value is halved and made
        	// negative, e.g. x -0.4 gives 0.4 and x 0.4 gives -0.2.
        	if (-hit.normal.x > 0) {
        		rotateAmt = -hit.normal.x;
        	}
        	else {
         		rotateAmt = -hit.normal.x*0.5f;
        	}
        	transform.GetComponentInChildren<ParticleSystem>().gravityModifier = rotateAmt;
        }
    }
}
