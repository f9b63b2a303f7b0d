/*
 * Registers itself as BoxBase.NowIconList, then replays the saved choice by clicking the child at
 * NowIconID.
 */
using UnityEngine;

public class IconListControl : MonoBehaviour
{
    public UISprite[] Bounds;

    void Start()
    {
        Bounds = transform.GetComponentsInChildren<UISprite>();
        BoxBase.NowIconList = transform.GetComponent<IconListControl>();
        transform.GetChild(BoxBase.NowIconID).GetComponent<IconListClick>().OnClick();
    }

	
}
