/*
 * Handles a button on the photo picker, on Android only. It first tells the platform plugin the
 * file name under which the current face's image is kept. It then sends a TakePhoto request whose
 * argument depends on the button's label, and closes the picker.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadPhoneTextrue : MonoBehaviour
{
    private UILabel myUL;

	static Dictionary<string, int> bs;

	// Use this for initialization
	void Awake()
    {
        myUL = transform.GetComponentInChildren<UILabel>();
	}

    void OnClick()
    {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

		//返回打开后对应的face位置
		WapsUnitySDK.mJo.Call("imageName", new object[]{ "image" + BoxBase.NowSideId.ToString() + ".png" });

        // The label text picks the TakePhoto argument. A label that matches neither case sends no
        // TakePhoto, although imageName has already been sent.
        switch (myUL.text)
        {
            case "选取相片":
                //调用打开图库
                WapsUnitySDK.mJo.Call("TakePhoto", new object[]{ "takeSave" });
                break;

            case "打开相机":
                WapsUnitySDK.mJo.Call("TakePhoto", new object[]{ "takePhoto" });
                break;
        }

        
        // On every Android tap the object above the button is destroyed and NowSelectPhoneTran is
        // cleared, so a face tap in MapsClick can open a new picker.
        Destroy(transform.parent.gameObject);
        BoxBase.NowSelectPhoneTran = null;
    }
}
