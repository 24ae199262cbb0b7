using UnityEngine;

/// <summary>
/// The game's base behaviour: shows or hides its own object, and hands a pooled object back to
/// the ObjectPool.
/// </summary>
public class MBehaviour : MonoBehaviour
{
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	public void Release()
	{
		ObjectPool.instance.Release(this);
	}
}
