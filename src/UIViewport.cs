/*
 * Each frame, after the camera moves, projects two anchor transforms through a source camera and
 * fits this camera's viewport rectangle and orthographic size to the box between them. Start must
 * run first to cache this camera and to fall back to the main camera when no source is set.
 */
using UnityEngine;

/// <summary>
/// Script that can be attached to a camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera used to project the anchor points to the screen.
	/// </summary>

	public Camera sourceCamera = null;

	/// <summary>
	/// Top-left anchor point of the viewport.
	/// </summary>

	public Transform topLeft = null;

	/// <summary>
	/// Bottom-right anchor point of the viewport.
	/// </summary>

	public Transform bottomRight = null;

	/// <summary>
	/// Orthographic size used when the viewport covers the whole screen height.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;	// Cached camera


	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the viewport after the camera has moved.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Continuously change the rectangle and the orthographic size
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// New viewport rectangle -- using the pixel values from WorldToScreenPoint above
			Rect r = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			
			// Orthographic size always matches the height
			float size = fullSize * r.height;
		
			// The rectangle is assigned only when it differs, so a still camera is not reset every
			// frame.
			if (r != mCam.rect)
			{
				// Change the camera's rectangle
				mCam.rect = r; 
			}

			// If the orthographic size is changing, update it now
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
