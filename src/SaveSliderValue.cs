/*
 * Restores the slider value stored under its object name plus "Slider", which reads 0 if never
 * saved. The value is saved when the slider is released.
 */
using UnityEngine;

public class SaveSliderValue : MonoBehaviour
{
    UISlider myUis;

    void Start()
    {
        myUis = transform.GetComponent<UISlider>();
        float sliderValue = PlayerPrefs.GetFloat(transform.name + "Slider");
        myUis.value = sliderValue;
    }




    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            PlayerPrefs.SetFloat(transform.name + "Slider", myUis.value);
        }
        // Turns BoxBase.Dr movement off while the slider is held and back on when it is released.
        BoxBase.Dr.isMove = isPressed ? false : true;
    }

}
