/*
 * Waits delay seconds, loads the scene with build index scene additively, then destroys its own
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AutoLoadScene : MonoBehaviour {

	public int scene;
	float startTime;
	public float delay = 1.5f;
	public float delay2 = 1.5f;

	// Use this for initialization
	void Start () {
		StartCoroutine (load ());
	}

	IEnumerator load () {
		yield return new WaitForSeconds (delay);
		// The delay2 wait starts when the load starts, so a load slower than delay2 adds no extra
		// wait.
		startTime = Time.time + delay2;
		AsyncOperation lvl = Application.LoadLevelAdditiveAsync (scene);
		yield return lvl;
		while(Time.time < startTime) {
			yield return null;
		}
		Destroy (gameObject);
	}
}
