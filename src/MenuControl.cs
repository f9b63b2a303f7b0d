/*
 * Slides a panel between its scene position, InitPos, and its inspector target, InitTarget, at
 * Speed units per second. Setting IsMove runs one leg through MoveSprite, which can start the
 * NextT panel on arrival so panels move as a chain. Setting UpOrDown runs one leg and flips
 * direction afterwards. IsMove is checked first, and both paths hold BoxBase.GuiIsMoving true
 * until arrival.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour
{
    public Vector3 pos = Vector3.zero;

    bool showAi=false;
    public Transform aiTran;
    public Transform handTran;
    public bool isShowAI
    {
        // Applies only on the object named "Menu": the shown transform goes to the local origin
        // and the other is parked at x = -5000.
        set
        {
            showAi = value;
            if (name == "Menu")
            {
                if (value)
                {
                    aiTran.localPosition = Vector3.zero;
                    handTran.localPosition = new Vector3(-5000, 0, 0);
                }
                else
                {
                    aiTran.localPosition = new Vector3(-5000, 0, 0);
                    handTran.localPosition = Vector3.zero;
                }
            }
        }
        get { return showAi; }        
    }


    public Vector3 TargetPos = Vector3.zero;
    public int Speed = 350;
    public bool UpOrDown = false;
    public bool IsMove = false;
    public bool IsNext=false;
    public Transform NextT;
    public Vector3 InitPos;
    public Vector3 InitTarget;
    public bool IsTwo;

    void Awake()
    {

    }

    void Start()
    {
        // Records the scene position and the inspector target before anything moves.
        pos = this.InitPos = transform.localPosition;
        this.InitTarget = this.TargetPos;
        // Menu1 starts at InitPos. Every other panel starts at its target and aims back at
        // InitPos.
        if (name == "Menu1") return;
        pos = this.TargetPos;
        transform.localPosition = this.TargetPos;

        this.TargetPos = pos == InitPos ? InitTarget : InitPos;
        UpOrDown = false;

    }
   
    void Update()
    {
        if (IsMove)
        {
            BoxBase.GuiIsMoving = true;
            MoveSprite();
        }

        else if (UpOrDown)
        {
            BoxBase.GuiIsMoving = true;
            // MoveTowards lands exactly on TargetPos once it is within one frame's step, so the
            // equality check below ends the leg.
            pos = Vector3.MoveTowards(pos, TargetPos, Speed * Time.deltaTime);
            this.transform.localPosition = pos;
            if (pos == TargetPos)
            {
                this.transform.localPosition = this.TargetPos;
                // Flips to the other end for the next leg.
                this.TargetPos = pos == InitPos ? InitTarget : InitPos;
                // Arriving at InitTarget reveals the cube name and the demo text.
                if (pos == InitTarget)
                {
                    BoxBase.allGT.UL_CublName.alpha = 1f;
                    BoxBase.allGT.UL_CublName.text = BoxBase.NowCubeName;
                    BoxBase.allGT.UL_demoText.alpha = 1f;
                    
                }
                this.UpOrDown = false;
                BoxBase.GuiIsMoving = false;
            }
        }
    }

    void MoveSprite()
    {
        pos = Vector3.MoveTowards(pos, TargetPos, Speed * Time.deltaTime);
        this.transform.localPosition = pos;
        if (pos == TargetPos)
        {
            // The step panel appears only when Menu1 reaches InitTarget while the current cube is
            // named "E" and step labels exist.
            if (pos == InitTarget && name == "Menu1" && BoxBase.Ac.NowMegecCube.transform.name == "E"&& BoxBase.allGT.StepLabels.childCount>0)
            {
                BoxBase.allGT.UL_stepPan.alpha = 1f;
                BoxBase.Bc.SetStepvisible(true);
            }
            // Panels without IsTwo chain onward when they reach InitTarget and then aim back at
            // InitPos. IsTwo panels chain when they reach InitPos and then aim at InitTarget.
            if (pos == InitTarget && !IsTwo)
            {             
                if (this.IsNext)
                {
                    NextT.GetComponent<MenuControl>().IsMove = true;
                }
                TargetPos = this.InitPos;
            }
            if (pos == InitPos && IsTwo)
            {
                if (IsNext)
                {
                    NextT.GetComponent<MenuControl>().IsMove = true;
                }
                if (pos == InitPos)
                {
                    TargetPos = InitTarget;
                }
            }
            IsMove = false;
            BoxBase.GuiIsMoving = false;
        }
    }

    /// <summary>
    /// Snaps back to InitPos and keeps the current TargetPos as the new InitTarget.
    /// </summary>
    void ReSet()
    {
        this.transform.localPosition = InitPos;
        pos = InitPos;
        InitTarget = TargetPos;
    }

}
