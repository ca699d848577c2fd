/*
 * Detects swipes and tests what they cross: the first and last touch positions are tracked, and
 * when a touch ends, a mostly downward swipe of over 40 pixels or a mostly rightward one of over
 * 20 pixels becomes two world points through this object's camera; a linecast between them logs
 * left on a pirateAxe or right on an elephant.
 */
using UnityEngine;

public class testSwipe : MonoBehaviour {
	/// <summary>
	/// Every touch shares this one pair, so with several fingers down, whichever touch began or
	/// moved last overwrites the values.
	/// </summary>
	private Vector2 fp; //first finger position
    private Vector2 lp; //last finger position

    public void Update() {
        foreach (Touch touch in Input.touches) {
            
            if (touch.phase == TouchPhase.Began) {
                fp = touch.position;
                lp = touch.position;
            }
            if (touch.phase == TouchPhase.Moved) {
                lp = touch.position;
            }
            //This is where we check for the swipe:
            if (touch.phase == TouchPhase.Ended) {
                // Screen y grows upward, so fp.y - lp.y is positive for a downward swipe; e.g.
                // from (100,300) to (120,200) gives 100 down and 20 across, which passes.
                if( fp.y - lp.y > 40 && Mathf.Abs(fp.x - lp.x) < fp.y - lp.y) {
                	// The depth is the main camera's negated z, e.g. 10 for a camera at z -10, so
                	// when that camera faces +z the points lie on z = 0.
                	Vector3 A = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(fp.x,fp.y,-Camera.main.transform.position.z));
        			Vector3 B = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(lp.x,lp.y,-Camera.main.transform.position.z));
        			RaycastHit hit;
        		if (Physics.Linecast(A,B,out hit) && hit.collider.tag == "pirateAxe") {
        			Debug.Log("left");
				}
                }
                else if (lp.x - fp.x > 20 && Mathf.Abs(fp.y - lp.y) < lp.x - fp.x) {
                	Vector3 A1 = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(fp.x,fp.y,-Camera.main.transform.position.z));
        			Vector3 B1 = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(lp.x,lp.y,-Camera.main.transform.position.z));
        			RaycastHit hit;
	        			if (Physics.Linecast(A1,B1,out hit) && hit.collider.tag == "elephant") {
        					Debug.Log("right");
						}
                }
            }
        }
    }
}
