/*
 * Each LateUpdate, fits this camera's viewport to the screen area spanned by two world-space
 * markers, as seen by a source camera that defaults to Camera.main. It also scales the
 * orthographic size by that area's height. The camera is disabled while the topLeft marker is
 * inactive, and nothing changes if either marker is unassigned.
 */
using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a camera viewport follower.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	private Camera mCam;
	
	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 temp = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 temp2 = sourceCamera.WorldToScreenPoint(bottomRight.position);
				
				Rect sourceRect = new Rect(
					temp.x / Screen.width,
					temp2.y / Screen.height,
					(temp2.x - temp.x)  / Screen.width,
					(temp.y - temp2.y) / Screen.height );
				
				// For example, a fullSize of 1 and a rect half the screen tall give an
				// orthographicSize of 0.5.
				float newSize = fullSize * sourceRect.height;

				if (sourceRect != mCam.rect) mCam.rect = sourceRect;
				if (mCam.orthographicSize != newSize) mCam.orthographicSize = newSize;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
