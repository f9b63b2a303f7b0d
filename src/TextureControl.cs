/*
 * Sets up one texture of a cube and registers it with the _Variables and BoxesControl on its
 * grandparent. Start adds it to the shared lists and id maps, attaches label and gem planes, and
 * restores its TextureId from PlayerPrefs. The texture whose key is 53 finishes the whole cube: it
 * rebuilds the maps from the restored ids, sets center visibility and materials, and marks the
 * cube as saved. Only the first run stores the initial ids, so later runs restore the last
 * arrangement kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class TextureControl : MonoBehaviour
{
    //用于存储方向
    public Hashtable Hash_Pos = new Hashtable();

    public int InitId;
	public int InitColor;
    public Vector3 initPos;

    public int TextureId;
	_Variables Vb;
    BoxesControl Bc;
    public Renderer MyRenderer;
    public EveryBox MyEb;
    public UISprite MyUSS;

    void Awake()
    {
        Vb = transform.parent.parent.GetComponent<_Variables>();
        Bc = transform.parent.parent.GetComponent<BoxesControl>();
    }

	void Start()
	{
        TextureId = InitId;
		transform.localScale = Vector3.one;
		initPos = transform.localPosition;
		MyEb = transform.parent.GetComponent<EveryBox>();
        // Odd TextureIds are also collected in AllEdgeTc.
        if (TextureId % 2 == 1)
        {
            Vb.AllEdgeTc.Add(this.transform.GetComponent<TextureControl>());
        }
		//初始化方向
		InitColor = TextureId / 10;
        // Colors 0 to 3 get four direction-to-angle entries, and any higher color gets none. For
        // color 2, direction 3 maps to 180 and direction 1 to 90.
        switch (InitColor)
        {
            case 0:
                Hash_Pos.Add(0, 0);
                Hash_Pos.Add(1, 180);
                Hash_Pos.Add(2, 90);
                Hash_Pos.Add(3, -90);
                break;
            case 1:
                Hash_Pos.Add(1, 0);
                Hash_Pos.Add(0, 180);
                Hash_Pos.Add(3, 90);
                Hash_Pos.Add(2, -90);
                break;
            case 2:
                Hash_Pos.Add(2, 0);
                Hash_Pos.Add(3, 180);
                Hash_Pos.Add(1, 90);
                Hash_Pos.Add(0, -90);
                break;
            case 3:
                Hash_Pos.Add(3, 0);
                Hash_Pos.Add(2, 180);
                Hash_Pos.Add(0, 90);
                Hash_Pos.Add(1, -90);
                break;
        }
        Vb.AllTexture.Add(transform.GetComponent<TextureControl>());
        // Labels are chosen by the last digit and gems by the tens digit. Both are picked before
        // TextureId is reloaded, so they follow InitId: InitId 23 gives DigitalLabel[3] and
        // Gems[2].
        if (Bc.DigitalLabel.Length != 0)
        {
            InstantiatePlane(Bc.DigitalLabel[TextureId % 10]);
        }
        if (Bc.Gems.Length != 0)
        {
            InstantiatePlane(Bc.Gems[TextureId / 10]);
        }
        // Only cube "C" reads the saved icon options. A stored 0 means a visible center and a big
        // texture.
        if (Bc.transform.name == "C")
        {
            if (PlayerPrefs.GetInt("IsCenTerNull") == 0)
                Vb.IsCenterNull = true;
            else
                Vb.IsCenterNull = false;
            if (PlayerPrefs.GetInt("IsBibTexture") == 0)
                Bc.isBigTexture = true;
            else
                Bc.isBigTexture = false;
        }

        // Keys count up in the order textures start, so the 54th texture to register gets key 53.
        int key = Vb.initIdTOKey.Count;

        Vb.initIdTOKey.Add(InitId,key);
        Vb.textureIdToInitId.Add(TextureId, InitId);
        // On the first run, stores each InitId's starting TextureId under the cube's name.
        if (PlayerPrefs.GetInt(Bc.transform.name + "OnlyOnce") == 0)
        {
            PlayerPrefs.SetInt(Bc.transform.name + "TextureId" + InitId.ToString(), TextureId);
        }
        // Reads back under the grandparent's name, which is the same object as Bc; a missing key
        // reads 0.
        TextureId = PlayerPrefs.GetInt(transform.parent.parent.name + "TextureId" + InitId.ToString());
        // Runs only after 54 textures have registered, when AllTexture holds the full set.
        if (key == 53)
        {
            if (Bc.transform.name == "C")
            {
                foreach (TextureControl tc in Vb.AllTexture)
                {
                    // Rebuilds both maps from the restored ids so they match the saved
                    // arrangement.
                    Vb.textureIdToInitId[tc.TextureId] = tc.InitId;
                    Vb.initIdTotextureId[tc.InitId] = tc.TextureId;

                    VisibleCenter(Vb.IsCenterNull);
                    tc.MyUSS = tc.transform.GetComponentInChildren<UISprite>();
                }
                BoxBase.NowIconID = PlayerPrefs.GetInt("NowIconId");
            }
            else
            {
                foreach (TextureControl tc in Vb.AllTexture)
                {
                    Vb.textureIdToInitId[tc.TextureId] = tc.InitId;
                }
            }
            if (Bc.transform.name == "P")
            {
                VisibleCenter(false);
            }
            
            // When StartIsOnce returns true, edit cubes get black and other cubes white; when it
            // returns false, every renderer gets black.
            if (Bc.StartIsOnce())
            {
                Material newMaterial = Bc.IsEditCube ? Bc.MaterialBlack : Bc.MaterialWhite;
                foreach (Renderer r in Vb.AllCubeRenderer)
                {
                    r.material = newMaterial;
                }
            }
            else
            {
                foreach (Renderer r in Vb.AllCubeRenderer)
                {
                    r.material = Bc.MaterialBlack;
                }
            }
            // From now on this cube skips the first-run save.
            PlayerPrefs.SetInt(Bc.transform.name + "OnlyOnce", 1);
            BoxBase.SetTransVisible(BoxBase.allGT.SelectTran, false);
            if (Bc.IsEditCube)
            {
                foreach (TextureControl tc in Vb.AllTexture)
                {
                    // On an edit cube, every texture except those whose InitId ends in 4 has its
                    // color cleared to -1.
                    if (tc.InitId % 10 != 4)
                    {
                        tc.InitColor = -1;
                    }
                }
            }
        }

        // Textures whose id ends in 4 never get a CubeEdit component.
        if (TextureId % 10 == 4) return;
        if (Bc.IsEditCube)
        {
            gameObject.AddComponent<CubeEdit>();
        }
	}

    public void SetBoxCollider()
    {
        BoxCollider bc = transform.GetComponent<BoxCollider>();
        if (bc != null)
        {
            bc.size = new Vector3(100, 100, 1);
            bc.center = Vector3.zero;
        }
    }

    public void InstantiatePlane(Transform tran)
    {
        // The clone is parented with an identity local transform and this object's layer. When
        // both labels and gems exist, MyRenderer ends up pointing to the last plane.
        Transform t = Instantiate(tran) as Transform;
        t.parent = this.transform;
        t.localPosition = Vector3.zero;
        t.localEulerAngles = Vector3.zero;
        t.localScale = Vector3.one;
        t.gameObject.layer = this.gameObject.layer;
        MyRenderer = t.GetComponentInChildren<Renderer>();
        // Edit cubes use MaterialEdit except on ids ending in 4. Otherwise a cube with labels
        // takes the material for the tens digit.
        if (Bc.IsEditCube&&TextureId%10!=4)
        {
            MyRenderer.material = Bc.MaterialEdit;
        }
        else if(Bc.DigitalLabel.Length != 0)
        {
            MyRenderer.material = Bc.Materials[TextureId / 10];
        }
        SetBoxCollider();
    }

    /// <summary>
    /// Does the same as IconListClick's VisibleCenter, but writes nothing to PlayerPrefs.
    /// </summary>
    void VisibleCenter(bool on)
    {
        foreach (EveryBox t in Vb.CenterBox)
        {
            t.myCubeRender.enabled = on;
            int alpha = on?1:0;
            t.myTcs[0].GetComponentInChildren<UISprite>().alpha = alpha;
        }
    }
}
