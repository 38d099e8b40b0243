using UnityEngine;

/// <summary>
/// Attaching this script to a camera will keep it centered on the specified target.
/// This script can also be used with full screen size sprites, as it will adjust the camera's
/// orthographic size to always show the full size of the sprite no matter what the aspect ratio.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft, bottomRight; // Viewport's panel boundaries, set as usual through transforms
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = GetComponent<Camera>();
        // Falls back to the main camera when none is assigned.
        if (sourceCamera == null) sourceCamera = Camera.main;
    }
    /// <summary>
    /// Update the camera's viewport rectangle.
    /// </summary>

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 p1 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 p2 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen points become viewport fractions, with the top-left x and the bottom-right y
            // as origin. With a 1920x1080 screen, p1 (480,810) and p2 (1440,270) give (0.25, 0.25,
            // 0.5, 0.5).
            Rect rect = new Rect(p1.x / Screen.width, p2.y / Screen.height,
                (p2.x - p1.x) / Screen.width, (p1.y - p2.y) / Screen.height);

            // Orthographic size follows the viewport height fraction, e.g. fullSize 1 and height
            // 0.5 give 0.5.
            float ratio = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != ratio) mCam.orthographicSize = ratio;
        }
    }
}
