/*
 * Handles a click on a cube sticker when the cube is idle and in edit mode. It finds the matching
 * texture and the center sticker of that face. It paints the face's boxes white, then places an
 * arrow just outside the clicked sticker and a small sphere on the center box. The arrow's first
 * child is then turned in quarter steps to match the sphere's orientation. The arrow and sphere
 * are kept in BoxBase so the next click, through ArrivalRest, destroys them before creating new
 * ones.
 */
using UnityEngine;

public class TextureOnClick : MonoBehaviour {
    private BoxesControl Bc;
    private _Variables Vb;
    private TextureControl MyCenterTexture;
    private Vector3 AxisPos = Vector3.zero;
    public bool isLock = false;
    #region sounds
    Transform sphere;
    TextureControl otherTc;
    EveryBox otherCenter;
    Transform P;//arrow
    string tcS;
    #endregion

    private TextureControl myTc;
    void Start() {
        myTc = transform.GetComponent<TextureControl>();
    }
    public void OnClick() {


        Vb = BoxBase.Vb;
        Bc = BoxBase.Bc;
        // Each guard returns before any sound or change: a lock, a busy cube state, a non-zero
        // game state, an open window, a demo playing, or edit mode being off.
        if (isLock)
            return;
        if (Bc.State != 0)
            return;
        if (Bc.gameState != 0)
            return;
        if (BoxBase.isShowWindow)
            return;
        if (Bc.isDemoPlay)
            return;
        if (!Bc.IsEditCube)
            return;
        NGUITools.PlaySound(BoxBase.Ac.S_Restore, 1f);

        BoxBase.Ac.NowClickedTcId = transform.GetComponent<TextureControl>().TextureId;
        BoxBase.Bc.ArrivalRest();
        // After the sound and the reset have run, clicks whose pointer falls in the GUI camera's
        // viewport region x 0–0.3, y 0.78–0.99 stop here without creating an arrow.
        Rect recttest = new Rect(0f, 0.78f, 0.3f, 0.21f);
        Vector2 Vtest = Input.mousePosition;
        Camera camtest = BoxBase.Ac.GuiCamera;
        Vector2 v2test = camtest.ScreenToViewportPoint(Vtest);
        if (recttest.Contains(v2test))
            return;
        tcS = transform.parent.name + transform.parent.parent.name;
        tcS = "";
        ArrivalRest();

        otherTc = BoxBase.GetTextureOtherTc(transform);//坐标对应texture
        AxisPos = SelectAxis(); //success axis pos
        // The center texture id is the tens part of the id followed by 4. Integer division turns
        // 37 into 30, so the center is 34.
        MyCenterTexture = BoxBase.TextureidToKey(otherTc.TextureId / 10 * 10 + 4);
        otherCenter = MyCenterTexture.MyEb; //坐标对应中间Texture的EB

        ReSelectedRender(otherCenter);
        P = null;
        InstantiateArrow(ref P, otherCenter, otherCenter);
        sphere = null;
        InstantiateSphere(otherCenter, ref sphere);
        // The box looks at the sphere, the sphere's up is turned onto the box's forward, and the
        // sphere is then aimed along the arrow's forward while keeping that up. The dot test below
        // depends on this final sphere rotation.
        Vb.box64.LookAt(sphere);
        sphere.rotation = Quaternion.FromToRotation(sphere.TransformDirection(Vector3.up), Vb.box64.TransformDirection(Vector3.forward));
        sphere.rotation = Quaternion.LookRotation(P.TransformDirection(Vector3.forward), sphere.TransformDirection(Vector3.up));

        // Rounding the dot of the two right axes gives 1 (keep 0°), -1 (turn to 180°) or another
        // value. For another value the child is turned to 90° and tested again, switching to 270°
        // if the result is -1.
        float DotPos = Vector3.Dot(P.GetChild(0).TransformDirection(Vector3.right), sphere.TransformDirection(Vector3.right));
        int dotInt = Mathf.RoundToInt(DotPos);
        if (dotInt == -1)
            P.GetChild(0).localEulerAngles = Vector3.forward * 180;
        else if (dotInt != 1)
        {
            P.GetChild(0).localEulerAngles = Vector3.forward * 90;
            DotPos = Vector3.Dot(P.GetChild(0).TransformDirection(Vector3.right), sphere.TransformDirection(Vector3.right));
            dotInt = Mathf.RoundToInt(DotPos);
            if (dotInt == -1)
                P.GetChild(0).localEulerAngles = Vector3.forward * 270;
        }
    }
    void ReSelectedRender(EveryBox eb) {
        // Restores the previous selection's materials only when there is one, then rebuilds the
        // list. The list holds the center box's renderer and the renderer of each box in its
        // FeatureBoxId.
        if (Vb.SelectedRender.Count != 0)
            Bc.ReMaterial(true);
        Vb.SelectedRender.Clear();
        Vb.SelectedRender.Add(eb.MyCube.GetComponentInChildren<Renderer>());
        foreach (int id in eb.FeatureBoxId) {
            Vb.SelectedRender.Add(BoxBase.EbidToKey(id).MyCube.GetComponent<Renderer>());
        }
        foreach (Renderer r in Vb.SelectedRender) {
            r.material = Bc.MaterialWhite;
        }
    }
    Vector3 SelectAxis() {
        float[] floatAxis = new float[] { transform.localPosition.x, transform.localPosition.y, transform.localPosition.z };
        for (int i = 0; i < floatAxis.Length; i++) {
            // The first local coordinate beyond ±40 picks the axis, so (0, 45, 10) gives up. If
            // none qualifies, AxisPos keeps its previous value, which starts as zero.
            if (floatAxis[i] > 40 || floatAxis[i] < -40) {
                if (i == 0)
                    AxisPos = Vector3.right;
                else if (i == 1)
                    AxisPos = Vector3.up;
                else
                    AxisPos = Vector3.forward;
                break;
            }
        }
        return AxisPos;
    }
    void InstantiateSphere(EveryBox otherCenter, ref Transform sphere) {
        sphere = Instantiate(BoxBase.Ac.SpheretoPrefabs) as Transform;
        sphere.parent = otherCenter.transform.parent;
        sphere.name = "Sphereto";
        BoxBase.SpheretoTran = sphere;
        sphere.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        sphere.localPosition = otherCenter.transform.localPosition;
    }
    void InstantiateArrow(ref Transform P, EveryBox centerEb, EveryBox otherEb) {
        Bc.movingCenterId = centerEb.id;
        P = Instantiate(BoxBase.Ac.arrowPrefabs) as Transform;
        P.parent = this.transform.parent;
        P.localScale = Vector3.one;
        P.localRotation = transform.localRotation;
        // Sits beside the clicked sticker under the same parent and rotation. Its position is
        // scaled by 1.1, so (0, 50, 0) becomes (0, 55, 0).
        P.localPosition = transform.localPosition * 1.1f;
        // Every ArrowOnClick in the arrow gets the face's center box.
        foreach (ArrowOnClick arrow in P.GetComponentsInChildren<ArrowOnClick>()) {
            arrow.myCenter = otherEb;
        }
        P.name = "Arrow";
        BoxBase.ArrivalTran = P;
    }
    void ArrivalRest() {
        if (BoxBase.ArrivalTran != null) {
            Destroy(BoxBase.ArrivalTran.gameObject);
            BoxBase.ArrivalTran = null;
        }
        if (BoxBase.SpheretoTran != null) {
            Destroy(BoxBase.SpheretoTran.gameObject);
            BoxBase.SpheretoTran = null;
        }
        // Re-enables the collider of every edge texture.
        foreach (TextureControl tc in Vb.AllEdgeTc) {
            tc.transform.collider.enabled = true;
        }
    }
}
