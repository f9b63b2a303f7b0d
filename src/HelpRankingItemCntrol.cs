/*
 * Drives one entry of the ranking list. The entry's object name is an integer, and from it the
 * entry derives which list position to download. When enabled, it clears its labels, waits until a
 * cube exists and posts that position together with the cube's name. It then shows the returned
 * name and message. Clicking an entry that has loaded passes the downloaded id and player name to
 * the GUI objects reached through BoxBase.allGT, then closes the ranking window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
public class HelpRankingItemCntrol : MonoBehaviour {



    public UILabel name;
    public UILabel message;
    public UILabel demo;
    private UIPanel panel;
    private AllGuiTran AG;
    void Start() {
        AG = BoxBase.allGT;
        panel = transform.GetComponentInParent<UIPanel>();
    }

    #region confige
    private int id;
    private string downloadId=string.Empty;
    #endregion
    #region Action
    public void OnEnable()
    {
        name.text=string.Empty ;
        message.text = "No Data[ff0000]!";
        demo.text=string.Empty;

        // The object name must parse as an integer. The window's Close names the entries "0",
        // "-1", "-2" and so on, so entry "-2" asks for list position 3.
        id = int.Parse(transform.name);
        id = Mathf.Abs(id) + 1;
        StartCoroutine(ScoreDownload(id));
    }

    private void OnDisable()
    {
        name.text = string.Empty;
        message.text = "No Data[ff0000]!";
        demo.text = string.Empty;
    }
    #region IEnumerator
    private IEnumerator ScoreDownload(int id)
    {
        // Waits until Bc is set.
        while (BoxBase.Bc == null)
            yield return null;
        // Waits one more frame after Bc appears before reading its name.
        yield return null;
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("list", id.ToString());
        data.Add("cubecode", BoxBase.Bc.transform.name.Trim());

        foreach (KeyValuePair<string, string> post in data)
        {
            form.AddField(post.Key, post.Value);
        }

        WWW www = new WWW("http://localhost/Unity/HelpRankingDownload.php", form);

        yield return www;
        // A reply of "E" counts as no entry, so the placeholder labels stay. Otherwise the reply
        // must be JSON with name, message and id fields.
        if (www.error == null && www.text.Trim() != "E")
        {
            string json = www.text;
            JsonData result = JsonMapper.ToObject(json);

            name.text = result["name"].ToString().Trim();
            message.text = result["message"].ToString().Trim();
            // "Load" in the demo label marks the entry as filled. OnClick uses an empty demo label
            // to ignore entries that never loaded.
            demo.text = "Load";
            downloadId = result["id"].ToString().Trim();
        }
    }
    #endregion

    private void OnClick()
    {
        //点击分享的魔方 的下载
        if (demo.text == string.Empty)
            return;

        // Fires the reset button's click, then hands the downloaded id to the start button's
        // CubeGui and records whose cube it is. It also sets a prompt naming that player and
        // closes the ranking window.
        BoxBase.Bc.isSuperRest = false;
        BoxBase.isShowWindow = false;
        AG.ReButton.GetComponent<CubeGui>().OnClick();
        AG.StartTran.GetComponent<CubeGui>().DownloadId = downloadId;
        BoxBase.NetPlayerName = name.text.Trim();
        AG.UL_Prompt.text = "你将下载玩家[ffff00]"+ name.text.Trim()+"[ffffff]的复位步骤  [ff0000]你的魔方状态将与TA同步 ";
        AG.HRWC.Close();
        AG.UL_Start.text = "下载";

        // Moves the label group and the super checkbox away to y -2000 and y -1000.
        AG.Labels.localPosition = new Vector3(0, -2000f, 0);
        AG.Labels.localScale = Vector3.one;

        AG.UI_cb_super.transform.localPosition = new Vector3(25, -20 * 50f, 0);

    }
    #endregion
}
