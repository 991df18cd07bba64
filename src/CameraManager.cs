/*
 * Pans and zooms an orthographic camera from touch input each frame. One moving finger drags this
 * object, and two moving fingers resize the referenced camera in fixed steps. Both are ignored
 * while a GUI control holds hotControl or while enableMovement is false.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public new Camera camera;

    /// <summary>
    /// Rebuilt each frame from the zoom, so a pan moves more world units when zoomed out.
    /// </summary>
    float pSensitivity = 2f;
    float zSensitivity = 2f;

    Vector2 midPoint = new Vector2(0.0f, 0.0f);
    Vector2 prevDist = new Vector2(0.0f, 0.0f);
    Vector2 curDist = new Vector2(0.0f, 0.0f);

    int count;
    int vertOrHorzOrientation;
    float touchDelta;

    public bool enableMovement = true;

    void Update() {
        //get sensitivity from camera size (i.e. zoom level)
        pSensitivity = camera.orthographicSize * 5 / 100f;

        // single touch - pan the camera
        if (Input.touchCount == 1) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && GUIUtility.hotControl == 0 && enableMovement) {
                Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
                // The object moves opposite to the finger, divided by orthographicSize * 0.05. At
                // size 100 a 10-pixel drag moves 2 units.
                transform.Translate(Vector2.right * -deltaPos.x / pSensitivity);
                transform.Translate(Vector2.up * -deltaPos.y / pSensitivity);

            }
        } // two touches - calculate positions & zoom
        if (Input.touchCount == 2 && Input.GetTouch(0).phase == TouchPhase.Moved && (Input.GetTouch(1).phase == TouchPhase.Moved) && enableMovement) {
            if (Input.GetTouch(1).phase == TouchPhase.Moved && GUIUtility.hotControl == 0 && enableMovement) {
                //find middle, previous and current pos of finger
                midPoint = new Vector2((Input.GetTouch(0).position.x + Input.GetTouch(1).position.x) / 2, (Input.GetTouch(0).position.y + Input.GetTouch(1).position.y) / 2);
                curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
                prevDist = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);
                // Compares the finger spacing now with the spacing one frame earlier. Only the
                // sign is used, so each pinch frame changes the size by exactly 4, clamped to 15
                // through 566.
                touchDelta = curDist.magnitude - prevDist.magnitude;

                //pinched
                if (touchDelta < 0) {
                    camera.orthographicSize = Mathf.Clamp(camera.orthographicSize + 4, 15, 566);
                }
                //reverse pinched
                if (touchDelta > 0) {
                    camera.orthographicSize = Mathf.Clamp(camera.orthographicSize - 4, 15, 566);
                }
            }
        }
    }

}
