/*
 * On click, calls WapsUnitySDK.quitAdShowAdAction when BuyedUpgrade is 0 or unset; otherwise calls
 * Application.Quit.
 */
using UnityEngine;

public class ShowHelp : MonoBehaviour {
    void OnClick()
    {
        if (PlayerPrefs.GetInt("BuyedUpgrade") == 0)
            WapsUnitySDK.quitAdShowAdAction();
        else
            Application.Quit();		
    }
}
