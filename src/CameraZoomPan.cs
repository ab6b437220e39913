/*
 * Each frame, a single-finger drag moves this object opposite to the touch movement, scaled by
 * speed.
 */
using UnityEngine;

public class CameraZoomPan : MonoBehaviour {
    public float speed = 0.1F;
    void Update() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                Vector2 move = Input.GetTouch(0).deltaPosition;
                transform.Translate(-move.x * speed, -move.y * speed, 0);
            }
        }
    }
}
