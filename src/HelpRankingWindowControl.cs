/*
 * Controls the ranking window. ShowEnable restarts every entry's download and asks the server how
 * many shared cubes exist for the current cube name. That count sets the wrap content's minIndex.
 * Close hides the window, resets the scroll view and puts every entry back to its starting name,
 * position and placeholder text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HelpRankingWindowControl : MonoBehaviour {
    public UILabel ex1;
    public UIWrapContent UIWC;
    public UIScrollView uisv;
    private HelpRankingItemCntrol[] RICarray;
    void Start() {
        // Collects the entries once at start. GetComponentsInChildren without arguments finds only
        // active children.
        RICarray = transform.GetComponentsInChildren<HelpRankingItemCntrol>();
    }

    public void ShowEnable()
    {
        foreach (HelpRankingItemCntrol hic in RICarray)
            hic.OnEnable();

        StartCoroutine(ScoreDownload());
    }

    public void Close()
    {
        transform.localPosition = new Vector3(0, 5000, 0);
        ex1.text = string.Empty;

        uisv.transform.localPosition = Vector3.zero;
        uisv.panel.clipOffset = Vector2.zero;
        uisv.panel.Refresh();

       int j= 0;
        // Child i gets the name "-i" at y -100·i, so the third child becomes "-2" at y -200. Each
        // entry reads its download position from that name.
        for (int i = 0; i < UIWC.transform.childCount; i++)
        {
            UIWC.transform.GetChild(i).transform.name = (-i).ToString();
            UIWC.transform.GetChild(i).transform.localPosition = new Vector3(0, j, 0);
            j -= 100;
        }

        foreach (HelpRankingItemCntrol hic in RICarray) {
            hic.name.text = string.Empty;
            hic.message.text = "No Data[ff0000]!";
            hic.demo.text = string.Empty;
        }
    }

    #region IEnumerator

    private IEnumerator ScoreDownload()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>();

        data.Add("cubecode", BoxBase.Bc.transform.name.Trim());

        string url = "http://localhost/Unity/HelpRankingDownload_Count.php";
        foreach (KeyValuePair<string, string> post in data)
        {
            form.AddField(post.Key, post.Value);
        }

        WWW www = new WWW(url, form);

        yield return www;
        if (www.error == null)
        {
            // The count is stored as a negative minIndex, so 5 becomes -5. A count of 0 gives -1,
            // the same value used when the request fails.
            int i = -int.Parse(www.text);
            i = (i == 0) ? -1 : i;
            UIWC.minIndex = i;
            ex1.text = "[00ffff]有[ffff00]" + int.Parse(www.text).ToString()+"[00ffff]位玩家的魔方等待你的破解";

        }
        else
        {
            UIWC.minIndex = -1;
            ex1.text = "暂无玩家的魔方需要破解";
        }
    }

    #endregion
}
