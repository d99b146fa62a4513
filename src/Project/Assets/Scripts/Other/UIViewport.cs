using UnityEngine;

// This script makes it possible to display a 3D object in a part of the screen without it looking odd.
// It works by setting up this orthographic camera so that the normal 2D orthographic
// UI and this source camera are having their borders line up. This also means that sourceCamera and
// targetCamera orthographicSize values are no longer relevant, and instead the size is set to be equal
// to 'fullSize * targetCamera.rect.height'.

[RequireComponent(typeof(Camera)), AddComponentMenu("NGUI/UI/Viewport Camera"), ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera rendering the source contents. Perspective or orthographic -- it doesn't matter.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Transform marking the top-left corner of the screen area this camera renders into.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Transform marking the bottom-right corner of the screen area this camera renders into.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Full scale used by the source camera.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftView = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightView = sourceCamera.WorldToScreenPoint(bottomRight.position);

			Rect viewRect = new Rect(topLeftView.x / Screen.width, bottomRightView.y / Screen.height,
				(bottomRightView.x - topLeftView.x) / Screen.width, (topLeftView.y - bottomRightView.y) / Screen.height);

			float size = fullSize * viewRect.height;

			if (viewRect != mCam.rect) mCam.rect = viewRect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
