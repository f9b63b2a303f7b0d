/*
 * Loads the named image from the app's persistent data folder. If it decodes to a texture, that
 * texture goes on the current face's atlas and the face is re-sliced through ChangeTexture.
 */
using UnityEngine;
using System.Collections;

public class LoadPhone : MonoBehaviour
{
    bool onOff = true;

    void messgae(string str)
    {
        StartCoroutine(LoadTexture(str));
    }

    IEnumerator LoadTexture(string name)
    {
        string path = "file://" + Application.persistentDataPath + "/" + name;

        WWW www = new WWW(path);
        while (!www.isDone) ;
        yield return www;
        if (www.texture != null)
        {
            // Setting this flag makes ChangeTexture rebuild the atlas.
            BoxBase.isInitIconClick = true;
            BoxBase.NowUA.spriteMaterial.mainTexture = www.texture;
            BoxBase.allGT.AllMC[BoxBase.NowSideId].ChangeTexture(BoxBase.NowUA.spriteMaterial.mainTexture);
        }
    }
}
