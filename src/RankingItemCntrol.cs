/*
 * Fills one row of a ranking list and turns a click on that row into a download prompt. On enable
 * it clears its labels and works out a 1-based rank from the GameObject's name. A coroutine then
 * waits for BoxBase.Ac and its NowInscube, posts the rank and cube code, and shows the returned
 * name, score, rank and message. A click works only once data has loaded. It passes the row's id
 * to CubeGui, rearranges the shared GUI through AG, closes the ranking window and puts the current
 * cube into demo status.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class RankingItemCntrol : MonoBehaviour {
    UIPanel panel;
	public UILabel Ranking;
    public UILabel name;
    public UILabel score;
    public UILabel message;
    public UILabel demo;
    AllGuiTran AG;
    int id;
    /// <summary>
    /// Set only by a successful download and never reset on enable or disable; OnClick reads it
    /// only while the demo label is set.
    /// </summary>
    string downloadId = string.Empty;
	// Use this for initialization
	void Start () {
        AG = BoxBase.allGT;
        panel = transform.GetComponentInParent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update () {
        
	
    }

    public void OnEnable(){
        name.text = string.Empty;
        score.text = string.Empty;
        Ranking.text = string.Empty;
        message.text = "No Data[ff0000]!";
        demo.text = string.Empty;
        // Row names are "0", "-1", "-2"… as set by RankingWindowControl.Close, so "-2" gives Abs 2
        // + 1 = rank 3; a non-numeric name makes int.Parse throw.
        id = int.Parse(this.transform.name);
        id = Mathf.Abs(id)+1;
        StartCoroutine(ScoreDownload(id));
    }

    void OnDisable(){
        name.text = string.Empty; 
        score.text = string.Empty;
        Ranking.text = string.Empty;
        message.text = "No Data[ff0000]!";
        demo.text = string.Empty;
    }

    IEnumerator ScoreDownload(int id)
    {
        // Polls one frame at a time because these globals may not exist yet when the row is
        // enabled.
        while (BoxBase.Ac == null)
        {
            yield return null;
        }

        while (BoxBase.Ac.NowInscube == null)
        {
            yield return null;
        }

        yield return null;

        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("rank", id.ToString());
        data.Add("cubecode", BoxBase.Ac.NowInscube.myBox.name);
        foreach (KeyValuePair<string, string> post in data)
        {
            form.AddField(post.Key, post.Value);
        }
        String url = "http://ranking.example/RankingDownloadM.php";
        WWW www = new WWW(url, form);
        yield return www;
        // A network error or a trimmed reply of "E" leaves the placeholder labels that OnEnable
        // set.
        if (www.error == null && www.text.Trim() != "E")
        {
            String json = www.text;
            JsonData result = JsonMapper.ToObject(json);
            name.text = result["name"].ToString().Trim();
            score.text = result["score"].ToString().Trim();
            Ranking.text = result["rank"].ToString().Trim();
            message.text = result["message"].ToString().Trim();
            // The "DEMO" label also marks the row as loaded, and OnClick tests for it.
            demo.text = "DEMO";
            downloadId = result["id"].ToString().Trim();

        }

    }


    void OnClick() {
        // An empty row (nothing downloaded) ignores the click.
        if (demo.text == string.Empty) return;
       

        BoxBase.Bc.isSuperRest = false;
        BoxBase.isShowWindow = false;
        // The first menu is slid to y = -300 through its IsMove/TargetPos pair.
        MenuControl M = BoxBase.allGT.MenuList[0];

        M.IsMove = true;
        M.TargetPos = new Vector3(0, -300, 0);
        AG.StartTran.GetComponent<CubeGui>().DownloadId = downloadId;
        AG.RePosButton.localPosition = new Vector3(0, -1000, 0);
        AG.DemoButton.localPosition = new Vector3(0, -175, 0);

        BoxBase.NetPlayerName = name.text.Trim();
        AG.UL_Prompt.text = "你将下载玩家[ffff00]"+name.text.Trim()+"[ffffff]的复位步骤  [ff0000]你的魔方状态将与TA同步 ";
        AG.RankWC.Close();
        AG.UL_Start.text = "下载";
        AG.UL_Stop.text = "返回";
        AG.Labels.localPosition = new Vector3(0, -2000, 0);
        AG.Labels.localScale = Vector3.one;
        AG.UI_cb_super.transform.localPosition = new Vector3(25, -1000f, 0);
        BoxBase.SetTransVisible(AG.StartTran, true);
        BoxBase.SetTransVisible(AG.DemoButton, false);
        BoxBase.SetTransVisible(AG.SelectTran, false);
        // Runs after the GUI is rearranged and puts the current cube into demo status.
        BoxBase.Ac.NowInscube.boxStatu = inscube.BoxStatu.demo;
        
   
    }


}
