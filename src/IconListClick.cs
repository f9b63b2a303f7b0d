/*
 * Applies one of three display options picked from an icon list. OnClick records the choice in
 * BoxBase and in PlayerPrefs, shows only that option's highlight sprite, and sets center
 * visibility, homing and texture size on the BoxesControl at AllBC[3]. It then restarts every
 * MapsClick. IconListControl.Start calls OnClick at startup, and it sets BoxBase.NowIconList first
 * because OnClick reads NowIconList.Bounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconListClick : MonoBehaviour
{
    public int id;
    BoxesControl BC;
    _Variables Vb;
    int[] iDs = new int[3] { 0, 1, 2 };
    List<int> iDlist = new List<int>();

    public void OnClick()
    {
        BC = BoxBase.allGT.AllBC[3];
        if (Vb == null)
        {
            // Fetched on the first click and reused, because VisibleCenter needs it.
            Vb = BC.transform.GetComponent<_Variables>();
        }
        iDlist.Clear();
        BoxBase.NowIconID = id;
        PlayerPrefs.SetInt("NowIconId", id);
        BoxBase.NowIconList.Bounds[id].gameObject.SetActive(true);
        // The ids are fixed to 0–2, so every highlight except the chosen one is hidden.
        foreach(int i in iDs)
        {
            if(i != id)
            {
                iDlist.Add(i);
            }
        }
        foreach(int i in iDlist)
        {
            BoxBase.NowIconList.Bounds[i].gameObject.SetActive(false);
        }

        switch (BoxBase.NowIconID)
        {
            case 0:
                VisibleCenter(true);
                BC.IsCenTerNeedhoming = true;
                BC.isBigTexture = true;
                // A stored 0 means big texture, and TextureControl reads it back the same way.
                PlayerPrefs.SetInt("IsBibTexture", 0);
                break;
            case 1:
                VisibleCenter(true);
                BC.IsCenTerNeedhoming = true;
                BC.isBigTexture = false;
                PlayerPrefs.SetInt("IsBibTexture", 1);
                break;
            case 2:
                VisibleCenter(false);
                BC.IsCenTerNeedhoming = false;
                BC.isBigTexture = true;
                PlayerPrefs.SetInt("IsBibTexture", 0);
                break;
        }
        BoxBase.isInitIconClick = false;
        foreach(MapsClick MC in BoxBase.allGT.AllMC)
        {
            MC.StartC();
        }
    }

    void VisibleCenter(bool on)
    {
        foreach(EveryBox t in Vb.CenterBox)
        {
            t.myCubeRender.enabled = on;
            // This is written once per center box, so nothing is stored when CenterBox is empty. A
            // stored 0 means the center is shown.
            int isNull = on?0:1;
            PlayerPrefs.SetInt("IsCenTerNull",isNull);
            int alpha=on?1:0;
            t.myTcs[0].GetComponentInChildren<UISprite>().alpha = alpha;
        }
    }

}
