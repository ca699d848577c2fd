using UnityEngine;

/// <summary>
/// The player's power-ups; while the coin magnet is on, coins near the player fly to it.
/// </summary>
public class BartyPowerUpCtrl : MonoBehaviour {
	public bool isCoinMagnetOn;
}
