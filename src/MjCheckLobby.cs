/*
 * Reports to MjHUD not-in-lobby while enabled, in-lobby again when disabled.
 */
using UnityEngine;

public class MjCheckLobby : MonoBehaviour {
	

	void OnEnable() {
		MjHUD.inLobby(false);
	}
	
	void OnDisable() {
		MjHUD.inLobby(true);
	}
}
