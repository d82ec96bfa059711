using UnityEngine;

/// <summary>
/// Attaching this script to an object that has the camera component on it allows you to set viewport camera rectangle in World space coordinates rather than Viewport space.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera"), RequireComponent(typeof(Camera)), ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    /// <summary>
    /// Source camera used for calculation.
    /// </summary>

    public Camera sourceCamera;

    /// <summary>
    /// Transforms used to define the camera's viewport, in world coordinates.
    /// </summary>

    public Transform topLeft, bottomRight;

    /// <summary>
    /// Cached version of the camera used to draw the viewport.
    /// </summary>

    Camera mCam;

    /// <summary>
    /// Orthographic size of the camera when the viewport covers the full screen height.
    /// </summary>

    public float fullSize = 1f;

    void Start ()
    {
        mCam = GetComponent<Camera>();

        if (sourceCamera == null)
        {
            // LateUpdate uses sourceCamera without a null check, so Camera.main must exist here if
            // none was assigned.
            sourceCamera = Camera.main;
        }
    }

    /// <summary>
    /// Constantly keep track of the position.
    /// </summary>

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Screen space has its origin at the bottom left, so topLeft gives the left and top
            // edges and bottomRight gives the right and bottom edges.
            Vector3 wv0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 wv1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Dividing by the screen size gives 0..1 viewport units. For example, on a 1000x500
            // screen with corners at (100,400) and (300,100), the rect is x 0.1, y 0.2, w 0.2, h
            // 0.6.
            Rect rect = new Rect(wv0.x / Screen.width, wv1.y / Screen.height,
                (wv1.x - wv0.x) / Screen.width, (wv0.y - wv1.y) / Screen.height);

            // The ortho size scales with the viewport height, so fullSize 1 at height 0.6 gives
            // 0.6.
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
