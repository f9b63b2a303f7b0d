/*
 * Reads the left mouse button as a small state machine: 0 idle, 1 pressed, 2 gesture recorded.
 * Pressing records the start point. Each frame while pressed, it measures the drag. Once the drag
 * passes the threshold, BoxBase.isLfMove is set and measuring stops until release returns the
 * state to idle.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
    private float fingerBeginX;
    private float fingerBeginY;
    private float fingerCurrentX;
    private float fingerCurrentY;
    private float fingerSegmentX;
    private float fingerSegmentY;
    private int fingerTouchState;
    private int state_null = 0;
    private int state_touch = 1;
    private int state_add = 2;
    /// <summary>
    /// The threshold is 5% of the screen width, taken when the component is created. A
    /// 1080-pixel-wide screen gives 54 pixels.
    /// </summary>
    private float fingerActionSensitivity = Screen.width * 0.05f;

    void Start() {
        fingerBeginX = 0f;
        fingerBeginY = 0f;
        fingerCurrentX = 0f;
        fingerCurrentY = 0f;
        fingerSegmentX = 0f;
        fingerSegmentY = 0f;
        fingerTouchState = state_null;
    }

    void Update() {
        if (Input.GetMouseButtonDown(0))
            OnPointerDown();
        else if (Input.GetMouseButtonUp(0))
            OnPointerUp();
        // Runs every frame, including the press frame. It returns at once unless the state is
        // pressed.
        OnDrag();
    }

    void OnPointerDown() {
        if (fingerTouchState != state_null)
            return;
        fingerTouchState = state_touch;
        fingerBeginX = Input.mousePosition.x;
        fingerBeginY = Input.mousePosition.y;
    }

    void OnDrag() {
        if (fingerTouchState != state_touch)
            return;
        fingerCurrentX = Input.mousePosition.x;
        fingerCurrentY = Input.mousePosition.y;
        fingerSegmentX = fingerCurrentX - fingerBeginX;
        fingerSegmentY = fingerCurrentY - fingerBeginY;
        float distanceSqr = fingerSegmentX * fingerSegmentX + fingerSegmentY * fingerSegmentY;
        // Squared lengths are compared, which avoids a square root. A drag of (60, -20) has 4000
        // against 54² = 2916, so it fires.
        if (distanceSqr > fingerActionSensitivity * fingerActionSensitivity)
            ToAddFingerAction();
    }

    void OnPointerUp() {
        fingerTouchState = state_null;
    }

    void ToAddFingerAction() {
        fingerTouchState = state_add;
        // The drag counts as horizontal only when its x part is strictly larger. For (60, -20) the
        // flag is true, and a tie counts as vertical.
        BoxBase.isLfMove = Mathf.Abs(fingerSegmentX) > Mathf.Abs(fingerSegmentY);
    }
}
