/*
 * Drives a ranking popup. RestWindow shows it with the step count, fills the name and message
 * labels from PlayerPrefs and starts GetMaxScore. GetMaxScore checks the score returned for rank
 * 500 against the steps, then requests a score to show in ex1, and only when upload is allowed
 * brings rand into view. Rand starts ScoreUpdate, which posts name, message, score, the saved
 * state and steps, and a device key, saving the trimmed name and message for next time. QuitWindow
 * hides the popup; showing and hiding also set BoxBase.isShowWindow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class RandWindowControl : MonoBehaviour
{

    public UILabel name;
    public UILabel score;
    public UILabel message;
    public UILabel ex1;
    public Transform rand;

    public void RestWindow(int steps)
    {
        // rand is parked at y 5000, the same offset QuitWindow uses for the window, and only
        // GetMaxScore brings it back, so the upload control stays away until the rank check allows
        // it.
        rand.localPosition = new Vector3(0, 5000, 0);
        BoxBase.isShowWindow = true;
        transform.localPosition = Vector3.zero;

        ex1.text = string.Empty;
        //改变物件Layer
        GameObject mesg = message.gameObject;
        int layerInt = 16;
        name.gameObject.layer = layerInt;
        name.transform.parent.gameObject.layer = layerInt;
        message.transform.parent.gameObject.layer = layerInt;
        mesg.gameObject.layer = layerInt;
        score.text = steps.ToString();

        string _name = PlayerPrefs.GetString("PLAYERNAME");
        string _message = PlayerPrefs.GetString("PLAYERMESSAGE");

        if (_name.Length > 0)
        {
            name.text = _name;
        }
        else
        {
            // Random.Range with int arguments excludes the upper bound, so the fallback name is ML
            // followed by a number from 0 to 99999999.
            int dnum = Random.Range(0, 100000000);
            name.text = "ML" + dnum.ToString();
        }

        if (_message.Length > 0)
        {
            message.text = _message;
        }

        StartCoroutine(GetMaxScore(steps));


    }
    public void QuitWindow()
    {
        BoxBase.isShowWindow = false;
        transform.localPosition = new Vector3(0f, 5000f, 0f);
    }

    public void Rand()
    {
        StartCoroutine(ScoreUpdate());
    }

    public IEnumerator ScoreUpdate()
    {
        WWWForm form = new WWWForm();
        var data = new Dictionary<string, string>();

        // The name is capped at 16 characters and the message at 20 before they are posted and
        // saved, so PlayerPrefs keeps the trimmed values.
        int textlen = Mathf.Min(name.text.Length, 16);
        string sname = name.text.Substring(0, textlen);
        if (sname == string.Empty)
        {
            int dnum = Random.Range(0, 100000000);
            sname = "ML" + dnum.ToString();
        }
        data.Add("name", sname);
        PlayerPrefs.SetString("PLAYERNAME", sname);

        textlen = Mathf.Min(message.text.Length, 20);
        sname = message.text.Substring(0, textlen);
        data.Add("message", sname);
        PlayerPrefs.SetString("PLAYERMESSAGE", sname);

        // State and steps come from PlayerPrefs keys prefixed with the current cube's name. They
        // hold whatever was last saved for that cube, or empty strings if the keys are missing.
        string cubecode = BoxBase.Ac.NowInscube.myBox.name;
        string state = PlayerPrefs.GetString(cubecode + "INITSTATE");
        string steps = PlayerPrefs.GetString(cubecode + "STEPS");

        data.Add("score", score.text);
        data.Add("state", state);
        data.Add("steps", steps);
        data.Add("cubecode", cubecode);


        // The device id is capped at 45 characters; GetMaxScore builds the same key, so both
        // requests identify the device alike.
        string userkey = SystemInfo.deviceUniqueIdentifier.ToString();
        textlen = Mathf.Min(45, userkey.Length);
        userkey = userkey.Substring(0, textlen);
        data.Add("userkey", userkey);

        foreach (var post in data)
        {
            form.AddField(post.Key, post.Value);
        }

        WWW www = new WWW("http://rank.example/RandUpdataM.php", form);

        yield return www;

        // Only a successful reply is logged, and errors are ignored.
        if (www.error == null)
        {
            Debug.Log(www.text);
        }

    }
    public IEnumerator GetMaxScore(int steps)
    {
        string boxName = BoxBase.Ac.NowInscube.myBox.name;
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>();
        ///查看排名
        data.Add("rank", "500");
        data.Add("cubecode", boxName);

        foreach (var post in data)
        {
            form.AddField(post.Key, post.Value);
        }
        WWW wwwl = new WWW("http://rank.example/GetLastRankM.php", form);
        yield return wwwl;
        bool canUpload = true;

        // A reply of E leaves upload allowed. Otherwise the reply must be JSON with a numeric
        // score field, and int.Parse throws if it is not. When that score is at or below steps,
        // ex1 shows a notice and the upload branch is skipped.
        if (wwwl.error == null && wwwl.text.Trim() != "E")
        {
            string json = wwwl.text;
            JsonData ereryone = JsonMapper.ToObject(json);
            string score = ereryone["score"].ToString().Trim();
            int min = int.Parse(score);
            if (min <= steps)
            {
                ex1.text = "[00ffff]你当前魔方成绩在500名外[ff0000]不能上传";
                canUpload = false;
            }
        }

        // Waits one frame before the second request.
        yield return null;
        if (canUpload)
        {
            form = new WWWForm();
            data = new Dictionary<string, string>();
            string userkey = SystemInfo.deviceUniqueIdentifier.ToString();
            int textlen = Mathf.Min(45, userkey.Length);
            userkey = userkey.Substring(0, textlen);
            data.Add("userkey", userkey);
            data.Add("cubecode", boxName);
            // Posts to the same endpoint as ScoreUpdate, but with a Max field and no score, name
            // or message.
            data.Add("Max", "Max");

            foreach (var post in data)
            {
                form.AddField(post.Key, post.Value);
            }

            WWW www = new WWW("http://rank.example/RandUpdataM.php", form);

            yield return www;

            // An error or a reply of -1 shows the no-rank notice; otherwise the reply's score
            // field is shown.
            if (www.error == null && www.text.Trim() != "-1")
            {
                string json = www.text;
                JsonData ereryone = JsonMapper.ToObject(json);
                string score = ereryone["score"].ToString().Trim();
                ex1.text = "[00ffff]你当前魔方排名成绩是[ff0000]" + score + "[00ffff]步";
            }
            else
            {
                ex1.text = "[00ffff]你当前魔方暂无排名";
            }

            rand.localPosition = new Vector3(0f, -165f, 0f);
        }


    }


}
