/*
 * Shows and hides a sharing window by moving it rather than deactivating it, and toggles the
 * global BoxBase.isShowWindow flag that other click handlers check. On opening, the window fills
 * its name and message labels from PlayerPrefs. Rand then posts the typed name and message, the
 * device identifier and a snapshot of every box and texture as a web form. The name and message
 * are saved back to PlayerPrefs so the next opening shows them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HelpRandWindowControl : MonoBehaviour
{
    public UILabel name;
    public UILabel message;
    public UILabel ex1;

    public Transform rand;

    public void RestWindow()
    {
        // Setting the flag first makes TextureOnClick ignore cube clicks while the window is open.
        BoxBase.isShowWindow = true;
        transform.localPosition = Vector3.zero;
        ex1.text = string.Empty;

        GameObject messageObject = message.gameObject;
        GameObject nameParent = name.transform.parent.gameObject;
        GameObject messageParent = message.transform.parent.gameObject;

        int layer = 16;
        name.gameObject.layer = layer;
        nameParent.layer = layer;
        messageParent.layer = layer;
        messageObject.layer = layer;

        string namestr = PlayerPrefs.GetString("PLAYERNAME");
        string messagestr = PlayerPrefs.GetString("PLAYERHELPMESSAGE");
        if (namestr.Length > 0)
            name.text = namestr;
        else
        {
            // With no saved name, a random one is made from "ML" and an integer in [0, 100000000),
            // for example "ML4821".
            int r = Random.Range(0, 100000000);
            name.text = "ML" + r.ToString();
        }

        // With no saved message, the label keeps whatever text it already had.
        if (messagestr.Length > 0)
            message.text = messagestr;


    }

    public void QuitWindow()
    {
        BoxBase.isShowWindow = false;
        // Moving the window to y 5000 hides it while keeping the object active.
        transform.localPosition = new Vector3(0f, 5000f, 0f);
    }

    public void Rand()
    {
        StartCoroutine(ScoreUpdate());
    }
    private IEnumerator ScoreUpdate()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>();
        #region name
        // Cuts the name to 16 characters, so a 20-character name keeps its first 16. An empty
        // result gets a fresh random name, and the stored value is the trimmed one.
        int l = Mathf.Min(name.text.Length, 16);
        string n = name.text.Substring(0, l);
        if (n == string.Empty)
        {
            int r = Random.Range(0, 100000000);
            n = "ML" + r.ToString();
        }
        data.Add("name", n);
        PlayerPrefs.SetString("PLAYERNAME", n);
        #endregion

        #region message
        // Cuts the message to 20 characters. Unlike the name, an empty message is sent and saved
        // as empty.
        l = Mathf.Min(message.text.Length, 20);
        n = message.text.Substring(0, l);
        data.Add("message", n);
        PlayerPrefs.SetString("PLAYERHELPMESSAGE", n);
        #endregion

        #region EB
        string pr = string.Empty;
        string eid = string.Empty;
        string fangle=string.Empty;
        // Builds three slash-terminated lists in AllEb order, one entry per box, so entries at the
        // same position describe the same box. For example, boxes with ids 3 and 7 give eid
        // "3/7/".
        foreach (EveryBox eb in BoxBase.Vb.AllEb)
        {
            string rnow = BoxBase.CubetoWebCode (eb.transform.localEulerAngles, "R");
            pr = pr + rnow + "/";
            eid = eid + eb.id.ToString() + "/";
            fangle = fangle + BoxBase.AngleToCode(BoxBase.IntAbs(eb.formAngle)) + "/";
        }
        #endregion

        #region tid
        string tid = string.Empty;
        foreach (TextureControl tc in BoxBase.Vb.AllTexture)
        {
            tid = tid + tc.TextureId.ToString()+"/";
        }
        #endregion

        data.Add("prcode", pr);
        // The steps field is always posted empty from here.
        data.Add("steps", string.Empty);
        data.Add("tid", tid);
        data.Add("eid", eid);
        data.Add("cubecode", BoxBase.Bc.transform.name);
        data.Add("fangle", fangle);
        string userkey = SystemInfo.deviceUniqueIdentifier.ToString();
        // The device identifier is capped at 45 characters before it is sent.
        l = Mathf.Min(45, userkey.Length);
        userkey = userkey.Substring(0, l);
        data.Add("userkey", userkey);
        foreach (KeyValuePair<string, string> post in data)
        {
            form.AddField(post.Key, post.Value);
        }

        WWW www = new WWW("http://localhost/Unity/HelpRandUpdata.php", form);

        // Waits for the request to finish. Only a successful reply is logged, and an error leaves
        // no trace.
        yield return www;
        if (www.error == null)
        {
            Debug.Log(www.text);
        }
    }
}
