/*
 * Shows the ranking window and resets it when closed. ShowEnable clears every row, then runs a
 * coroutine with two requests: one for the entry count, which bounds the UIWrapContent scroll
 * range, and one for this device's rank, shown in ex1. Close moves the window off screen to y =
 * 5000, resets the scroll view and clears row labels. It also renames and re-spaces the rows, and
 * RankingItemCntrol reads those names to choose the rank it requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class RankingWindowControl : MonoBehaviour {

    public UILabel ex1;
    public UIWrapContent UIWC;
    public UIScrollView uisv;

    /// <summary>
    /// Collected once in Start from active children only.
    /// </summary>
    RankingItemCntrol[] RICarray;

    void Start()
    {
      RICarray = this.transform.GetComponentsInChildren<RankingItemCntrol>();
    }

    public void ShowEnable()
    {
        foreach (RankingItemCntrol rankc in RICarray)
        {
            rankc.OnEnable();
        }
        StartCoroutine(ScoreDownload());
    }

    public void Close()
    {
        this.transform.localPosition =new Vector3(0, 5000, 0);
        ex1.text = string.Empty;
        uisv.transform.localPosition = Vector3.zero;
        uisv.panel.clipOffset = Vector2.zero;
        uisv.panel.Refresh();
        ex1.text = string.Empty;
        int rowY = 0;
        for (int i = 0; i < UIWC.transform.childCount; i++)
        {
            // Names become "0", "-1", "-2"… (ranks 1, 2, 3 in RankingItemCntrol) at y = 0, -100,
            // -200….
            UIWC.transform.GetChild(i).transform.name = (-i).ToString();
            UIWC.transform.GetChild(i).transform.localPosition = new Vector3(0, rowY, 0);
            rowY -= 100;
        }
        foreach (RankingItemCntrol rankc in RICarray)
        {
            rankc.name.text = string.Empty;
            rankc.score.text = string.Empty;
            rankc.Ranking.text = string.Empty;
			rankc.message.text = "No Data[ff0000]!";
            rankc.demo.text = string.Empty;
        }
    }


    IEnumerator ScoreDownload()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("cubecode", BoxBase.Ac.NowMegecCube.transform.name);
        string url = "http://ranking.example/RankingDownload_CountM.php";
        foreach (KeyValuePair<string, string> post in data)
        {
            form.AddField(post.Key, post.Value);
        }
        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
        {
            // The wrap content grows toward negative indices, so a reply of "25" sets minIndex
            // -25; a count of 0 and a network error both give -1.
            int limit = -int.Parse(www.text);
            limit = (limit == 0 ? -1 : limit);
            UIWC.minIndex = limit;
        }
        else
        {
            UIWC.minIndex = -1;
        }
        form = new WWWForm();
        data = new Dictionary<string, string>();
        string userkey = SystemInfo.deviceUniqueIdentifier.ToString();
        // Uses at most the first 45 characters of the device id; Min keeps Substring in range for
        // shorter ids.
        int length = Mathf.Min(45, userkey.Length);
        userkey = userkey.Substring(0, length);
        data.Add("userkey", userkey);
        data.Add("cubecode", BoxBase.Ac.NowMegecCube.transform.name);
        // Sent to the same URL as the count request; this one also adds userkey and the nRank
        // field.
        data.Add("nRank", "nRank");
        url = "http://ranking.example/RankingDownload_CountM.php";
        foreach (KeyValuePair<string, string> post in data)
        {
            form.AddField(post.Key, post.Value);
        }
        www = new WWW(url, form);
        yield return www;
        if (www.error == null)
        {
            // A trimmed reply of "-1" means this device has no rank; anything else is parsed as
            // JSON with a rank field.
            if (www.text.Trim() != "-1")
            {
                string json = www.text;
                JsonData result = JsonMapper.ToObject(json);
                string rank = result["rank"].ToString().Trim();
                ex1.text = "[00ffff]你当前魔方排名是[ffff00]第"+rank+"名";
            }
            else
            {
                ex1.text = "[00ffff]你当前魔方暂无排名";
            }
        }
        else
        {
            ex1.text = string.Empty;
        }
    }
	
}
