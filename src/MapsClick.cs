/*
 * Makes one cube face show a picture. A tap during the Init state opens the photo picker and
 * stores this face's atlas and side id in BoxBase, so the picked image is later applied back to
 * this face. ChangeTexture rebuilds the face's atlas from a texture as one whole-image sprite plus
 * a 3×3 grid of tiles, then points the face's nine sprites at one or the other. LoadTexture,
 * started through StartC, supplies the face's starting texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MapsClick : MonoBehaviour
{
	/// <summary>
	/// Start overwrites this with the atlas for SideId taken from allGT.
	/// </summary>
	public UIAtlas uiA;

	/// <summary>
	/// Face index; it picks the atlas, the built-in texture, the saved image file name and the
	/// texture id keys.
	/// </summary>
	public int SideId;

    private float left;
    private float top;
    private float width;
    private float height;

	private AllGuiTran At;

	private AnimationControl AC;

	private _Variables Vb;

    private BoxesControl BC;

    private float tweenValue;

    private UISprite tempUSS;

    /// <summary>
    /// The face's nine sprites, fetched in IDs order on the first ChangeTexture and reused
    /// afterwards.
    /// </summary>
    private List<UISprite> listUSS = new List<UISprite>();

    private List<string> spriteName = new List<string>();
    private string nowspriteName = string.Empty;

    /// <summary>
    /// Positions are fetched in this order, so listUSS[0] belongs to position 6 and receives
    /// Sprite00, the first tile built. The grid rows therefore come from positions 6-8, then 3-5,
    /// then 0-2.
    /// </summary>
    private int[] IDs = new int[] { 6, 7, 8, 3, 4, 5, 0, 1, 2 };


	/// <summary>
	/// The BoxesControl at index 3 of AllBC supplies the _Variables table, the isBigTexture flag
	/// and the built-in textures for every face.
	/// </summary>
	void Start ()
	{
		At = BoxBase.allGT;
		AC = BoxBase.Ac;
		BC = At.AllBC [3];
		Vb = BC.transform.GetComponent<_Variables> ();
		uiA = At.UI_atlas [SideId];
	}

	/// <summary>
	/// The picker sits under the allGT root with identity local placement. NowSelectPhoneTran stays
	/// set until the picker's button clears it, which blocks further face taps meanwhile.
	/// </summary>
	void OnClick ()
    {
		if (BoxBase.Bc.gameState != BoxesControl.GameState.Init)
        {
            return;
        }

        if (BoxBase.NowSelectPhoneTran != null)
        {
			//绿色，正在操作图片修改
            return;
        }

		Transform picker = GameObject.Instantiate (BoxBase.Ac.Prefabs_openPhone) as Transform;
		picker.parent = BoxBase.allGT.transform;
		picker.localScale = Vector3.one;
		picker.localPosition = Vector3.zero;
		picker.localEulerAngles = Vector3.zero;

        BoxBase.NowUA = uiA;
        BoxBase.NowSideId = SideId;
        BoxBase.NowSelectPhoneTran = picker;
	}

    /// <summary>
    /// The atlas and sprite names are rebuilt only on the first call or while
    /// BoxBase.isInitIconClick is true. Otherwise the nine sprites are just switched between their
    /// own tiles and the whole image, according to BC.isBigTexture.
    /// </summary>
    public void ChangeTexture(Texture texture2D)
    {
        //第一次切换
        if (BoxBase.isInitIconClick || listUSS.Count == 0)
        {
            //修改切块使其贴图正确
            uiA.spriteList = new List<UISpriteData>();
            
            if (listUSS.Count == 0)
            {
                foreach (int i in IDs)
                {
                    // The key index is SideId * 10 + position; for example, SideId 2 and position
                    // 6 read entry 26. The sprite found there is moved onto this face's atlas.
                    tempUSS = BoxBase.TextureidToKey((int)Vb.initIdTotextureId[SideId * 10 + i]).MyUSS;
                    tempUSS.atlas = uiA;
                    listUSS.Add(tempUSS);
                }
            }
            
            spriteName.Clear();

            left = 0;
            top = 0;
            width = texture2D.width;
            height = texture2D.height;

            UISpriteData tempData = new UISpriteData();
            tempData.name = "BigTexture";
            tempData.width = (int)width;
            tempData.height = (int)height;
            uiA.spriteList.Add(tempData);

            // The gap between tiles is 1.4% of the width. Example: a 1000×1000 texture gives a gap
            // of 14 and tiles of 324 (972 / 3). The offsets are then 0, 338 and 676, and the last
            // tile ends at 1000.
            tweenValue = width * 0.014f;

            width = width - tweenValue * 2;
            height = height - tweenValue * 2;

            // Tile names are Sprite plus row and column, added row by row, so index i of
            // spriteName lines up with index i of listUSS.
            for (int i = 0; i < 3; i++)
            {
                left = 0;
                for (int j = 0; j < 3; j++)
                {
                    nowspriteName = "Sprite" + i.ToString() + j.ToString();
                    UISpriteData tileData = new UISpriteData();
                    tileData.name = nowspriteName;
                    tileData.x = (int)left;
                    tileData.y = (int)top;
                    tileData.width = (int)(width / 3);
                    tileData.height = (int)(height / 3);
                    spriteName.Add(nowspriteName);
                    uiA.spriteList.Add(tileData);
                    left = left + width / 3 + tweenValue;
                }
                top = top + height / 3 + tweenValue;
            }


            // MakePixelPerfect resizes each sprite widget to the pixel size of its new atlas
            // entry.
            if (!BC.isBigTexture)
            {
                for (int i = 0; i < 9; i++)
                {
                    listUSS[i].spriteName = spriteName[i];
                    listUSS[i].MakePixelPerfect();
                }
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    listUSS[i].spriteName = "BigTexture";
                    listUSS[i].MakePixelPerfect();
                }
            }

        }
        else
        {
            if (!BC.isBigTexture)
            {
                for (int i = 0; i < 9; i++)
                {
                    listUSS[i].spriteName = spriteName[i];
                    listUSS[i].MakePixelPerfect();
                }
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    listUSS[i].spriteName = "BigTexture";
                    listUSS[i].MakePixelPerfect();
                }
            }
        }
    }

	public void StartC()
    {
		StartCoroutine (LoadTexture ());
	}

    /// <summary>
    /// Waits one frame before loading. On Android the saved image&lt;SideId&gt;.png is loaded only
    /// if it exists; if it yields no texture, the built-in one is used instead. If no file exists
    /// on Android, nothing is applied.
    /// </summary>
    IEnumerator LoadTexture()
    {
		bool isContinue = File.Exists (Application.persistentDataPath + "/image" + SideId.ToString () + ".png");
		// Off Android, the built-in face texture is used; on Android, the picture saved for this face
		// is loaded back when there is one.
		if (Application.platform != RuntimePlatform.Android) {
			uiA.spriteMaterial.mainTexture = BC.Textures[SideId];
                        
			ChangeTexture (uiA.spriteMaterial.mainTexture);

			isContinue = false;
		}
		yield return null;
		string path = "file://" + Application.persistentDataPath + "/" + "image" + SideId.ToString () + ".png";

		if (isContinue) {
			WWW www = new WWW (path);
			while (!www.isDone)
				;
			yield return www;
			if (www.texture != null) {

				uiA.spriteMaterial.mainTexture = www.texture;
			} else {
				uiA.spriteMaterial.mainTexture = BC.Textures [SideId];
			}

			ChangeTexture (uiA.spriteMaterial.mainTexture);
		}

    }

	bool FileExist(string strPath)
	{
		DirectoryInfo dir = new DirectoryInfo(strPath);
		if (dir.Exists)
			return true;
		else
			return false;
	}
}
