/*
 * Each LateUpdate, after Update has moved objects, projects the two marker transforms through the
 * source camera and turns their screen points into a normalized viewport rect and an orthographic
 * size; with ExecuteInEditMode this also runs in the editor.
 */
using UnityEngine;

/// <summary>
/// Fits this camera's viewport to the screen area between the top left and bottom right transforms,
/// as seen by the source camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();
        // Without an assigned source camera, it falls back to Camera.main.
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        // If either marker is missing, the camera is left exactly as it was.
        if (topLeft != null && bottomRight != null)
        {
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 topLeftPt = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 bottomRightPt = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Screen y grows upward, so the rect's y comes from the bottom-right point; on a
                // 1000x800 screen with points (100,600) and (400,200), the rect is (0.1, 0.25,
                // 0.3, 0.5).
                Rect rect = new Rect(
                    topLeftPt.x / Screen.width,
                    bottomRightPt.y / Screen.height,
                    (bottomRightPt.x - topLeftPt.x) / Screen.width,
                    (topLeftPt.y - bottomRightPt.y) / Screen.height);

                // The orthographic size scales with the rect's height: in the example above,
                // fullSize 1 gives 0.5.
                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else mCam.enabled = false;
        }
    }
}
