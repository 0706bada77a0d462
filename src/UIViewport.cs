using UnityEngine;

/// <summary>
/// Attach this script to a camera and it will be made to match the target camera.
/// Can be used for split-screen multiplayer effects, and other effects.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		// If no source camera is set, Camera.main is used.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Screen-space corners are converted to a 0–1 viewport rect. Screen 1000x500 with v0=(100,400)
	/// and v1=(600,150) gives (0.1, 0.3, 0.5, 0.5).
	/// </summary>
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			Rect rect = new Rect(
				v0.x / Screen.width,
				v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width,
				(v0.y - v1.y) / Screen.height);

			// Scales the ortho size with viewport height, so a half-height view uses half of
			// fullSize.
			float diff = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != diff) mCam.orthographicSize = diff;
		}
	}
}
