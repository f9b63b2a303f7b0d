/*
 * Handles taps on a pulsing marker that toggles a highlight of the cubes to be rotated. On a
 * marker whose texture id ends in 4, the first tap spawns a second marker on the cross-opposite
 * texture, links the two both ways, locks that texture's TextureOnClick and whitens
 * RotateEB.centerRotateCubes. A tap on the spawned marker whitens the other side's cubes into
 * RotateEB.otherSideCubes. Each second tap undoes its step, and resetting the first marker also
 * tears down the spawned one.
 */
using UnityEngine;

public class CenterCubeClick : MonoBehaviour {

    public TextureControl InstantiateMeTC;      
    public CenterCubeClick myInstantiateCC;     
    public EveryBox RotateEB;                   
    public CenterCubeClick InstantiateMeCCC;        

    private int total;                          
    private TextureControl myTc;
    public bool isHave;
    private void Start()
    {
        myTc = transform.GetComponentInParent<TextureControl>();
    }

    float pulse;
    void Update()
    {
        // PingPong over 0..0.2 at rate 0.4 swings the scale between 0.6 and 0.8, one full cycle
        // per second.
        pulse = Mathf.PingPong(Time.time*.4f,.2f);
        transform.localScale = Vector3.one*(pulse+.6f);
    }

    public void Click()
    {
        // Markers without InstantiateMeTC ignore the tap entirely, including the sound.
        if (InstantiateMeTC==null)  return;     

        NGUITools.PlaySound(BoxBase.Ac.S_Restore, 1f);

        // The parity of total picks the action: odd taps apply, even taps reset.
        total++;
        if (myTc.TextureId%10==4)
        {
            if (total%2==1)
            {                
                Transform marker =
                    Instantiate(BoxBase.Ac.Prefabs_center) as Transform;

                int oppositeId = BoxBase.findCrossOppositeId(InstantiateMeTC.TextureId % 10);

                // Integer division keeps the tens group: for TextureId 23 and an opposite digit of
                // 7, 23/10*10 + 7 gives 27.
                oppositeId = InstantiateMeTC.TextureId/10*10 + oppositeId;

                TextureControl tempTc = BoxBase.TextureidToKey(oppositeId);
                Transform parent1 = tempTc.transform.GetComponentInChildren<ThisIsClone>().transform;
                marker.parent = parent1;
                marker.localScale = Vector3.one;
                marker.localPosition = Vector3.zero;
                marker.localEulerAngles = Vector3.zero;

                // The new marker links back to this one. It takes myTc as its InstantiateMeTC,
                // shares RotateEB, and keeps this as InstantiateMeCCC so its RestOtherCenter can
                // clear myInstantiateCC here.
                CenterCubeClick ccc = marker.GetComponentInChildren<CenterCubeClick>();
                myInstantiateCC = ccc;
                ccc.InstantiateMeTC = myTc;
                ccc.RotateEB = RotateEB;
                ccc.InstantiateMeCCC = this;

                TextureOnClick tlock=parent1.parent.GetComponent<TextureOnClick>();

                tlock.isLock = true;

                int mode = BoxBase.GetCenterRotateMode(InstantiateMeTC);
                RotateEB.centerRotateCubes =
                    BoxBase.FindCenterRotateCube(InstantiateMeTC.TextureId/10*10+4,mode);

                foreach (var one in RotateEB.centerRotateCubes)
                {
                    EveryBox onEb = BoxBase.EbidToKey(one);
                    if (onEb.myCubeRender!=null)
                        onEb.myCubeRender.material = BoxBase.Bc.MaterialWhite;
                }

                isHave = true;
            }
            else
            {
                RestCenter();
            }
        }
        else
        {
            if (total%2==1)
            {
                TextureControl another=BoxBase.GetTextureOtherTc(myTc);

                int pCube0 = another.TextureId/10*10 + 4;

                EveryBox cube0 = BoxBase.EbidToKey(pCube0);

                foreach (var one in cube0.FeatureBoxId)
                {
                    EveryBox one1 = BoxBase.EbidToKey(one);
                    one1.myCubeRender.material= BoxBase.Bc.MaterialWhite;
                }

                // otherSideCubes holds every FeatureBoxId entry, with cube0's own id as the last
                // element.
                int[] tempA=new int[cube0.FeatureBoxId.Length+1];
                cube0.FeatureBoxId.CopyTo(tempA,0);
                tempA[cube0.FeatureBoxId.Length] = cube0.id;
                RotateEB.otherSideCubes = tempA;

                isHave = true;
            }
            else
            {
                RestOtherCenter();
            }
        }
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            // isMove stays off for as long as the press lasts and is turned back on at release.
            BoxBase.Dr.isMove = false;
        }
        else
        {
            BoxBase.Dr.isMove = true;
        }
    }

    public void RestOtherCenter()
    {
        TextureControl another = BoxBase.GetTextureOtherTc(myTc);
        int pCube0 = another.TextureId / 10 * 10 + 4;

        foreach (var one in RotateEB.otherSideCubes)
        {
            EveryBox cube = BoxBase.EbidToKey(one);
            cube.myCubeRender.material = BoxBase.Bc.MaterialBlack;
        }
        // Clears the lock on the nearest TextureOnClick above this marker.
        TextureOnClick tlock = transform.GetComponentInParent<TextureOnClick>();
        tlock.isLock = false;

        RotateEB.otherSideCubes = new int[]{};
        // Clears the spawning marker's link and flag before destruction, so a later RestCenter
        // there skips calling into the destroyed marker.
        InstantiateMeCCC.myInstantiateCC = null;
        InstantiateMeCCC.isHave = isHave = false;
        destroy();
    }

    public void RestCenter()
    {
        foreach (var one in RotateEB.centerRotateCubes)
        {
            EveryBox onEb = BoxBase.EbidToKey(one);
            if (onEb.myCubeRender != null)
                onEb.myCubeRender.material = BoxBase.Bc.MaterialBlack;
        }

        RotateEB.centerRotateCubes = new int[]{};

        // If a spawned marker exists, this also clears its otherSideCubes highlight and destroys
        // it.
        if (myInstantiateCC!=null)
            myInstantiateCC.RestOtherCenter();

        // Zeroing total makes the next tap odd again, which means apply.
        total = 0;
        isHave = false;
    }

    public void destroy()
    {
        Destroy(transform.parent.gameObject);
    }
}
