/*
 * Fits this camera's viewport to the screen-space box between two world markers, as seen by a
 * source camera, once per frame after the other updates.
 */
using UnityEngine;

// Resizes the camera's viewport, in other words makes splitscreen work.
[ExecuteInEditMode, RequireComponent(typeof(Camera)), AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1.0f;

    Camera mCam;

    void Start ()
    {
        mCam = GetComponent<Camera>();
        
        if (sourceCamera == null) 
		{
            sourceCamera = Camera.main;
        }
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen coordinates become 0–1 viewport fractions, with y taken from the lower marker
            // because screen y grows upward. On a 1000×500 screen with tl at (100,400) and br at
            // (600,100), the rect is (0.1, 0.2, 0.5, 0.6) and the size is 0.6×fullSize.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
