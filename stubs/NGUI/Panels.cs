// Stand-in for the NGUI UI kit: clipping panels, scroll views and centring.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	public Vector4 baseClipRegion = new Vector4(0, 0, 300, 300);
	public float alpha = 1f;

	[SerializeField] Vector2 m_ClipOffset;

	/// <summary>Moving the clip offset tells onClipMove, as NGUI does when the view scrolls.</summary>
	public Vector2 clipOffset
	{
		get { return m_ClipOffset; }
		set
		{
			if (m_ClipOffset == value)
				return;
			m_ClipOffset = value;
			if (onClipMove != null)
				onClipMove(this);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public Vector3 currentMomentum;

	public void DisableSpring()
	{
	}

	/// <summary>A drag: the panel moves by the offset and its clip offset the other way.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
			panel.clipOffset -= new Vector2(relative.x, relative.y);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public GameObject centeredObject { get; private set; }

	public void CenterOn(Transform target)
	{
		centeredObject = target.gameObject;
		if (onCenter != null)
			onCenter(centeredObject);
	}
}
