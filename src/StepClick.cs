/*
 * Replays one recorded step. StepPlay loads the saved rotation "Step_" plus myId into the cube's
 * boxes and starts it on the loaded center. OnClick either plays the step at once or, when the
 * UI_Cb toggle is on, only marks it, so that StepsPlay continues from there.
 */
using UnityEngine;

public class StepClick : MonoBehaviour
{
    public int StepId = -1;
    public int myId;
    _Variables Vb;
    BoxesControl Bc;
    _GameSaveLoad loadPos = new _GameSaveLoad();
    int rCenterId, rAngle;
    string fileName;
    string _data;
    EveryBox rCenter;
    int rotationAngle;
    float formAngle;
    bool isDown;
    UILabel myUL;
    UILabel nowUL;

    void Awake()
    {
        Vb = BoxBase.Vb;
        Bc = BoxBase.Bc;
        myUL = transform.GetChild(0).GetComponent<UILabel>();
    }

	public void OnClick()
    {
        // A button named "-" ignores clicks.
        if(transform.name=="-"){
            return;
        }
        if(BoxBase.allGT.UI_Cb.value)
        {
            nowUL = BoxBase.NowStepButton1;
            if(nowUL!=null&&nowUL!=myUL)
                nowUL.color = Color.white;
            myUL.color=Color.magenta;
            BoxBase.NowStepButton1 = myUL;
        }
        else
        {
            StepPlay();
        }
        // In both modes StepsPlay continues from this id.
        BoxBase.allGT.Sp.nowPlayId = myId;
	}
    public void StepPlay()
    {
        nowUL = BoxBase.NowStepButton;

        // Steps play only in the Load game state and while the boxes are in the Normal state.
        if (Bc.gameState!= BoxesControl.GameState.Load)
        {
            return;
        }
        if (Bc.State != BoxesControl.BoxesState.Normal)
            return;
        
        string newStepStr=BoxBase.GetNowStepName(StepId);
        BoxBase.allGT.UL_StepName.text = newStepStr;
        if (nowUL != null&&nowUL!=myUL)
            nowUL.color = Color.white;
        myUL.color = Color.yellow;
        BoxBase.NowStepButton = myUL;

        fileName = "Step_" + myId.ToString();
        // LoadXML fills the center id, the angle and formAngle through its ref parameters.
        loadPos.LoadXML(Vb.AllEb, ref rCenterId, ref rAngle, ref formAngle, fileName);
        rCenter = BoxBase.EbidToKey(rCenterId);
        rCenter.smooth = 0.3f;
        rCenter.Angle = rAngle;
        Bc.movingCenterId = rCenter.id;
        rCenter.formAngle = formAngle;//金字塔和sq1做的特殊处理
        rCenter.StepPlay();
        BoxBase.allGT.UL_Step.text = myId.ToString();
    }


    /// <summary>
    /// Each call flips Dr.enabled: the first call turns it off and the next turns it back on.
    /// isDown records which call came last.
    /// </summary>
    void OnPress()
    {
        if (isDown)
        {
            BoxBase.Dr.enabled = true;
            isDown = false;
        }
        else
        {
            BoxBase.Dr.enabled = false;
            isDown = true;
        }
    }

}
