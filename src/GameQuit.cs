/*
 * On NGUI click, runs the SDK's quit-ad action.
 */
using UnityEngine;

public class GameQuit : MonoBehaviour 
{
	
	void OnClick()
	{
        WapsUnitySDK.quitAdShowAdAction();
	}
}
