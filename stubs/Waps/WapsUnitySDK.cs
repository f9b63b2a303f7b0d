// Stand-in for the ad and billing SDK plug-in WapsUnitySDK (no ad network or store is here): each call is recorded.
// The store answers unpaid: ShowBuy never grants a purchase, and nothing here calls AnimationControl.isBuySuccess.
using System.Collections.Generic;
using UnityEngine;

public static class WapsUnitySDK
{
    public static readonly List<string> Calls = new List<string>();

    public static AndroidJavaObject mJo = new PhotoPicker();

    public static void init()
    {
        Calls.Add("init");
    }

    public static void ShowBuy(int[] priceAndPart)
    {
        Calls.Add("ShowBuy " + string.Join(";", priceAndPart));
    }

    public static void showMoreAction()
    {
        Calls.Add("showMoreAction");
    }

    public static void AppWallShowAction()
    {
        Calls.Add("AppWallShowAction");
    }

    public static void quitAdShowAdAction()
    {
        Calls.Add("quitAdShowAdAction");
    }
}
