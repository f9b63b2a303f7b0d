/*
 * Forwards a UI click to WapsUnitySDK.showMoreAction without any checks.
 */
using UnityEngine;

public class OpenMyApp : MonoBehaviour {
    void OnClick()
    {
        WapsUnitySDK.showMoreAction();
    }
}
