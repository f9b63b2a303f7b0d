using UnityEngine;

/// <summary>
/// Disables BoxBase.Dr while a control is held and re-enables it on release. For a slider, the
/// value is saved to PlayerPrefs under the object name plus "Slider" and loaded again at start. An
/// unsaved value reads as 0.
/// </summary>
public class ThumbPress : MonoBehaviour {
    private bool isDown = false;
    #region SOUND_AND_MUSIC
    UISlider myUis;
    float tempF;
    #endregion

    void Start() {
        myUis = transform.GetComponent<UISlider>();
        if (myUis != null) {
            tempF = PlayerPrefs.GetFloat(transform.name + "Slider");
            myUis.value = tempF;
        }
    }

    void OnPress() {
        // isDown flips on every call, so calls must alternate between press and release for Dr to
        // end up enabled.
        if (isDown) {
            BoxBase.Dr.enabled = true;
            isDown = false;
            if (myUis != null) {
                // The value is saved at release, after the drag.
                PlayerPrefs.SetFloat(transform.name + "Slider", myUis.value);
            }
        }
        else {
            BoxBase.Dr.enabled = false;
            isDown = true;
        }
    }
}
