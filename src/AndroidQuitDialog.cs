using UnityEngine;
using System.Linq;

/*
Stops players from exiting the game via the Android back key without confirming.

Activate it while the player is
  * In game
  * Sitting around in a store
  * Expected to save
*/

public class AndroidQuitDialog : MonoBehaviour {
	
	public bool activated = false;
	
	/// <summary>
	/// Created lazily and kept across scene loads. Unity's bool check recreates it if the object
	/// was destroyed.
	/// </summary>
	private static AndroidQuitDialog _instance;
	public bool showing;
	
	public static void SetActive (bool on) {
		if(!_instance) {
			var go = new GameObject("Android ESC");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<AndroidQuitDialog>();
		}
		_instance.activated = on;
	}
	
	void Update() {
		// Blocks further dialogs while one is open. The flag is cleared on any result.
		if(!this.activated || showing) {
			return;
		}
		
		if (Input.GetKeyUp(KeyCode.Escape)) {
			showing = true;
			// Create a question dialog with YES/NO buttons and message:
			var diag = AndroidDialog.Create( TextLocalization.Language.text("quitTitle"), TextLocalization.Language.text("quitMsg"), TextLocalization.Language.text("quitYes"), TextLocalization.Language.text("quitNo"));
			// Listen for completion of the dialog:
			diag.ActionComplete += onDiagClose;
		}
	}

	private void onDiagClose( AndroidDialogResult e ) {
		switch (e) {
		case AndroidDialogResult.YES:
			Application.Quit();
			break;
		case AndroidDialogResult.NO:
		default:
			break;
		}
		showing = false;
	}
}
