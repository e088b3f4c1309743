/*
 * Sizes this camera's viewport to the screen region framed by two world-space markers, as a source
 * camera sees them. Start caches the attached camera and uses the main camera when no source is
 * set. Each LateUpdate projects both markers to pixels, turns them into a normalized rect and sets
 * the orthographic size from the rect's height.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera will will resize it it in such a way that the specified
/// region of the screen will be visible. For example, set topLeft to (0, 100) and bottomRight
/// to (320, 0) and this camera will display an orthographic view of the UI with the given pixel
/// coordinates, regardless of resolution.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform    topLeft;
    public Transform    bottomRight;
    public float        fullSize = 1f;

    private Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    /// <summary>
    /// Automatically set the camera's rect, orthographic state, and size.
    /// </summary>

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 p0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 p1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Viewport coordinates start at the bottom-left, so x comes from topLeft and y from
            // bottomRight. On a 1000x500 screen with markers at (100,400) and (600,100), the rect
            // is (0.1, 0.2, 0.5, 0.6).
            Rect rect = new Rect(p0.x / Screen.width, p1.y / Screen.height,
                (p1.x - p0.x) / Screen.width, (p0.y - p1.y) / Screen.height);

            float size = fullSize * rect.height;

            // Don't worry about changing the rect/size if it hasn't changed -- avoid unnecessary overhead
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
