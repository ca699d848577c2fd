/*
 * Both methods begin loading scene index 1 asynchronously and store mainMenu in PlayerPrefs: 0 for
 * Restart and 1 for Menu.
 */
using UnityEngine;

public class restart : MonoBehaviour {
	private AsyncOperation menu;
	public void Start() {
		
	}
	
	public void Update() {
		
	}
	
	public void Restart() {
		Application.LoadLevelAsync(1);
		PlayerPrefs.SetInt("mainMenu", 0);
	}
	
	public void Menu() {
		menu = Application.LoadLevelAsync(1);
		PlayerPrefs.SetInt("mainMenu", 1);
	}
}
