/*
 * One piece of a puzzle cube that also does the turning work when it is a face center. Awake sorts
 * pieces by child count into center, edge and corner lists in _Variables; Start records each
 * piece's slot position and, for the six center ids 4, 14, 24, 34, 44 and 54, a turning axis and
 * direction. A turn (AiPlay, EditPlay, StepPlay) parents the FeatureBoxId pieces to this center,
 * aims at formAngle + Angle, and Update animates until the target rotation is reached. Moved
 * pieces then remap their slot id through IdRotation tables that ChangeIds must have filled
 * beforehand, and the center finishes the turn once Bc.totolChangeBox reaches 8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Snapshot of a piece's starting local position, euler angles and id, filled in Start.
/// </summary>
public class InitPos
{
    public Vector3 pos;
    public Vector3 euler;
    public int id;
}
public class EveryBox : MonoBehaviour
{
    public enum CubeState { Center, Edge, Corner }
    /// <summary>
    /// Allocated in Awake only for edge and corner pieces; NumberCombinations3 only for corners.
    /// </summary>
    public List<int> NumberCombinations;
    public List<int> NumberCombinations3;
    _GameSaveLoad ebSave;
    public Transform MyCube;
    BoxesControl Bc;
    _Variables Vb;
    BoxCheck Bk;
    public float Angle = 90f;
    public Renderer myCubeRender;
    EveryBox MyEb;
    /// <summary>
    /// Unit turning axis set in Start for the center ids; for other pieces it stays zero, so
    /// Quaternion.Euler(formAngle * AxisPos) is identity.
    /// </summary>
    public Vector3 AxisPos = Vector3.zero;
    Vector3 InverseAxisPos = Vector3.zero;
    /// <summary>
    /// Ids of the pieces that turn with this center, resolved to components through
    /// BoxBase.EbidToKey.
    /// </summary>
    public int[] FeatureBoxId;
    public int[] centerRotateCubes;
    public int[] otherSideCubes;
    private bool IsCenter;
    /// <summary>
    /// Current slot id, rewritten after each turn from IdRotation tables; InitId is the fixed
    /// identity mapped to it in Vb.EbIdToInitId.
    /// </summary>
    public int id;
    public int InitId;
    bool AiPlayOn;
    public Vector3 pos;
    public bool IsChange;
    public bool inverse;
    /// <summary>
    /// Accumulated turn angle of this center, restored from PlayerPrefs in Start and advanced by
    /// SelectAxis.
    /// </summary>
    public float formAngle;
    Quaternion targetQ;
    public TextureControl[] myTcs;
    private bool stepPLayOn;
    float toAngle = 90f;
    public float smooth = 0.3f;
    public CubeState MyState = CubeState.Edge;
    bool editPlayOn;
    float Velocity;
    bool isOnce = false;
    public InitPos initPos = new InitPos(); 
    /// <summary>
    /// Time at which a StepPlay turn returns to Normal; infinity means none is pending.
    /// </summary>
    float backTime = float.PositiveInfinity;
    public Transform mySphereRotate;

    /// <summary>
    /// Subtracted from Angle in ChangeIds before the turn is recorded and the id tables are built.
    /// </summary>
    public float totalAngles;
    public Quaternion  totalRotation;
    public Vector3 RotatedV;
    public Quaternion initQ;
    void Awake()
    {
        Transform parent = transform.parent;
        Bc = parent.GetComponent<BoxesControl>();
        Vb = parent.GetComponent<_Variables>();
        Bk = parent.GetComponent<BoxCheck>();

        // The child named "Cube" is the body: scaled to 96, shadows off, and its renderer
        // registered for material changes.
        foreach (Transform t in transform)
        {
            if (t.name == "Cube")
            {
                t.localScale = new Vector3(96,96,96);           
                MyCube = t;
                myCubeRender = t.GetComponent<Renderer>();
                myCubeRender.castShadows = false;
                myCubeRender.receiveShadows = false;
                Vb.AllCubeRenderer.Add(myCubeRender);
            }
        }
        // The body child is not counted, so the remaining children set the kind: e.g. 4 children
        // gives 3 and a Corner, 2 children gives 1 and a Center.
        switch (transform.childCount - 1)
        {
            case 1:
                MyState = CubeState.Center;
                Vb.CenterBox.Add(transform.GetComponent<EveryBox>());
                MyEb = transform.GetComponent<EveryBox>();
                IsCenter = true;
                break;
            case 2:
                MyState = CubeState.Edge;
                Vb.EdgeBox.Add(transform.GetComponent<EveryBox>());
                NumberCombinations = new List<int>();           
                break;
            case 3:
                MyState = CubeState.Corner;
                Vb.CornerBox.Add(transform.GetComponent<EveryBox>());
                NumberCombinations = new List<int>();
                NumberCombinations3 = new List<int>();
                break;
            default:
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
        ebSave = new _GameSaveLoad();          //存储
        initPos.id = id;
        initPos.pos = transform.localPosition;
        initPos.euler = transform.localEulerAngles;
#region 转动轴  精心配置
        // Only these center ids get an axis: 4/14 turn about forward, 24/34 about right, 44/54
        // about up.
        if (id == 14 || id == 4)
        {
            AxisPos = Vector3.forward;
        }
        if (id == 34 || id == 24)
        {
            AxisPos = Vector3.right;
        }
        if (id == 44 || id == 54)
        {
            AxisPos = Vector3.up;
        }
#endregion

        #region inverse赋值
        // Of each pair of opposite centers one uses the inverted rotation, so both turn the same
        // way as seen from their own face.
        if (id == 4 || id == 24 || id == 54)
        {
            inverse = true;
        }
        if (id == 14 || id == 34 || id == 44)
        {
            inverse = false;
        }      
        #endregion

        // Id 64 is only stored as Vb.box64 and leaves Start here, skipping slot registration,
        // loading and saved ids.
        if (id == 64)
        {
            Vb.box64 = base.transform;
            return;
        }
        else
        {
            pos = transform.localPosition;
            Vector3 rotation = transform.localEulerAngles;
            Vb.IdToPos.Add(id, pos);
            Vb.IdToRos.Add(id, rotation);
            // Counts pieces that have registered a slot; the 26th to run Start computes
            // Vb.CrossTexture from the edge list, which Awake has filled by then since scene Awake
            // calls precede Start, and resets the count.
            Bc.total++;           
        }              
            myTcs = transform.GetComponentsInChildren<TextureControl>();
            if (Bc.total == 26)
            {
                Vb.CrossTexture = BoxBase.FindCross(Vb.EdgeBox, 5);
                Bc.total = 0;
            }

        // The centers 44, 4 and 34 each spawn a sphere marker at their own position under the
        // cube's parent and hand it to Bc.
        if (id == 44 || id == 4 || id == 34)
        {
            Transform tranCenter = Instantiate(BoxBase.Ac.Prefabs_topCenter_Sphere) as Transform;
            tranCenter.parent = Bc.transform.parent;
            tranCenter.position = transform.position;
            tranCenter.localRotation = Quaternion.identity;
            tranCenter.localScale = Vector3.one;
            if (id == 44)
            {
                tranCenter.gameObject.name = "topCenter_sphere";
                Bc.topCenterTran = tranCenter;
            }
            else if (id == 4)
            {
                tranCenter.gameObject.name = "forwardCenter_sphere";
                Bc.forwardCenterTran = tranCenter;
            }
            else
            {
                tranCenter.gameObject.name = "rightCenter_sphere";
                Bc.rightCenterTran = tranCenter;
            }
        }

        #region 读取软件自带存档
        transform.localPosition = BoxBase.LoadPos(transform, transform.localPosition, "P");
        transform.localEulerAngles = BoxBase.LoadPos(transform, transform.localEulerAngles, "R");
        #endregion

        #region 从上一次存档读取
        // The saved id replaces the scene id after IdToPos/IdToRos were filled with the scene id;
        // PlayerPrefs.GetInt gives 0 when the key is absent.
        id = PlayerPrefs.GetInt(transform.parent.name + "CublId" + transform.name);
        Vb.EbIdToInitId[id] = InitId;
        formAngle = PlayerPrefs.GetFloat(transform.parent.name + "FormAngle" + transform.name);
        initQ = transform.localRotation;
        #endregion
    }

    /// <summary>
    /// Hides non-corner pieces of the 2M cube. Corner positions with a ±102 coordinate are halved
    /// before being stored in IdToPos.
    /// </summary>
    IEnumerator waitTcEnd()
    {
        if (transform.parent.name != "2M")
        {
            yield break;
        }
        yield return null;
        if (MyState != CubeState.Corner)
        {
            Renderer[] ren = transform.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in ren)
            {
                r.enabled = false;
            }
        }
        else
        {
            pos = transform.localPosition;
            // Coordinates are truncated to int before the ±102 test.
            int[] arry = new int[3] { (int)pos.x, (int)pos.y, (int)pos.z };
            if (BoxBase.IsSameIntinList(102, arry) || BoxBase.IsSameIntinList(-102, arry))
            {
                // Halves both the transform and the stored slot position, e.g. (102, 51, -102)
                // becomes (51, 25.5, -51).
                pos = transform.localPosition *= 0.5f;
            }
            Vb.IdToPos[id] = pos;        
        }
    }

    void Update()
    {
        // StepPlay animation: isOnce lets the finish step run once, then the piece waits a
        // slider-scaled delay before unlocking input.
        if (stepPLayOn)
        {
            Quaternion q = SelectAxis();
            if (isOnce)
            {
                // Unity's quaternion == is an approximate comparison, so this fires once
                // SmoothDampAngle gets close enough to targetQ.
                if (q == targetQ)
                {
                    transform.localRotation = targetQ;
                    // Moved pieces go back under the cube's parent, walking the list from its end;
                    // this branch does not set IsChange, so slot ids are not remapped here.
                    int count = Vb.MovingBox.Count;
                    while (count > 0)
                    {
                        count--;
                        EveryBox eb = Vb.MovingBox[count];
                        eb.transform.parent = transform.parent;          
                    }
                    // Delay is the slider value times 6 seconds, e.g. 0.5 gives 3 s before the
                    // state returns to Normal.
                    backTime = Time.time + BoxBase.allGT.Ui_Sd1.value * 6f;
                    isOnce = false;
                }
            }
            if (Time.time >= backTime)
            {
                backTime = float.PositiveInfinity;
                stepPLayOn = false;
                BoxBase.stepIsOnce = true;
                Bc.State = BoxesControl.BoxesState.Normal;
                return;
            }
        }
        if (AiPlayOn)
        {
            Quaternion q = SelectAxis();
            // On arrival the AI turn restores materials, clears the selection, snaps the rotation
            // and marks every moved piece for id remapping.
            if (q == targetQ)
            {            
                Bc.ReMaterial(true);
                Vb.SelectedRender.Clear();                
                transform.localRotation = targetQ;
                int count = Vb.MovingBox.Count;
                while (count > 0)
                {
                    count--;            
                    EveryBox eb = Vb.MovingBox[count];
                    eb.transform.parent = transform.parent;
                    eb.IsChange = true;
                }
                AiPlayOn = false;
            }
        }
        if (editPlayOn)
        {
            // EditSelectAxis jumps straight to toAngle, so the edit turn finishes in the same
            // frame it starts.
            Quaternion q = EditSelectAxis();
            if (q == targetQ)
            {
                transform.localRotation = targetQ;
                int count = Vb.MovingBox.Count;
                while (count > 0)
                {
                    count--;
                    EveryBox eb = Vb.MovingBox[count];
                    eb.transform.parent = transform.parent;
                    eb.IsChange = true;
                }
                editPlayOn = false;
            }
        }

        if (IsChange)
        {
            // Linear search of the B table for this id; only the first match is used and with no
            // match the id stays as it was.
            for (int i = 0; i < IdRotation.Now_data_B.Length; i++)
            {
                if (IdRotation.Now_data_B[i] == id)
                {
                    id = IdRotation.Now_Change_B[i];
                    Vb.EbIdToInitId[id] = InitId;
                    break;
                }
            }
            // Each remapped piece adds one to the shared counter the turning center waits on.
            Bc.totolChangeBox += 1;
            // Position is snapped to the stored slot position for the new id, and euler angles are
            // rounded through BoxBase.VectorToInt to drop drift from the animation.
            transform.localPosition = (Vector3)Vb.IdToPos[id];
       
            transform.localEulerAngles = BoxBase.VectorToInt(transform.localEulerAngles);
            Change_MovedTcIc(transform);
            IsChange = false;
        }

        if (IsCenter)
        {     
            // Runs only on the center that turned, and only once the counter shows 8 moved pieces
            // finished.
            if (Bc.movingCenterId == id && Bc.totolChangeBox == 8)
            {           
                formAngle = BoxBase.IntAbs(formAngle);
                if (Bc.IsCenTerNeedhoming && BoxBase.IsOnlyCheckCube)
                {
                    // RotatedV is the center's orientation one more Angle ahead, with the same
                    // inverse rule as the turn itself.
                    formAngle += Angle;
                    Quaternion temp = Quaternion.Euler(formAngle * AxisPos);
                    if (inverse)
                    {
                        temp = Quaternion.Inverse(temp);
                    }
                    RotatedV = temp.eulerAngles;
                }
                if (Vb.StartAllStep)
                {
                    if (transform.parent.name == "T")
                    {
                        foreach (var tc in Vb.AllTexture)
                        {                         
                            Renderer ren = tc.transform.GetComponentInChildren<Renderer>();
                            // A sticker whose TextureId differs from InitId gets the edit
                            // material; otherwise its home color Materials[InitId / 10], e.g.
                            // InitId 23 uses Materials[2].
                            ren.material = tc.TextureId != tc.InitId ? Bc.MaterialEdit : Bc.Materials[tc.InitId / 10];
                        }
                    }
                    Bk.StepCheck();
                }
                else
                {
                    if (!Bc.IsEditCube)
                    {
                        Bc.gameState = BoxesControl.GameState.Normal;
                        if (transform.parent.name == "T")
                        {
                            foreach (var tc in Vb.AllTexture)
                            {
                                Renderer ren = tc.transform.GetComponentInChildren<Renderer>();
                                ren.material = tc.TextureId != tc.InitId ? Bc.MaterialEdit : Bc.Materials[tc.InitId / 10];
                            }
                        }
                        if (!Bc.isDemoPlay)
                        {
                            BoxBase.Ac.SameAllEb();
                            PlayerPrefs.SetInt(transform.parent.name + "NowStep", Vb.StepNumber);
                        }
                    }
                }
                // -1 can never equal 8, so this finishing block does not run again until a new
                // turn resets the counter to 0.
                Bc.totolChangeBox = -1;
                Bc.State = BoxesControl.BoxesState.Normal;
                if (!Bc.IsEditCube)
                {
                    if (Bc.gameState == BoxesControl.GameState.Normal)
                    {
                        if (Bc.IsCenTerNeedhoming)
                        {
                            // The check differs by whether the centers must also be back home; a
                            // solved cube switches to Init and resets through Bc.AiReState.
                            if (Bc.checkCenterisRest())                    //中心球  需要 归位
                            {
                                print("iscenterRest");
                                Bc.gameState = BoxesControl.GameState.Init;
                                Vb.IsOnce = true;
                                Bc.AiReState();
                            }
                        }
                        else
                        {
                            if (Bc.checkisRest())                       //中心球不需要 归位
                            {
                                print("isRest");
                                Bc.gameState = BoxesControl.GameState.Init;
                                Vb.IsOnce = true;
                                Bc.AiReState();
                            }
                        }
                    }
                }
            }   
        }
    }

    static void Main(string[] args)
    {
       string[] strArr1 = new string[] { "abc", "aac", "acc", "aec" };

        int count = 0;

        foreach (var item in strArr1)
        {
            if (item.Contains("b"))
            {
                count++;
            }
        }
    }

    /// <summary>
    /// Ai演示
    /// </summary>
    public void AiPlay(int stepId = -1,string stepEx = "")
    {
        // A turn is refused while another is moving, since the state stays Moving until the center
        // finishes.
        if (Bc.State != BoxesControl.BoxesState.Normal)
        {
            return;
        }

        Vb.MovingBox.Clear();
        Bc.totolChangeBox = 0;             //每次调用时置0
        formAngle = BoxBase.IntAbs(formAngle);
        // Target is one Angle past the current angle, e.g. formAngle 90 and Angle 90 give 180
        // about AxisPos, inverted for the inverse centers.
        toAngle = formAngle + Angle;
        targetQ = Quaternion.Euler(toAngle * AxisPos);
        if (inverse)
        {
            targetQ = Quaternion.Inverse(targetQ);
        }


        for (int i = 0; i < FeatureBoxId.Length; i++)
        {
            int id = FeatureBoxId[i];
            EveryBox eb = BoxBase.EbidToKey(id);
            eb.transform.parent = transform;
            Vb.MovingBox.Add(eb);
        }
        AiPlayOn = true;

        // ReLetter updates the step counter and label first; ChangeIds then fills the IdRotation
        // tables that moved pieces read when they finish.
        ReLetter();
        ChangeIds(stepId, stepEx);
        NGUITools.PlaySound(BoxBase.Ac.S_Rotation, 1f, 1f);
        if (Bc.gameState == BoxesControl.GameState.AI)
        {
            ReMaterial(true);
        }
        Bc.State = BoxesControl.BoxesState.Moving;

        //ChangeNowStepName
        string nowStepName = BoxBase.GetNowStepName(stepId);
        // A "Net" step shows the network player's name in NGUI's cyan color tag.
        if (nowStepName == "Net")
        {
            nowStepName = "[00ffff]" + BoxBase.NetPlayerName;
        }
        BoxBase.allGT.UL_StepName.text = nowStepName;
        BoxBase.allGT.L_super.text = stepEx;
    }

    /// <summary>
    /// 编辑模式演示
    /// </summary>
    public void EditPlay(int stepId = -1)
    {
        if (Bc.State != BoxesControl.BoxesState.Normal)
        {
            return;
        }

        // The step label and the XML save use the step number before it is incremented, so the
        // first saved step is "Step_" plus the current count.
        InstantiateStep(id, Mathf.CeilToInt(Angle), Vb.StepNumber, stepId);
        //存档
        ebSave.CreateXML(Vb.AllEb, MyEb.id, Mathf.CeilToInt(Angle), formAngle, "Step_" + Vb.StepNumber.ToString());
        BoxBase.allGT.UL_Step.text = Vb.StepNumber.ToString();
        Vb.StepNumber++;

        Vb.MovingBox.Clear();
        Bc.totolChangeBox = 0;
        formAngle = BoxBase.IntAbs(formAngle);
        toAngle = formAngle + Angle;
        targetQ = Quaternion.Euler(toAngle * AxisPos);
        if (inverse)
        {
            targetQ = Quaternion.Inverse(targetQ);
        }

        for (int i = 0; i < FeatureBoxId.Length; i++)
        {
            int id = FeatureBoxId[i];
            EveryBox eb = BoxBase.EbidToKey(id);
            eb.transform.parent = transform;
            Vb.MovingBox.Add(eb);
        }
        editPlayOn = true;
        ChangeIds(stepId);
        Bc.State = BoxesControl.BoxesState.Moving;
    }

    /// <summary>
    /// 手动配置演示
    /// </summary>
    public void StepPlay()
    {
        // Unlike AiPlay and EditPlay, this turn neither resets the piece counter nor builds id
        // tables; it only animates and highlights.
        if (Bc.State != BoxesControl.BoxesState.Normal)
        {
            return;
        }

        Vb.MovingBox.Clear();
        formAngle = BoxBase.IntAbs(formAngle);
        toAngle = formAngle + Angle;
        targetQ = Quaternion.Euler(toAngle * AxisPos);
        if (inverse)
        {
            targetQ = Quaternion.Inverse(targetQ);
        }

        if (Vb.SelectedRender.Count != 0)
        {
            Bc.ReMaterial(true);
        }
        Vb.SelectedRender.Clear();

        // Pieces are found by scanning Vb.AllEb for a matching id; each found piece plus this
        // center is added to the highlighted selection.
        for (int i = 0; i < FeatureBoxId.Length; i++)
        {
            int id = FeatureBoxId[i];
            foreach (EveryBox e in Vb.AllEb)
            {
                if (e.id == id)
                {
                    e.transform.parent = this.transform;
                    Vb.SelectedRender.Add(e.myCubeRender);
                    Vb.MovingBox.Add(e);
                    break;
                }
            }
        }
        Vb.SelectedRender.Add(myCubeRender);
        Bc.ReMaterial(false);
        NGUITools.PlaySound(BoxBase.Ac.S_Rotation, 1f, 1f);
        stepPLayOn = true;
        isOnce = true;
        //fomangle很重要
        Bc.State = BoxesControl.BoxesState.Moving;
    }
    /// <summary>
    /// 复原
    /// </summary>
    public void CheckCube(int stepId = -1)
    {
        // A solve that reaches 160 steps is abandoned: editing mode returns, the recorded
        // positions and step count are cleared and the start/stop buttons reappear.
        if (Vb.StepNumber >= 160)
        {
            Bc.gameState = BoxesControl.GameState.Edit;
            Vb.StartAllStep = false;
            BoxBase.allGT.UL_Prompt.text = "配置错误或步骤繁琐! \n 请检查! ";
            Bc.ReSetHash(false);
            Bc.AiReState();
            Bc.FlashOff();
            Vb.StepNumber = 0;
            BoxBase.SetTransVisible(BoxBase.allGT.StopTran, true);
            BoxBase.SetTransVisible(BoxBase.allGT.RePosButton, true);
            BoxBase.SetTransVisible(BoxBase.allGT.StartTran, true);
            NGUITools.PlaySound(BoxBase.Ac.S_Error, 1f, 1f);
            BoxBase.IsOnlyCheckCube = false;
            BoxBase.allPos.Clear();
            return;
        }
        // Solving turns without animation: the tables from ChangeIds remap each moved piece's id
        // and stickers, but no transform is moved or rotated.
        Vb.MovingBox = new List<EveryBox>();
        Bc.totolChangeBox = 0;             
        for (int i = 0; i < FeatureBoxId.Length; i++)
        {
            int id = FeatureBoxId[i];
            Vb.MovingBox.Add(BoxBase.EbidToKey(id));
        }
        ChangeIds(stepId);
        Vb.StepNumber++;
        foreach (EveryBox i in Vb.MovingBox)
        {
            for (int n = 0; n < IdRotation.Now_data_B.Length; n++)
            {
                if (IdRotation.Now_data_B[n] == i.id)
                {
                    i.id = IdRotation.Now_Change_B[n];
                    Vb.EbIdToInitId[i.id] = i.InitId;
                    Bc.totolChangeBox += 1;
                    break;
                }
            }

            Change_MovedTcIc(i.transform);
        }
    }

    /// <summary>
    /// 复原
    /// </summary>
    public void NormalBoxCheckCube(int stepId = -1,string stepEx = "")
    {        
        // Same table-only turn as CheckCube without the 160-step limit, and it passes the step
        // description on to ChangeIds.
        Vb.MovingBox = new List<EveryBox>();
        Bc.totolChangeBox = 0;
        for (int i = 0; i < FeatureBoxId.Length; i++)
        {
            int id = FeatureBoxId[i];
            Vb.MovingBox.Add(BoxBase.EbidToKey(id));
        }
        ChangeIds(stepId, stepEx);
        Vb.StepNumber++;
        foreach (EveryBox i in Vb.MovingBox)
        {
            for (int n = 0; n < IdRotation.Now_data_B.Length; n++)
            {
                if (IdRotation.Now_data_B[n] == i.id)
                {
                    i.id = IdRotation.Now_Change_B[n];
                    Vb.EbIdToInitId[i.id] = i.InitId;
                    Bc.totolChangeBox += 1;
                    break;
                }
            }

            Change_MovedTcIc(i.transform);
        }
    }
  
    /// <summary>
    /// 选择旋转轴
    /// </summary>
    Quaternion SelectAxis()
    {
        // SmoothDampAngle moves formAngle toward toAngle over about smooth seconds, and the
        // rotation is written every frame until Update sees it match targetQ.
        formAngle = Mathf.SmoothDampAngle(formAngle, toAngle, ref Velocity, smooth);
        Quaternion temp = Quaternion.Euler(formAngle * AxisPos);
        if (!inverse)
        {
            transform.localRotation = temp;
        }
        else
        {
            temp = Quaternion.Inverse(temp);
            transform.localRotation = temp;
        }
        return temp;
    }
    Quaternion EditSelectAxis()
    {
        formAngle = toAngle;
        Quaternion temp = Quaternion.Euler(formAngle * AxisPos);
        if (!inverse)
        {
            transform.localRotation = temp;
        }
        else
        {
            temp = Quaternion.Inverse(temp);
            transform.localRotation = temp;
        }
        return temp;
    }

    void Change_MovedTcIc(Transform Ts)
    {
        TextureControl[] tcs = Ts.GetComponentsInChildren<TextureControl>();
        foreach (TextureControl t in tcs)
        {

            int id = t.TextureId;
            // Stickers on the turning face share the center's tens digit, e.g. TextureId 43 with
            // center 44: they are remapped by the units digit through the EC tables, the rest by
            // full id through the S tables.
            if (id / 10 == Bc.movingCenterId / 10)
            {
                for (int n = 0; n < IdRotation.Now_data_EC.Length; n++)
                {
                    if (IdRotation.Now_data_EC[n] == id % 10)
                    {
                        t.TextureId = IdRotation.Now_Change_EC[n];
                        break;
                    }
                }
            }
            else
            {
                for (int n = 0; n < IdRotation.Now_data_S.Length; n++)
                {
                    if (IdRotation.Now_data_S[n] == id)
                    {
                        t.TextureId = IdRotation.Now_Change_S[n];
                        break;
                    }
                }
            }
            // Records which original sticker now sits in the remapped texture slot.
            Vb.textureIdToInitId[t.TextureId] = t.InitId;
        }
    }

    void ReLetter()
    {
        // Skipped during RestGame; otherwise the step count grows, capped at 999.
        if (Bc.gameState != BoxesControl.GameState.RestGame)
        {
            Vb.StepNumber++;
            if (Vb.StepNumber >= 999)
            {
                Vb.StepNumber = 999;
            }
            if (BoxBase.NowUL_VisibleLetter != null)
            {
                BoxBase.NowUL_VisibleLetter.color = Color.white;
                BoxBase.NowUL_VisibleSign.text = string.Empty;
            }

            string signName = BoxBase.FindSignName(BoxBase.IntAbs(Angle));
            // The letter for this center is at index id / 10, e.g. 44 uses 4; the previously
            // highlighted letter is reset to white first.
            BoxBase.allGT.NameList[id / 10].color = Color.yellow;
            BoxBase.allGT.NameSign[id / 10].text = signName;
            BoxBase.NowUL_VisibleLetter = BoxBase.allGT.NameList[id / 10];
            BoxBase.NowUL_VisibleSign = BoxBase.allGT.NameSign[id / 10];
            BoxBase.allGT.UL_Step.text = Vb.StepNumber.ToString();          
        }
    }
         
    void ChangeIds(int stepId = -1,string stepEx = "")
    {
        // The turn angle is reduced by totalAngles before recording and table building; the
        // recorded step is kept only outside demo play and only while checking or editing.
        Angle -= totalAngles;
        if (!BoxBase.isDemoPlay)
        {
            if (BoxBase.IsOnlyCheckCube || Bc.IsEditCube)
            {
                BoxPos boxPos = new BoxPos();
                boxPos.id = id;
                boxPos.angle = BoxBase.IntAbs(Angle);
                boxPos.StepId = stepId;
                boxPos.stepEx = stepEx;
                BoxBase.allPos.Add(boxPos);
            }
        }

        // Each table call fills the Now_data array through ref and returns the matching Now_Change
        // array; the three are read later by index.
        IdRotation.Now_Change_S = IdRotation.ChangeID_S(id, BoxBase.IntAbs(Angle), ref IdRotation.Now_data_S);
        IdRotation.Now_Change_EC = IdRotation.ChangeId_Ec(id, BoxBase.IntAbs(Angle), ref IdRotation.Now_data_EC);
        IdRotation.Now_Change_B = IdRotation.ChangeID_B(id, BoxBase.IntAbs(Angle), ref IdRotation.Now_data_B);
    }

    /// <summary>
    /// Builds the same tables for an explicit id and angle without recording a step or changing
    /// Angle.
    /// </summary>
    public void ChangeIds(int id,float angle)
    {
        IdRotation.Now_Change_S = IdRotation.ChangeID_S(id, BoxBase.IntAbs(angle), ref IdRotation.Now_data_S);
        IdRotation.Now_Change_EC = IdRotation.ChangeId_Ec(id, BoxBase.IntAbs(angle), ref IdRotation.Now_data_EC);
        IdRotation.Now_Change_B = IdRotation.ChangeID_B(id, BoxBase.IntAbs(angle), ref IdRotation.Now_data_B);
    }

    void ReMaterial(bool isWhite)
    {
        // Whitens this center and all of its FeatureBoxId pieces, replacing any previous
        // selection, except during RestGame.
        if (Bc.gameState != BoxesControl.GameState.RestGame)
        {          
            Vb.SelectedRender.Clear();         
            Vb.SelectedRender.Add(myCubeRender);   
            for (int i = 0; i < FeatureBoxId.Length; i++)
            {
                int id = FeatureBoxId[i];
                Vb.SelectedRender.Add(BoxBase.EbidToKey(id).myCubeRender);
            }

            foreach (Renderer ren in Vb.SelectedRender)
            {
                ren.material = Bc.MaterialWhite;
            }
        }
    }

    public void Reset(bool yes)
    {
        // Only with yes is the transform put back on the registered slot position; angles and the
        // slot id are reset either way.
        if (yes)
        {
            transform.localPosition = pos;
            transform.localScale = Vector3.one;
            transform.localEulerAngles = Vector3.zero;
        }
        formAngle = 0;
        toAngle = 0f;
        NumberCombinations.Clear();
        NumberCombinations3.Clear();
        id = InitId;
    }
    /// <summary>
    /// 实例化Step的Label
    /// </summary>
    void InstantiateStep(int ebId, int angle, int id, int stepId = -1)
    {
        // The label prefab's first UILabel gets the face letter and the second the turn sign; the
        // StepClick keeps the step number and step id.
        string letterName = BoxBase.GetLetterName(ebId);
        string signName = BoxBase.FindSignName(angle);
        GameObject stepLabel = NGUITools.AddChild(BoxBase.allGT.StepLabels.gameObject, BoxBase.Ac.Prefabs_AiStep.gameObject);
        UILabel[] labels = new UILabel[0];
        labels = stepLabel.GetComponentsInChildren<UILabel>();
        labels[0].text = letterName; labels[1].text = signName;
        StepClick sc = stepLabel.GetComponent<StepClick>();
        sc.myId = id;
        sc.StepId = stepId;
        Vb.AllSc.Add(sc);
        // With a step count of 0 this label is the first step and is stored in BoxBase.FirstStep.
        if (Vb.StepNumber == 0)
        {
            BoxBase.FirstStep = stepLabel.transform;
        }
    }
}
