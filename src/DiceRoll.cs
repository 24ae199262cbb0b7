using UnityEngine;

/**
 * Responsible for rolling the dice.
 */
public class DiceRoll : MBehaviour {
	public Rigidbody body;

	/** Is dice no longer rolling? */
	public bool isDone {
		get {
			//  Rigibody has a sleep functionality that is smart enough to 100% determine this
			return body.IsSleeping ();
		}
	}
	
	/** Returns the face number the dice is showing. */
	public int face {
		// A face is 'shown' if the corresponding local axis is parallel to the world's up
		// We use a dot product to determine this, which effectively calculates how parallel 2 vectors are
		get {
			float dot = Vector3.Dot (transform.forward, Vector3.up);
			// 0.99 allows about 8 degrees of tilt. Opposite faces always add up to 7.
			if (dot > 0.99f) return 1;
			if (dot < -0.99f) return 6;
			dot = Vector3.Dot (transform.right, Vector3.up);
			if (dot > 0.99f) return 4;
			if (dot < -0.99f) return 3;
			dot = Vector3.Dot (transform.up, Vector3.up);
			if (dot > 0.99f) return 5;
			if (dot < -0.99f) return 2;
			// 0 means no axis is near vertical, as when a die leans on an edge.
			return 0;
		}
	}
	
	/** Start rolling dice to this particular position. */
	public void roll (Vector3 position) {
		transform.position = position;
		// Activated before the torque so the impulse acts on a live body.
		this.gameObject.SetActive (true);
		body.AddTorque (Random.onUnitSphere * 15f, ForceMode.Impulse);
	}
}
