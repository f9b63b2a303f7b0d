/*
 * Calls the SDK's app-wall show action when this object is clicked.
 */
using UnityEngine;

public class adClick : MonoBehaviour
{
    void OnClick()
    {
        WapsUnitySDK.AppWallShowAction ();
    }
}
