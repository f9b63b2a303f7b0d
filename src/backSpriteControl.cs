using UnityEngine;

/// <summary>
/// Keeps BoxBase.Dr.isMove false while this sprite is pressed and true after release.
/// </summary>
public class backSpriteControl : MonoBehaviour {
    void OnPress(bool isPressed) {
        BoxBase.Dr.isMove = isPressed ? false : true;
    }
}
