/*
 * Spawns a map icon for this scene area in Start. The icon is cloned from BoxBase.Ac.IconPerject,
 * parented under BoxIconParent, and given a fixed tilt and triple scale. It is registered in
 * IconArray, and only the icon of the object named "M" is enabled.
 */
using UnityEngine;

public class SceneBoundsControl : MonoBehaviour {
    public int Up = -1;
    public int Down = -1;
    public int Left = -1;
    public int Right = -1;

    public bool isHandle = false;

    public string CubeName;
    public string ex;
    public bool isLrMove;
    public bool isUdMove;

    public IconControl myIcon;
    // Use this for initialization
    void Start()
    {
        Transform tmp1 = Instantiate(BoxBase.Ac.IconPerject) as Transform;
        tmp1.parent = BoxBase.Ac.BoxIconParent; ;
        tmp1.localEulerAngles = new Vector3(-26, 42, -20);
        tmp1.localScale = Vector3.one * 3.0f;
        Vector3 cache = this.transform.localPosition;
        int y = (int)cache.y;
        // Integer division steps the height: y 2500 gives 2 and icon y 1600, while y -500
        // truncates to 0.
        int mi = y / 1200;
        tmp1.localPosition = new Vector3(cache.x, mi * 800, cache.z);

        tmp1.name = this.transform.name + "icon";
        myIcon = tmp1.GetComponent<IconControl>();
        BoxBase.Ac.IconArray.Add(myIcon);
        if (this.transform.name == "M")
        {
            myIcon.SetEnable(true);
        }

    }


}
