/*
 * Declares two shared enums, one listing event kinds and one listing tutorial stages.
 */
using UnityEngine;
using PathologicalGames;
using UnityEngine.UI;

public enum MyEvents {
	CHANGE_COLOR,
	JUMP,
	/// <summary>
	/// Cast to int, LENGTH equals 2, the number of events above it.
	/// </summary>
	LENGTH
}

public enum TutState {
	bartying,
	fruiting,
	coining,
	mushrooming,
	axeing,
	crocing,
	spiking,
	elephanting,
	shielding,
	awakeCrocing,
	poisonFruiting,
	bigMushrooming
}
