/*
 * Builds and runs one cube puzzle of size Order in a Unity scene. The wait coroutine started by
 * Start clones myMatrix into myBox, sorts the matrix's textureBase cells into six face arrays, and
 * precomputes for the middle-row and middle-column cells the ring of cells each layer turn sweeps,
 * tagging the layers with codes like "x0". A move string goes through demo(), which reparents the
 * affected pieces under centerPoint; Update eases centerPoint to targetQ, hands the pieces back to
 * myBox and rematches renderers to cell slots by nearest distance. Layouts are saved to and loaded
 * from PlayerPrefs as text, and boxStatu decides what Update stores when RotateNode reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class inscube : MonoBehaviour
{
    /// <summary>
    /// Puzzle size. Start derives code from it: odd sizes keep it, even sizes add one, so the index
    /// arithmetic below always works on an odd grid with a true middle row (Order 4 gives code 5).
    /// </summary>
    public int Order;
    /// <summary>
    /// Play mode. init and normal are chosen by the solved check in click and RestBox, reStart is
    /// set while scrambling, and demo is set while replaying downloaded moves.
    /// </summary>
    public BoxStatu boxStatu = inscube.BoxStatu.init;
    /// <summary>
    /// Renderers taken from the myBox clone in GetComponentsInChildren order; wait pairs them index
    /// by index with rArray, so both must come from identically ordered hierarchies.
    /// </summary>
    public List<Renderer> boxRenderer = new List<Renderer>();
    public string CubeName;
    public Transform Pj_arrow;
    public GameObject myMatrix;
    public GameObject myBox;
    public GameObject midllePoint;
    public GameObject centerPoint;
    public Transform pjc;
    public Material matWhite;
    public Material matBlack;
    /// <summary>
    /// One renderer per piece in the turn in progress, tinted matWhite by demo and set back to
    /// matBlack when the turn ends.
    /// </summary>
    public List<Renderer> cubesRenderer=new List<Renderer>();
    /// <summary>
    /// The other renderers of the turning pieces; when non-empty, changeboxRenderer rematches only
    /// these instead of all of boxRenderer.
    /// </summary>
    public List<Renderer> selectedRenderer=new List<Renderer>();
    /// <summary>
    /// Face cell arrays filled by wait in hierarchy order. They are laid out row by row with code
    /// cells per row, and they must already have a slot for every cell of that face name because
    /// wait only writes into them.
    /// </summary>
    public textureBase[] befArray;
    public textureBase[] bakArray;
    public textureBase[] lefArray;
    public textureBase[] rigArray;
    public textureBase[] topArray;
    public textureBase[] dowArray;
    public List<textureBase[]> allSideArray;
    /// <summary>
    /// Every textureBase under myMatrix; each entry's myRend is the renderer currently occupying
    /// that slot, or null for hidden slots.
    /// </summary>
    public textureBase[] rArray;
    /// <summary>
    /// While non-null, Update turns ArrowButtons (and ArrowButtons1 for NowOtherArrow) toward these
    /// each frame; delectArrow destroys them and clears both.
    /// </summary>
    public Transform NowArrow;
    public Transform NowOtherArrow;
    public Transform ArrowButtons;
    public Transform ArrowButtons1;
    /// <summary>
    /// True from demo() until the frame centerPoint reaches targetQ; demoplay waits on it before
    /// issuing the next move.
    /// </summary>
    public bool isStartRotate=false;
    public textureBase NowTb;
    /// <summary>
    /// One cell per turnable layer and axis; demo finds layers by matching their RotateCode (axis
    /// letter plus layer index).
    /// </summary>
    public List<textureBase> ListRotateTb;
    private int code = 3;
    // Use this for initialization
    void Start ()
    {
        // The button transforms come from the shared GUI holder, which must be ready before this
        // Start runs.
        ArrowButtons=BoxBase.allGT.ArrowButons[0];
        ArrowButtons1=BoxBase.allGT.ArrowButons[1];
        code = Order;
        // Order 2 gives code 3 and Order 3 stays 3; the grid size is rounded up to the next odd
        // number.
        if(Order%2==0)
        {
            code = Order+1;
        }
        // The heavy setup runs in a coroutine so it can yield frames, letting Destroy calls take
        // effect before later steps look at the hierarchy.
        StartCoroutine(wait(myMatrix.GetComponentsInChildren<CubeBase>()));
    }
    // Update is called once per frame
    void Update ()
    {
        if (isStartRotate)
        {
            // Each frame smoothAxis moves fromAngle toward toAngle about AxisPos.
            centerPoint.transform.localRotation = smoothAxis ();
            // Unity's Quaternion equality is approximate, so SmoothDamp only has to get close to
            // the target for the turn to finish.
            if (centerPoint.transform.localRotation == targetQ) {
                int k = cubesRenderer.Count;
                while (k > 0) {
                    k--;
                    Renderer rend = cubesRenderer [k];
                    rend.material = matBlack;
                    // Each piece is handed back to myBox, so the next turn starts from a flat
                    // hierarchy. Because this happens before centerPoint is zeroed, the pieces
                    // keep their turned world pose.
                    Transform cb = rend.transform.parent;
                    cb.parent = myBox.transform;
                }
                centerPoint.transform.localEulerAngles = Vector3.zero;
                // After the pieces have moved, each renderer is reassigned to the cell slot it now
                // sits on.
                changeboxRenderer ();
                // Reset so the next SmoothDampAngle starts again from 0 and turns by a relative
                // amount.
                fromAngle = 0f;
                isStartRotate = false;
                // Counts the remaining turns of a batch; the save and ranking branch below runs
                // only on the turn that brings it to zero.
                RotateNode--;
                if (boxStatu == inscube.BoxStatu.demo) {
                    // Shows the number of turns done: with 30 downloaded steps and RotateNode at
                    // 28, the label reads 2.
                    BoxBase.allGT.UL_Step.text = (Netsteps.Length - RotateNode).ToString ();
                    BoxBase.allGT.UL_StepName.text = "[00ffff]" + BoxBase.NetPlayerName;
                }
                if (RotateNode == 0) {
                    // A finished scramble clears the step history and stores the scrambled layout
                    // as INITSTATE, then falls through to the normal path, which also writes
                    // STATE.
                    if (boxStatu == inscube.BoxStatu.reStart) {
                        PlayerPrefs.SetString (myBox.name + "STEPS", string.Empty);
                        string ss = ChangeStatusave ();
                        PlayerPrefs.SetString (myBox.name + "INITSTATE", ss);
                    } else if (boxStatu == inscube.BoxStatu.demo) {
                        // A replay ends here, before RestBox and the STATE save, so the replayed
                        // result is not stored and ranking is skipped.
                        restList ();
                        BoxBase.allGT.UL_StepName.text = "魔方完成";
                        BoxBase.SetTransVisible (BoxBase.allGT.DemoButton, true);
                        BoxBase.allGT.UL_Stop.text = "返回";
                        return;
                        // 网络演示过了，在这返回。
                    }
                    // RestBox checks whether the puzzle is solved and refreshes the panel; its
                    // result decides whether openRanking records a score.
                    bool isr = RestBox ();
                    string ssa = ChangeStatusave ();
                    PlayerPrefs.SetString (myBox.name + "STATE", ssa);
                    openRanking (isr);
                }
            }
        }
        // Arrow aiming runs every frame whether or not a turn is in progress.
        if(NowArrow!=null)
        {
            arrowControl(NowArrow,ArrowButtons);
        }
        if(NowOtherArrow!=null)
        {
            arrowControl(NowOtherArrow,ArrowButtons1);
        }
    }
    /// <summary>
    /// Records a result only when the puzzle is solved and at least one step is stored. The count
    /// must stay below 80+(Order-2)*80, for example 160 for Order 3, and HIGHT keeps the lowest
    /// count, with 0 meaning no score yet.
    /// </summary>
    private void openRanking(bool b)
    {
        if(!b) return;
        string sss=PlayerPrefs.GetString(myBox.name+"STEPS");
        if(sss.Length==0) return;
        char[]ch={';'};
        string[] step=sss.Split(ch,System.StringSplitOptions.RemoveEmptyEntries);
        bool b2=step.Length < 80 + (Order-2)*80;
        if(b2)
        {
            BoxBase.allGT.RWC.RestWindow(step.Length);
            int best=PlayerPrefs.GetInt(myBox.name+"HIGHT");
            PlayerPrefs.SetInt(myBox.name+"HIGHT",best==0||step.Length<best?step.Length:best);
        }
    }
    /// <summary>
    /// Shows the stored step count, or "Max" once it reaches the same limit used by openRanking. An
    /// empty history splits into no entries and shows 0.
    /// </summary>
    private void restStepText()
    {
        string sss=PlayerPrefs.GetString(myBox.name+"STEPS");
        char[]ch={';'};
        string[] step=sss.Split(ch,System.StringSplitOptions.RemoveEmptyEntries);
        if(step.Length < 80 + (Order-2)*80)
        {
            BoxBase.allGT.UL_Step.text=step.Length.ToString();
        }
        else
        {
            BoxBase.allGT.UL_Step.text="Max";
        }
    }
    private void restList()
    {
        selectedRenderer.Clear();
        cubesRenderer.Clear();
    }
    /// <summary>
    /// Reports true while scrambling, replaying or turning, so callers can refuse input during
    /// those phases.
    /// </summary>
    public bool isReturn()
    {
        if(boxStatu==inscube.BoxStatu.reStart)
        {
            return true;
        }
        else if(boxStatu==inscube.BoxStatu.demo)
        {
            return true;
        }
        else if(isStartRotate)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Runs the solved check one frame later; the boolean result is discarded.
    /// </summary>
    private IEnumerator waitRestedBox()
    {
        yield return null;
        isRestedBox();
    }
    /// <summary>
    /// A face counts as solved when every cell with a renderer has the same material name as cell
    /// 0. Names are compared because each renderer's .material is its own instance. Cells with a
    /// null renderer, such as the hidden middle slots on even sizes, are skipped, but cell 0 must
    /// have one.
    /// </summary>
    private bool isRestedBox()
    {
        Material mat=befArray[0].myRend.material;
        for(int i=1;i<befArray.Length;i++)
        {
            if (befArray[i].myRend==null)
            {
                continue;
            }
            else if(befArray[i].myRend.material.name!=mat.name)
            {
                return false;
            }
        }

        mat=lefArray[0].myRend.material;
        for(int i=1;i<lefArray.Length;i++)
        {
            if (lefArray[i].myRend == null)
            {
                continue;
            }
            else if(lefArray[i].myRend.material.name!=mat.name)
            {
                return false;
            }
        }

        mat=bakArray[0].myRend.material;
        for(int i=1;i<bakArray.Length;i++)
        {
            if (bakArray[i].myRend==null)
            {
                continue;
            }
            else if(bakArray[i].myRend.material.name!=mat.name)
            {
                return false;
            }
        }

        mat=rigArray[0].myRend.material;
        for(int i=1;i<rigArray.Length;i++)
        {
            if(rigArray[i].myRend==null)
            {
                continue;
            }
            else if(rigArray[i].myRend.material.name!=mat.name)
            {
                return false;
            }
        }

        mat=topArray[0].myRend.material;
        for(int i=1;i<topArray.Length;i++)
        {
            if(topArray[i].myRend==null)
            {
                continue;
            }
            else if(topArray[i].myRend.material.name!=mat.name)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Snaps each Euler component to a quarter turn: 89.7 truncates to 89 and becomes 90, 270
    /// becomes -90, and values at or below 45 or at 315 and above become 0.
    /// </summary>
    private Vector3 intlocalEulerAngles(Vector3 v)
    {
        float[] f=new float[3];
        float[] i=new float[]{v.x,v.y,v.z};
        for(int k=0;k<3;k++)
        {
            float currY =0;
            int ii = (int)i[k];
            // Adding 360 before the modulo maps small negative angles into range, for example -90
            // becomes 270.
            ii = (ii + 360) % 360;
            if (ii > 225 && ii < 315)
            {
                currY = -90;
            }
            else if (ii > 135 && ii <= 225)
            {
                currY = 180;
            }
            else if (ii > 45 && ii <= 135)
            {
                currY = 90;
            }
            f[k]=currY;
        }
        return new Vector3(f[0],f[1],f[2]);
    }
    #region 保存状态
    /// <summary>
    /// Serialises every child of myBox as name~x,y,z,rx,ry,rz,; in grid units and quarter turns. A
    /// piece "7" at (51,-51,0) with rotation (0,90,0) gives "7~1,-1,0,0,1,0,;".
    /// </summary>
    private string ChangeStatusave()
    {
        string ss=string.Empty;
        foreach(Transform t in myBox.transform)
        {
            Vector3 pos=t.localPosition;
            Vector3 rot=t.localEulerAngles;
            ss+=t.name+"~"+changePos(pos)+changeRot(rot)+";";
        }
        return ss;
    }
    /// <summary>
    /// Removes both arrows, hides the buttons by zero scale, and clears the per-slot totals.
    /// </summary>
    public void delectArrow()
    {
        if(NowArrow!=null)
        {
            Destroy(NowArrow.gameObject);
        }
        if(NowOtherArrow!=null)
        {
            Destroy(NowOtherArrow.gameObject);
        }
        NowArrow=null;
        NowOtherArrow=null;
        if(ArrowButtons!=null)
        {
            ArrowButtons.localScale=Vector3.zero;
        }
        if(ArrowButtons1!=null)
        {
            ArrowButtons1.localScale=Vector3.zero;
        }
        restRarray();
    }
    /// <summary>
    /// Turns every renderer of the current turn back to matBlack without ending the turn.
    /// </summary>
    public void RestRenderer()
    {
        int i=cubesRenderer.Count;
        while (i > 0)
        {
            i--;
            Renderer rend=cubesRenderer[i];
            rend.material=matBlack;
        }
    }
    /// <summary>
    /// Reverses ChangeStatusave: grid units are multiplied by 51 and quarter turns by 90. A
    /// repeated piece name makes Hashtable.Add throw, and a child missing from the string yields a
    /// null value that fails at Split. An empty string changes nothing.
    /// </summary>
    public void Load(string statu)
    {
        if(statu==string.Empty) return;
        restList();
        char[] ch={';'};
        string[] xxx=statu.Split(ch,System.StringSplitOptions.RemoveEmptyEntries);
        Hashtable hash=new Hashtable();
        foreach(string ddd in xxx)
        {
            string[] kvv=ddd.Split('~');
            string k=kvv[0];
            string ssskkk=kvv[1];
            hash.Add(k,ssskkk);
        }

        foreach(Transform t in myBox.transform)
        {
            string key=t.name;
            string value=(string)hash[key];
            string[] pr=value.Split(',');
            string[] pos=new string[]{pr[0],pr[1],pr[2]};
            string[] rot=new string[]{pr[3],pr[4],pr[5]};
            t.localPosition=changeToVector3(pos,51);
            t.localEulerAngles=changeToVector3(rot,90);
        }
        changeboxRenderer();
    }
    /// <summary>
    /// Integer division truncates toward zero, so a coordinate of 101.9 is cast to 101 and saved as
    /// 1, while 50.9 is saved as 0; positions must lie near multiples of 51.
    /// </summary>
    private string changePos(Vector3 p)
    {
        string s=string.Empty;
        int[] ps=new int[]{(int)p.x,(int)p.y,(int)p.z};
        foreach(int n in ps)
        {
            int cc=n/51;
            s+=cc+",";
        }
        return s;
    }
    private string changeRot(Vector3 r)
    {
        string s=string.Empty;
        int[] ps=new int[]{Mathf.RoundToInt(r.x),Mathf.RoundToInt(r.y),Mathf.RoundToInt(r.z)};
        foreach(int n in ps)
        {
            // 270 degrees (or 269.99998 as read back) is saved as 3, and 90 as 1.
            int cc=n/90;
            s+=cc+",";
        }
        return s;
    }
    /// <summary>
    /// Takes up to three integer strings and scales each by unit into the matching Vector3
    /// component.
    /// </summary>
    private Vector3 changeToVector3(string[] r,int unit)
    {
        Vector3 s=Vector3.zero;
        for(int i=0;i<r.Length;i++)
        {
            string n=r[i];
            s[i]=int.Parse(n)*unit;
        }
        return s;
    }
    /// <summary>
    /// Each renderer greedily claims the nearest slot not yet claimed this pass, so earlier
    /// renderers in the list win ties. Its piece, three levels up, is then snapped to the slot's
    /// parent position and to quarter-turn rotation. Renderers on layer 17 are skipped.
    /// </summary>
    public void changeboxRenderer()
    {
        List<Renderer> boxRe=selectedRenderer.Count==0?boxRenderer:selectedRenderer;
        foreach(Renderer b in boxRe)
        {
            if(b.gameObject.layer==17)
            {
                continue;
            }
            textureBase t=getMinDistance(b);
            if(t!=null)
            { 
                t.myRend=b;
                t.isChanged=true;
                b.transform.parent.parent.parent.localPosition=t.myCbTran.localPosition;
                b.transform.parent.parent.parent.localEulerAngles=intlocalEulerAngles(b.transform.parent.parent.parent.localEulerAngles);
            }
            else
            {
                Debug.LogError("this is Error =="+b.transform.parent.parent.parent);
            }
        }
        // Clears the claim flags so the next rematch can use every slot again.
        foreach(textureBase t in rArray)
        {
            t.isChanged=false;
            t.total=0;
        }
    }
    private void restRarray()
    {
        foreach(textureBase t in rArray)
        {
            t.total=0;
        }
    }
    /// <summary>
    /// Only slots that still have a renderer and are not yet claimed are candidates; null is
    /// returned when none remain, which changeboxRenderer logs.
    /// </summary>
    private textureBase getMinDistance(Renderer r)
    {
        textureBase tb=null;
        float ff=float.PositiveInfinity;
        foreach(textureBase t in rArray)
        {
            if(t.myRend!=null&&!t.isChanged)
            {
                float f=Vector3.Distance(t.transform.position,r.transform.position);
                if(f<ff)
                {
                    ff=f;
                    tb=t;
                }
            }
        }
        return tb;
    }
    #endregion

    /// <summary>
    /// Maps size to a step figure: for example 2 gives 20 and 5 gives 120; sizes outside 2 to 9 get
    /// 40.
    /// </summary>
    private int minStep(int order)
    {
        int kk=40;
        if(order==2)
        {
            kk=20;
        }
        else if(order==3)
        {
            kk=160;
        }
        else if(order==4)
        {
            kk=80;
        }
        else if(order==5)
        {
            kk=120;
        }
        else if(order==6)
        {
            kk=160;
        }
        else if(order==7)
        {
            kk=200;
        }
        else if(order==8)
        {
            kk=240;
        }
        else if(order==9)
        {
            kk=280;
        }
        return kk;
    }

    /// <summary>
    /// Sizes below 4 are always open. Larger sizes open if the next smaller size has a nonzero
    /// MHIGHT record (for example "4MHIGHT" for Order 5) or this box's BUYED flag is "T".
    /// </summary>
    private bool isContiue()
    {
        if(Order<4) return true;
        
        int hh=PlayerPrefs.GetInt((Order-1).ToString()+"MHIGHT");
        if(hh!=0) return true;
        
        string b=PlayerPrefs.GetString(myBox.name+"BUYED");
        if(b=="T") return true;
        
        return false;
    }
    
    /// <summary>
    /// Ignored while the GUI is animating, outside the selection state, or while menu 2 is away
    /// from its start position. A locked size shows the purchase window instead of opening the
    /// puzzle.
    /// </summary>
    public void click()
    {
        AllGuiTran t=BoxBase.allGT;
        if(BoxBase.GuiIsMoving) return;
        if(BoxBase.Ac.selectState!=AnimationControl.SelectState.Selelct)
        {
            return;
        }
        if(t.MenuList[2].pos!=t.MenuList[2].InitTarget) return;
        if(!isContiue())
        {
            BoxBase.isShowWindow=true;
            t.BuyMWindow.localPosition=Vector3.zero;
            t.BuyMex.text="你需要花费[ff0000]10元[ffffff]购买此魔方 [ffff00]谢谢支持！\n[00ffff]你也可以尝试正确复位一次" + (Order-1).ToString() + "M魔方，此魔方将自动解锁。";
            return;
        }
        
        string blockinfo=PlayerPrefs.GetString(myBox.name+"STATE");
        // Restores the saved layout before the solved check so the status reflects it.
        Load(blockinfo);
        t.UL_Hight.text=PlayerPrefs.GetInt(myBox.name+"HIGHT").ToString();
        BoxBase.SetTransVisible(t.SelectTran,true);
        bool b=isRestedBox();
        // A solved layout is init and shows the restart button; any other layout is normal and
        // hides it.
        boxStatu=b?inscube.BoxStatu.init:inscube.BoxStatu.normal;
        t.button_reStart.localScale=b?Vector3.one:Vector3.zero;
        BoxBase.allGT.Ex_reStart.text=PlayerPrefs.GetInt(myBox.name+"HIGHT")==0 && b ? "模拟实体魔方[ff0000],一但打乱，除非手动复原，否则将永远无法复位。\n[ffff00]确定打乱？" : "";
        restStepText();
        BoxBase.Ac.IconCamera.enabled=false;
        BoxBase.Ac.selectState=AnimationControl.SelectState.Normal;
        BoxBase.Ac.IvCamera.gameObject.SetActive(true);
        t.MenuList[0].isShowAI=false;
        t.MenuList[1].isShowAI=false;
        MenuControl m=t.MenuList[0];
        m.UpOrDown=true;
        m.Speed=1000;
        m=t.MenuList[2];
        m.UpOrDown=true;
        m.Speed=1000;
        t.UL_CublName.alpha=0f;
        BoxBase.allGT.UL_demoText.alpha=0f;
        foreach(Transform tt in t.LocatorTextures)
        {
            tt.gameObject.SetActive(true);
        }
        t.RotateLock.gameObject.SetActive(true);
        t.SliderSpeed.gameObject.SetActive(true);
        t.Slider.gameObject.SetActive(true);
        t.Checkbox_r.gameObject.SetActive(true);
    }
    private void OnClick()
    {
        click();
    }
    
    /// <summary>
    /// Re-shows the middle pieces hidden during scrambles or replays, then re-evaluates solved
    /// state and the panel. It clears the turn lists and returns whether the puzzle is solved.
    /// </summary>
    public bool RestBox()
    {
        if(midllePoint!=null)
        {
            midllePoint.SetActive(true);
        }
        bool b=isRestedBox();
        boxStatu=b?inscube.BoxStatu.init:inscube.BoxStatu.normal;
        BoxBase.SetTransVisible(BoxBase.allGT.SelectTran,true);
        BoxBase.allGT.button_reStart.localScale=b?Vector3.one:Vector3.zero;
        BoxBase.allGT.Ex_reStart.text=PlayerPrefs.GetInt(myBox.name+"HIGHT")==0 && b ? "模拟实体魔方[ff0000],一但打乱，除非手动复原，否则将永远无法复位。\n[ffff00]确定打乱？" : "";
        restStepText();
        restList();
        return b;
    }

    #region Arrow
    /// <summary>
    /// Projects three child points of the arrow to screen space and rotates the button about its z
    /// axis to match the on-screen direction from the intersection point toward point r. The signs
    /// of r relative to a vertical and a horizontal line through c pick the quadrant, and the frame
    /// is skipped if either is 0.
    /// </summary>
    private void arrowControl(Transform nowArrow,Transform arrowBut)
    {
        Transform axis_r=nowArrow.GetChild(0).GetChild(1);
        Transform axis_o=nowArrow.GetChild(0).GetChild(0);
        Transform axis_c=nowArrow.GetChild(0).GetChild(2);
        Vector2 axis_rs=BoxBase.Ac.MainCamera.WorldToScreenPoint(axis_r.position);
        Vector2 axis_os=BoxBase.Ac.MainCamera.WorldToScreenPoint(axis_o.position);
        Vector2 axis_cs=BoxBase.Ac.MainCamera.WorldToScreenPoint(axis_c.position);
        
        Vector2 axis_ii=BoxBase.GetIntersection(axis_rs,axis_os,Vector2.zero,Vector2.up);
        int qqq=BoxBase.JudgePointToLine(axis_cs,axis_cs+new Vector2(0f,1f),axis_rs);
        int www=BoxBase.JudgePointToLine(axis_cs,axis_cs+new Vector2(1f,0f),axis_rs);
        if(qqq==0||www==0) return;
        float    fff=BoxBase.Get2LineAngle(axis_ii,axis_rs,Vector2.up);
        fff=fff*qqq;
        // Quadrant corrections; for example qqq=-1, www=-1 and a signed angle of -30 give
        // -(180-30) = -150.
        if(qqq==-1&&www==1)
        {
            if(fff<-45) fff=-(180+fff);
        }
        else if(qqq==-1&&www==-1)
        {
            fff=-(180+fff);
        }
        else if(qqq==1&&www==-1)
        {
            if(fff<90) fff=180-fff;
        }
        arrowBut.localEulerAngles=(Vector3.forward*fff);
    }
    #endregion
    #region 旋转魔方
    private float fromAngle;
    private float Velocity;
    /// <summary>
    /// With smooth at 0, as set by reStart, SmoothDampAngle uses Unity's minimum smoothing time, so
    /// each turn completes almost at once.
    /// </summary>
    private Quaternion smoothAxis()
    {
        Quaternion q = Quaternion.identity;
        fromAngle = Mathf.SmoothDampAngle(fromAngle, toAngle, ref Velocity, smooth);
        Vector3 vvv=fromAngle * AxisPos;
        q = Quaternion.Euler(vvv);
        return q;
    }
    /// <summary>
    /// Turns left in the current batch; reStart sets 50 and StartNetDemoPlay sets the downloaded
    /// step count.
    /// </summary>
    public int RotateNode=1;
    #endregion
    /// <summary>
    /// Scrambles with 50 random moves at instant speed. It hides the middle pieces and sets
    /// RotateNode so Update stores the result as INITSTATE when the last move ends.
    /// </summary>
    public void reStart()
    {
        BoxBase.allGT.UL_Step.text="0";
        string[] ii=new string[50];
        for(int i=0;i<50;i++)
        {
            ii [i] = RangeRotateLayer ();
        }
        boxStatu=BoxStatu.reStart;
        smooth=0f;
        RotateNode=50;
        if(midllePoint!=null)
        {
            midllePoint.SetActive(false);
        }
        StartDemoPlay(ii);
    }

    /// <summary>
    /// Each yield lets the Destroy calls of the previous step complete before the hierarchy is read
    /// again.
    /// </summary>
    private IEnumerator wait(CubeBase[] Carray)
    {
        yield return null;
        int i=Carray.Length;
        while(i>0)
        {
            i--;
            CubeBase cb=Carray[i];
            // Pieces are renamed to their index before cloning, so myMatrix and myBox share names,
            // which serve as the keys in saved layouts.
            cb.transform.name=i.ToString();
            if(cb.transform.childCount==1)
            {
                Destroy(cb.gameObject);
            }
        }
        int k=Order%2==0?Order:code;
        // Scale keeps large puzzles the size of a 3-grid: Order 5 gives 3/5 = 0.6 and Order 4
        // gives 0.75, while sizes up to 3 stay at 1.
        float size=(1f/k)/0.33333334f;
        size=Order<=3?1f:size;
        this.transform.localScale=(Vector3.one)*size;
        this.transform.localEulerAngles=new Vector3(-26f,42f,-22f);
        yield return null;
        myBox=Instantiate(myMatrix) as GameObject;
        myBox.transform.parent=this.transform;
        myBox.transform.localEulerAngles=Vector3.zero;
        myBox.transform.localPosition=Vector3.zero;
        myBox.transform.localScale=Vector3.one;
        myBox.name=this.transform.name;
        
        // The clone's textureBase components are used only to collect renderers and are then
        // removed, so only myMatrix keeps the cell logic.
        textureBase[] garray=myBox.GetComponentsInChildren<textureBase>();
        boxRenderer.Clear();
        foreach(textureBase t in garray)
        {
            boxRenderer.Add(t.transform.GetComponentInChildren<Renderer>());
        }
        i=garray.Length;
        while(i>0)
        {
            i--;
            Destroy(garray[i]);
        }
        ThisIsClone[] tarray=myMatrix.GetComponentsInChildren<ThisIsClone>();
        i=tarray.Length;
        while(i>0)
        {
            i--;
            Destroy(tarray[i].gameObject);
        }
        thisiscube[] cubearray=myMatrix.GetComponentsInChildren<thisiscube>();
        i=cubearray.Length;
        while(i>0)
        {
            i--;
            Destroy(cubearray[i].gameObject);
        }
        yield return null;
        // Cells are grouped by object name, and Tid records each cell's index within its face.
        textureBase[] matrixStickers =myMatrix.transform.GetComponentsInChildren<textureBase>();
        int tid=0;
        foreach(textureBase t in matrixStickers)
        {
            if(t.transform.name=="before")
            {
                t.Tid=tid;
                befArray[tid]= t;
                tid++;
            }
        }
        tid=0;
        foreach(textureBase t in matrixStickers)
        {
            if(t.transform.name=="back")
            {
                t.Tid=tid;
                bakArray[tid]= t;
                tid++;
            }
        }
        tid=0;
        foreach(textureBase t in matrixStickers)
        {
            if(t.transform.name=="left")
            {
                t.Tid=tid;
                lefArray[tid]= t;
                tid++;
            }
        }
        tid=0;
        foreach(textureBase t in matrixStickers)
        {
            if(t.transform.name=="right")
            {
                t.Tid=tid;
                rigArray[tid]= t;
                tid++;
            }
        }
        tid=0;
        foreach(textureBase t in matrixStickers)
        {
            if(t.transform.name=="top")
            {
                t.Tid=tid;
                topArray[tid]= t;
                tid++;
            }
        }
        tid=0;
        foreach(textureBase t in matrixStickers)
        {
            if(t.transform.name=="down")
            {
                t.Tid=tid;
                dowArray[tid]= t;
                tid++;
            }
        }
        allSideArray=new List<textureBase[]>();
        allSideArray.Add(befArray);
        allSideArray.Add(bakArray);
        allSideArray.Add(lefArray);
        allSideArray.Add(rigArray);
        allSideArray.Add(topArray);
        allSideArray.Add(dowArray);
        textureBase[] refSide=new textureBase[0];

        ListRotateTb=new List<textureBase>();
        // j is the first cell of the middle row (code/2*code; with code 5 that is 10, covering
        // cells 10 to 14). Middle-row cells on every face get colliders, and before and right
        // cells get the x and y layer codes.
        int j=code /2*code;
        Vector3 colSize = Order % 2 == 0 ? new Vector3(70f, 70f, 1f) : new Vector3(98f, 98f, 1f);
        int index=0;
        i=j;
        while (i<j + code)
        {
            GameObject objbf = befArray[i].gameObject;
            BoxCollider bctbf = objbf.AddComponent<BoxCollider>();
            textureBase tbbf = objbf.GetComponent<textureBase>();
            tbbf.isMidlle=true;
            tbbf.RotateCode = "x" + index.ToString();
            tbbf.LayerIndex = index;
            ListRotateTb.Add(tbbf);
            bctbf.size = colSize;

            GameObject objbk = bakArray[i].gameObject;
            BoxCollider bctbk = objbk.AddComponent<BoxCollider>();
            textureBase tbbk = objbk.GetComponent<textureBase>();
            tbbk.isMidlle=true;
            tbbk.LayerIndex = index;
            bctbk.size = colSize;
            
            GameObject objle = lefArray[i].gameObject;
            BoxCollider bctle = objle.AddComponent<BoxCollider>();
            textureBase tble = objle.GetComponent<textureBase>();
            tble.isMidlle=true;
            tble.LayerIndex = index;
            bctle.size = colSize;
            
            GameObject objri = rigArray[i].gameObject;
            BoxCollider bctri = objri.AddComponent<BoxCollider>();
            textureBase tbri = objri.GetComponent<textureBase>();
            tbri.isMidlle=true;
            tbri.RotateCode = "y" + index.ToString();
            tbri.LayerIndex = index;
            ListRotateTb.Add(tbri);
            bctri.size = colSize;
            
            GameObject objto = topArray[i].gameObject;
            BoxCollider bctto = objto.AddComponent<BoxCollider>();
            textureBase tbto = objto.GetComponent<textureBase>();
            tbto.isMidlle=true;
            tbto.LayerIndex = index;
            bctto.size = colSize;
            
            GameObject objdo = dowArray[i].gameObject;
            BoxCollider bctdo = objdo.AddComponent<BoxCollider>();
            textureBase tbdo = objdo.GetComponent<textureBase>();
            tbdo.isMidlle=true;
            tbdo.LayerIndex = index;
            bctdo.size = colSize;
            index++;
            i++;
        }
        // Indices of the middle row, shared by reference as xArray by every cell set below.
        int[] axisArray=new int[code];
        i=0;
        while(i<code)
        {
            axisArray[i]=i+j;
            i++;
        }
        i=0;
        // For each middle-row cell on before, back, top and down, getxAxis builds its turning ring
        // and reports the whole side face to carry along: left for the first layer, right for the
        // last.
        while(i<code)
        {
            textureBase t=befArray[i+j];
            t.xAxis=getxAxis(t.Tid,i,ref refSide);
            t.center=refSide;
            t.xArray=axisArray;
            t=bakArray[i+j];
            t.xAxis=getxAxis(t.Tid,i,ref refSide);
            t.center=refSide;
            t.xArray=axisArray;
            t=topArray[i+j];
            t.xAxis=getxAxis(t.Tid,i,ref refSide);
            t.center=refSide;
            t.xArray=axisArray;
            t=dowArray[i+j];
            t.xAxis=getxAxis(t.Tid,i,ref refSide);
            t.center=refSide;
            t.xArray=axisArray;
            i++;
        }
        // Same setup for the middle column: j starts at code/2 and steps by code, giving 2, 7, 12,
        // 17, 22 for code 5. Top cells get the z layer codes.
        j=code /2;
        index=0;
        i=0;
        while (i < code)
        {
            GameObject objbf=befArray[j].gameObject;
            BoxCollider bctbf=objbf.AddComponent<BoxCollider>();
            textureBase tbbf=objbf.GetComponent<textureBase>();
            tbbf.isMidlle=true;
            tbbf.LayerIndex = index;
            bctbf.size=colSize;
            
            GameObject objbk=bakArray[j].gameObject;
            BoxCollider bctbk=objbk.AddComponent<BoxCollider>();
            textureBase tbbk=objbk.GetComponent<textureBase>();
            tbbk.isMidlle=true;
            tbbk.LayerIndex = index;
            bctbk.size=colSize;
            
            GameObject objle=lefArray[j].gameObject;
            BoxCollider bctle=objle.AddComponent<BoxCollider>();
            textureBase tble=objle.GetComponent<textureBase>();
            tble.isMidlle=true;
            tble.LayerIndex = index;
            bctle.size=colSize;
            
            GameObject objri=rigArray[j].gameObject;
            BoxCollider bctri=objri.AddComponent<BoxCollider>();
            textureBase tbri=objri.GetComponent<textureBase>();
            tbri.isMidlle=true;
            tbri.LayerIndex = index;
            bctri.size=colSize;
            
            GameObject objto=topArray[j].gameObject;
            BoxCollider bctto=objto.AddComponent<BoxCollider>();
            textureBase tbto=objto.GetComponent<textureBase>();
            tbto.isMidlle=true;
            tbto.RotateCode = "z" + index.ToString();
            tbto.LayerIndex = index;
            ListRotateTb.Add(tbto);
            bctto.size=colSize;
            
            GameObject objdo=dowArray[j].gameObject;
            BoxCollider bctdo=objdo.AddComponent<BoxCollider>();
            textureBase tbdo=objdo.GetComponent<textureBase>();
            tbdo.isMidlle=true;
            tbdo.LayerIndex = index;
            bctdo.size=colSize;
            j +=code;
            index++;
            i++;
        }

        j=code /2;
        axisArray=new int[code];
        i=0;
        while(i<code)
        {
            axisArray[i]=j;
            j +=code;
            i++;
        }
        j=code /2;
        i=0;
        while(i<code)
        {
            textureBase t=topArray[j];
            t.zAxis=getzAxis(t.Tid,i,ref refSide);
            t.center=refSide;
            t.zArray=axisArray;
            t=rigArray[j];
            t.zAxis=getzAxis(t.Tid,i,ref refSide);
            t.center=refSide;
            t.zArray=axisArray;
            t=dowArray[j];
            t.zAxis=getzAxis(t.Tid,i,ref refSide);
            t.center=refSide;
            t.zArray=axisArray;
            t=lefArray[j];
            t.zAxis=getzAxis(t.Tid,i,ref refSide);
            t.center=refSide;
            t.zArray=axisArray;
            j +=code;
            i++;
        }
        j=code /2;
        axisArray=new int[code];
        i=0;
        while(i<code)
        {
            axisArray[i]=j;
            j +=code;
            i++;
        }
        j=code /2;
        i=0;
        while(i<code)
        {
            textureBase t=befArray[j];
            t.yAxis=getyAxisForBefore(t.Tid,i,ref refSide);
            t.center=refSide;
            t.yArray=axisArray;
            t=bakArray[j];
            t.yAxis=getyAxisForBefore(t.Tid,i,ref refSide);
            t.center=refSide;
            t.yArray=axisArray;
            j +=code;
            i++;
        }
        axisArray=new int[code];
        j=code/2*code;
        i=0;
        while(i<code)
        {
            axisArray[i]=j;
            j++;
            i++;
        }
        j=code/2*code;
        i=0;
        while(i<code)
        {
            textureBase t=rigArray[j];
            t.yAxis=getyAxisForLeft(t.Tid,i,ref refSide);
            t.center=refSide;
            t.yArray=axisArray;
            t=lefArray[j];
            t.yAxis=getyAxisForLeft(t.Tid,i,ref refSide);
            t.center=refSide;
            t.yArray=axisArray;
            j++;
            i++;
        }
        yield return null;
        // Pairs each matrix slot with the renderer at the same index from the clone, whose
        // hierarchy it mirrors.
        rArray=myMatrix.GetComponentsInChildren<textureBase>();
        i=garray.Length;
        while (i > 0)
        {
            i--;
            rArray [i].myRend=boxRenderer[i];
            rArray [i].myinscube=this;
            rArray[i].myCbTran=rArray[i].transform.parent;
        }
        // An empty pivot at the puzzle's local origin; demo parents turning pieces to it.
        centerPoint=new GameObject();
        centerPoint.transform.parent=this.transform;
        centerPoint.transform.localEulerAngles=Vector3.zero;
        centerPoint.transform.localPosition=Vector3.zero;
        centerPoint.transform.localScale=Vector3.one;
        centerPoint.name="Point";
        yield return null;
        // Cells whose getArrayCode() returns more than one character are flagged as side centers.
        foreach(textureBase tb in rArray)
        {
            if(tb.getArrayCode().Length>1)
            {
                tb.isSideCenter=true;
            }
        }
        float f=Order%2==0?Order:code;
        BoxCollider col=this.gameObject.AddComponent<BoxCollider>();
        // Body collider edge is grid size times 100 minus 20, for example 280 for Order 3.
        float s=f*100f-20f;
        col.size=new Vector3(s,s,s);
        if(Order % 2 == 0)
        {
            evenNumbers();
        }
            yield return null;
    }
    /// <summary>
    /// index is a middle-row cell. hh is the column through it, from index-code*(code/2) in steps
    /// of code; with code 5 and index 12 that is 2, 7, 12, 17, 22. The ring lists before, top, back
    /// and down in that order, 4*code entries.
    /// </summary>
    private textureBase[] getxAxis(int index,int c,ref textureBase[] side)
    {	
        textureBase[] rt=new textureBase[code*4];
        int[] hh=new int[code];
        int r=-code *(code /2);
        for(int i=0;i < code;i++)
        {
            hh[i]=index + r;
            r +=code;
        }
        r=0;
        for(int i=0;i<code;i++)
        {
            textureBase tb=befArray[hh[i]];
            rt[r+i]=tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=topArray[hh[i]];
            rt[r+i]= tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=bakArray[hh[i]];
            rt[r+i]= tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=dowArray[hh[i]];
            rt[r+i]= tb;
        }
        side=new textureBase[0];
        if(c==0)
        {
            side=lefArray;
        }else if(c==code-1)
        {
            side=rigArray;
        }
        return rt;
    }
    /// <summary>
    /// hh is the row containing index, from index-code/2 upward; with code 5 and index 7 that is 5
    /// to 9. The ring lists top, right, down and left, and the side face is before for the first
    /// layer and back for the last.
    /// </summary>
    private textureBase[] getzAxis(int index,int c,ref textureBase[] side)
    {
        textureBase[] rt=new textureBase[code*4];
        int[] hh=new int[code];
        int r=-code /2;
        for(int i=0;i < code;i++)
        {
            hh[i]=index + r;
            r++;
        }
        r=0;
        for(int i=0;i<code;i++)
        {
            textureBase tb=topArray[hh[i]];
            rt[r+i]= tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=rigArray[hh[i]];
            rt[r+i]= tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=dowArray[hh[i]];
            rt[r+i]= tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=lefArray[hh[i]];
            rt[r+i]= tb;
        }
        side=new textureBase[0];
        if(c==0)
        {
            side=befArray;
        }else if(c==code-1)
        {
            side=bakArray;
        }
        return rt;
    }
    /// <summary>
    /// The row around index is read on before and back. Then index is remapped to the matching
    /// column of right and left: with code 5, index 7 (row 1) becomes (12-7)/5*4+7 = 11, giving
    /// column 1, 6, 11, 16, 21.
    /// </summary>
    private textureBase[] getyAxisForBefore(int index,int c,ref textureBase[] side)
    {
        textureBase[] rt=new textureBase[code*4];
        int[] hh=new int[code];
        int r=-code /2;
        for(int i=0;i < code;i++)
        {
            hh[i]=index + r;
            r++;
        }
        r=0;
        for(int i=0;i<code;i++)
        {
            textureBase tb=befArray[hh[i]];
            rt[r+i]= tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=bakArray[hh[i]];
            rt[r+i]= tb;
        }
        index = (code * code / 2 - index) / code * (code - 1) + index;
        hh=new int[code];
        int l = -code * (code / 2);
        for (int i = 0; i < code; i++)
        {
            hh[i] = index + l;
            l += code;
        }
        r += code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=rigArray[hh[i]];
            rt[r+i]= tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=lefArray[hh[i]];
            rt[r+i]= tb;
        }
        side=new textureBase[0];
        if(c==0)
        {
            side=dowArray;
        }else if(c==code-1)
        {
            side=topArray;
        }
        return rt;
    }
    /// <summary>
    /// The column through index is read on right and left. Then index is remapped to the matching
    /// row of before and back: with code 5, index 11 becomes 11-(12-11)*4 = 7, giving row 5 to 9.
    /// </summary>
    private textureBase[] getyAxisForLeft(int index,int c,ref textureBase[] side)
    {
        textureBase[] rt=new textureBase[code*4];
        int[] hh=new int[code];
        int r=-code *(code /2);
        for(int i=0;i < code;i++)
        {
            hh[i]=index + r;
            r +=code;
        }
        r=0;
        for(int i=0;i<code;i++)
        {
            textureBase tb=rigArray[hh[i]];
            rt[r+i]=tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=lefArray[hh[i]];
            rt[r+i]=tb;
        }
        index -= (code * code / 2 - index) * (code - 1);
        hh=new int[code];
        int l = -code / 2;
        for (int i = 0; i < code; i++)
        {
            hh[i] = index + l;
            l ++;
        }
        r += code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=befArray[hh[i]];
            rt[r+i]=tb;
        }
        r+=code;
        for(int i=0;i<code;i++)
        {
            textureBase tb=bakArray[hh[i]];
            rt[r+i]=tb;
        }
        side=new textureBase[0];
        if(c==0)
        {
            side=dowArray;
        }else if(c==code-1)
        {
            side=topArray;
        }
        return rt;
    }

    /// <summary>
    /// Marks a pair of cells when one cell's renderer bounds contain the other's position, skipping
    /// cells already marked.
    /// </summary>
    private void iskkk(textureBase[] array,int index)
    {
        for(int i=0;i<array.Length;i++)
        {
            if(i!=index)
            {
                if(array[i].isDestroy==false)
                {
                    textureBase cb=array[i];
                    textureBase cc=array[index];
                    Bounds b =cc.myRend.bounds;
                    if(b.Contains(cb.transform.position))
                    {
                        cb.isDestroy=cc.isDestroy=true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Smoothing time per turn: 0 when scrambling, and 0.05 plus 0.2 times the speed slider in
    /// replays.
    /// </summary>
    public float smooth=0.1f;
    public float toAngle=90f;
    /// <summary>
    /// Unit axis of the current turn: x maps to right, y to up, and anything else to back.
    /// </summary>
    public Vector3 AxisPos;
    public Quaternion targetQ;
    
    /// <summary>
    /// Needs Netsteps from LoadCubeStatusFromJson first; it sets the countdown to the downloaded
    /// move count and starts the replay.
    /// </summary>
    public void StartNetDemoPlay()
    {
        smooth=0.05f+BoxBase.allGT.Ui_Sd.value*0.2f;
        RotateNode=Netsteps.Length;
        if(midllePoint!=null)
        {
            midllePoint.SetActive(false);
        }
        boxStatu=BoxStatu.demo;
        BoxBase.allGT.UL_Step.text="0";
        BoxBase.allGT.UL_StepName.text="[00ffff]"+BoxBase.NetPlayerName;
        isPlay=true;
        StartCoroutine(demoplay(Netsteps));
    }
    /// <summary>
    /// Clearing this stops demoplay before its next move; the turn already running still finishes.
    /// </summary>
    public bool isPlay;
    public bool isDownloaded;
    public void StartDemoPlay(string[] steps)
    {
        isPlay=true;
        StartCoroutine(demoplay(steps));
    }

    /// <summary>
    /// Plays one move at a time and waits until Update ends each turn. Scrambles play silently, and
    /// replays re-read the speed slider before every move.
    /// </summary>
    private IEnumerator demoplay(string[] steps)
    {
        yield return null;
        int i=0;
        while(isPlay&&i<steps.Length)
        {
            if (boxStatu != inscube.BoxStatu.reStart)
            {
                NGUITools.PlaySound(BoxBase.Ac.S_Rotation,1f,1f);
            }
            if(boxStatu==inscube.BoxStatu.demo)
            {
                smooth=0.05f+BoxBase.allGT.Ui_Sd.value*0.2f;
            }
            
            demo(steps[i]);
            while(isStartRotate)
            {
                yield return null;
            }
            i++;
        }
    }

    /// <summary>
    /// 旋转特定轴的层面
    /// </summary>
    /// <param name="code">轴.层序号.方向符号</param>
    public void demo(string code)
    {
        // Format is axis.layer[.layer...].sign, so "x.0.1.'" turns layers x0 and x1 together.
        // Every field between the first and last is taken as a layer.
        cubesRenderer.Clear();
        string[] sss=code.Split('.');
        List<textureBase> ltt=new List<textureBase>();
        string asac=sss[0];
        int angle=BoxBase.GetSignNameToAngle(sss[sss.Length-1]);
        string[] layers=new string[sss.Length-2];
        for(int i=1;i<sss.Length-1;i++)
        {
            layers[i-1]=sss[i];
        }
        List<textureBase> rotateTbs=new List<textureBase>();
        foreach(string layer in layers)
        {
            foreach(textureBase tb in ListRotateTb)
            {
                if(tb.RotateCode==asac+layer)
                {
                    rotateTbs.Add(tb);
                }
            }
        }
        // Gathers each layer's ring, plus the whole side face for outer layers; side cells are
        // added only once.
        foreach(textureBase tb in rotateTbs)
        {
            textureBase[] tbb=selectTbArray(tb,sss[0]);
            foreach(textureBase tb1 in tbb)
            {
                ltt.Add(tb1);
            }
            foreach(textureBase tb1 in tb.center)
            {
                if(!ltt.Contains(tb1))
                {
                    ltt.Add(tb1);
                }
            }
        }
        selectedRenderer.Clear();
        // Maps cells to their CubeBase pieces, keeping one tinted renderer per piece, so a piece
        // hit by several cells moves only once.
        foreach(textureBase t in ltt)
        {
            if(t.myRend!=null)
            {
                CubeBase cb=t.myRend.transform.GetComponentInParent<CubeBase>();
                Renderer ree=cb.transform.GetComponentInChildren<Renderer>();
                if(!cubesRenderer.Contains(ree))
                {
                    ree.material=matWhite;
                    cubesRenderer.Add(ree);
                }
            }
        }

        AxisPos=selectListAxis(asac);
        toAngle=angle;
        targetQ=Quaternion.Euler(AxisPos*angle);
        // Moves each piece under the pivot, and collects its renderers after the first for the
        // rematch after the turn.
        foreach(Renderer r in cubesRenderer)
        {
            r.transform.parent.parent=centerPoint.transform;
            Renderer[] kk=r.transform.parent.GetComponentsInChildren<Renderer>();
            for(int k=1;k<kk.Length;k++)
            {
                selectedRenderer.Add(kk[k]);
            }
        }
        isStartRotate=true;
    }

    private textureBase[] selectTbArray(textureBase tb,string code)
    {
        if(code=="X"||code=="x")
        {
            return tb.xAxis;
        }
        else if(code=="Y"||code=="y")
        {
            return tb.yAxis;
        }
        else
        {
            return tb.zAxis;
        }
    }
    private Vector3 selectListAxis(string code)
    {
        if(code=="X"||code=="x")
        {
            return Vector3.right;
        }
        else if(code=="Y"||code=="y")
        {
            return Vector3.up;
        }
        else
        {
            return Vector3.back;
        }
    }
	/// <summary>
	/// Builds a random move such as "z.2.'" in the format demo parses.
	/// </summary>
	public string RangeRotateLayer()
	{
		string ss=string.Empty;
		ss+=RangeAxis();

		ss+=".";
		ss+=RangeLayer();
		ss+=".";
		ss+=RangeAngle();
		return ss;
	}
	private string RangeAxis()
	{
		int ii=Random.Range(0,3);
		if(ii==0)
		{
			return "x";
		}
		else if(ii==1)
		{
			return "y";
		}
		else
		{
			return "z";
		}
	}
	private string RangeLayer()
	{
		// Draws a layer from 0 to code-1 and replaces Order/2 with 0; for Order 4, a draw of 2
		// becomes 0.
		int ii=Random.Range(0,code);
		if(ii==Order/2)
		{
			ii=0;
		}
		return ii.ToString();
	}
	private string RangeAngle()
	{
		int ii=Random.Range(0,2);
		if(ii==0)
		{
			return "'";
		}
		else
		{
			return "`";
		}
	}
    private string[]  Netsteps;
    /// <summary>
    /// Expects JSON with "state" (a saved layout) and "steps" (';'-separated moves). It stores the
    /// state as both INITSTATE and STATE, clears STEPS, loads the state, and keeps the moves for
    /// StartNetDemoPlay.
    /// </summary>
    public void LoadCubeStatusFromJson(string json)
    {
        boxStatu=BoxStatu.demo;

        LitJson.JsonData jd=LitJson.JsonMapper.ToObject(json);
        string  state=jd["state"].ToString().Trim();
        string  steps=jd["steps"].ToString().Trim();

        char[] ch={';'};
        Netsteps=steps.Split(ch,System.StringSplitOptions.RemoveEmptyEntries);
        BoxBase.allGT.UL_Prompt.text="玩家"+BoxBase.NetPlayerName+"\n需要"+Netsteps.Length.ToString()+"步 [ffff00]你呢？ ";
        PlayerPrefs.SetString(myBox.name+"INITSTATE",state);
        PlayerPrefs.SetString(myBox.name+"STATE",state);
        PlayerPrefs.SetString(myBox.name+"STEPS",string.Empty);
        Load(state);
    }
    public enum BoxStatu
    {
        init,
        normal,
        reStart,
        demo,
        select,
    }

    /// <summary>
    /// 偶数行
    /// </summary>
    void evenNumbers()
    {
        // Collects the names of pieces that hold at least one non-middle cell; the remaining
        // pieces carry only middle-row or middle-column cells.
        Hashtable ht=new Hashtable();
        foreach(textureBase t in rArray)
        {
            if(!t.isMidlle)
            {
                string ss=t.transform.parent.name;
                if(!ht.ContainsKey(ss))
                {
                    ht.Add(ss,ss);
                }
            }
        }
        // Moves every piece of both myMatrix and myBox, matched by child index, 51 units toward
        // the center on each nonzero axis. With code 5, a coordinate of -102 goes to -51, -51 and
        // 51 go to 0, and 102 goes to 51.
        float size = 2 + Order / 8f;
        int index = myMatrix.transform.childCount;
        while(index > 0)
        {
            index--;
            Vector3 v1 = myMatrix.transform.GetChild(index).localPosition;
            float f1 = 0f;
            if(v1.x < 0f)
            {
                f1 = v1.x + 51f;
            }
            else if(v1.x > 0f)
            {
                f1 = v1.x - 51f;
            }
            float f2 = 0f;
            if(v1.y < 0f)
            {
                f2 = v1.y + 51f;
            }
            else if(v1.y > 0f)
            {
                f2=v1.y-51f;
            }
            float f3=0f;
            if(v1.z<0f)
            {
                f3=v1.z+51f;
            }
            else if(v1.z>0f)
            {
                f3=v1.z-51f;
            }
            myMatrix.transform.GetChild(index).localPosition = new Vector3(f1,f2,f3);
            myBox.transform.GetChild(index).localPosition = new Vector3(f1,f2,f3);
            string nmae=myMatrix.transform.GetChild(index).name;
            // Pieces carrying only middle cells get enlarged white renderers.
            if(!ht.ContainsKey(nmae))
            {
                Renderer[] kw=myBox.transform.GetChild(index).GetComponentsInChildren<Renderer>();
                foreach(Renderer r in kw)
                {
                    r.transform.localScale=new Vector3(size,size,size);
                    r.material=matWhite;
                }
            }
            
        }
        // Side-center cells are hidden by zero scale and their colliders disabled.
        foreach(textureBase t in rArray)
        {
            if(t.getArrayCode().Length>1)
            {
                t.myRend.transform.localScale=Vector3.zero;
                BoxCollider[] bcs=t.transform.GetComponents<BoxCollider>();
                foreach(BoxCollider bc in bcs)
                {
                    bc.enabled=false;
                }
            }
        }

        List<Transform> ltt=new List<Transform>();
        // Middle cells lose their renderer, so rematching and the solved check skip them, and
        // their pieces are gathered once each.
        foreach(textureBase t in rArray)
        { 
            if(t.isMidlle)
            {
                Transform t1=t.myRend.transform.parent.parent.parent;
                if(!ltt.Contains(t1))
                {
                    ltt.Add(t1);
                }
                if(boxRenderer.Contains(t.myRend))
                {
                    boxRenderer.Remove(t.myRend);
                }
                t.myRend=null;
            }
        }


        // The gathered pieces move under a separate holder, which reStart, replays and RestBox
        // show or hide as a group.
        midllePoint=new GameObject();
        midllePoint.name="midllePoint";
        midllePoint.transform.parent=this.transform;
        midllePoint.transform.localScale=Vector3.one;
        int kk=ltt.Count;
        while (kk > 0)
        {
            kk--;
            Transform t1=ltt[kk];
            t1.parent=midllePoint.transform;
            Destroy(t1.GetChild(0).gameObject);
        }
    }
}
