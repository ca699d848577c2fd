using UnityEngine;

/// <summary>
/// Shows the tutorial's first step and keeps which step is on.
/// </summary>
public class TutorialCtrl : MonoBehaviour {
	public GameObject bartyTut;
	public TutState tutState;
	
	public void BartyTutorial() {
		tutState = TutState.bartying;
		bartyTut.SetActive(true);
	}
}
