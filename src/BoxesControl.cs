/*
 * Runs one cube object in the scene. Awake fills the shared _Variables component (Vb) with the
 * child boxes and lookup tables, and Click makes this cube the one the BoxBase statics point at.
 * Update runs a chain of small state machines each frame; each acts only while its state field
 * holds an active value and State is Normal. Each active routine performs at most one rotation per
 * frame through BoxBase.RotationCube, either from a hand-built list (movingTcList paired with
 * bAngle) or from the Stepbps list, and Vb.step counts progress. Other members persist the cube
 * layout and best step count in PlayerPrefs, load layouts and move lists from JSON, and set up the
 * NGUI controls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;


public class BoxesControl:MonoBehaviour {
    /// <summary>
    /// Several members are aliases: Calculate, Check and Learn share AI's value, EditColor shares
    /// Edit's and Play shares Normal's. A test such as gameState == GameState.AI is therefore also
    /// true for those three aliases.
    /// </summary>
    public enum GameState
    {
        Normal ,
        RestGame ,
        AI ,
        Init ,
        Select ,
        StartScreen,
        Edit,
        Load,
        Demo,
        Calculate = AI,
        Check = AI,
        Learn = Check,
        EditColor = Edit,
        Play = Normal,
    }
    
    public bool isSuperRest;
    /// <summary>
    /// Drives Reset_W_cross: Two means a single rotation is pending in RotationCenter and
    /// RotationAngle; Zero means idle.
    /// </summary>
    public enum E_Cross
    {
        Zero,
        Two,
        Over,
    }
    /// <summary>
    /// Selects the branch of Reset_D_corner to run; each active value builds and plays a three-move
    /// list.
    /// </summary>
    public enum E_Dcorner
    {
        Zero ,
        Right , 
        Front ,
        Top ,
        Buttom ,
        Over ,
    }
    /// <summary>
    /// Selects the branch of ReSet_M_edge; Left, Right and Middle each lead to a seven-move list.
    /// </summary>
    public enum E_Medge
    {
        Zero ,
        Right,
        Left , 
        Middle, 
        Over,
    }

    /// <summary>
    /// play makes Reset_oll replay Stepbps; Over is written once the list is exhausted.
    /// </summary>
    public enum E_oll
    {
        Zero,
        play,
        Rest,
        Over,
    }
    /// <summary>
    /// Only play is acted on in Reset_pll; the routine drops back to Zero when Stepbps runs out.
    /// </summary>
    public enum E_pll
    {
        Zero,
        play,
        Check,
        Rest,
        Over,
    }
    /// <summary>
    /// play makes Reset_P2L replay Stepbps; it returns to zero when finished.
    /// </summary>
    public enum E_P2L
    {
        zero,
        play,
        Rest,
        over,
    }
    /// <summary>
    /// play makes Reset_Scross replay Stepbps; Zreo is the idle value and is used as it is spelled.
    /// </summary>
    public enum E_Scross
    {
        Zreo,
        play,
        over,
    }
    /// <summary>
    /// Move list replayed by the oll, pll, P2L and Scross routines, one entry per idle frame,
    /// indexed by Vb.step.
    /// </summary>
    public List<BoxPos> Stepbps ;
    /// <summary>
    /// Created empty in Start and replaced with an empty list in DemoNormalCube.
    /// </summary>
    public List<BoxPos> ReBps ;
    /// <summary>
    /// One plays a nine-move list in Reset_U_corner; Rest performs the single rotation already
    /// stored in RotationCenter and RotationAngle.
    /// </summary>
    public enum E_Ucorner
    {
        Zero,
        AllRest,
        One,
        Rest,
        Over,
    }
    /// <summary>
    /// Only One is acted on, by Reset_U_edge, which plays an eleven-move list.
    /// </summary>
    public enum E_Uedge
    {
        Zero ,
        AllRest ,
        One , 
        Rest , 
        Over ,
    }
    public Transform topCenterTran ;
    public Transform forwardCenterTran ;
    public Transform rightCenterTran ;
    public TextureOnClick NowLockedToc;
    public bool isDemoPlay ;
    public bool isBigTexture;
    public int NeedPoints;
    public bool IsEditCube;
    public bool IsCenTerNeedhoming;
    public Transform[] Gems;
    /// <summary>
    /// One triggers the six-move list in Reset_Y_cross.
    /// </summary>
    public enum E_Ycross
    {
        Zero ,
        One ,
        Over ,
    }
    /// <summary>
    /// One triggers the seven-move list in Reset_Y_corner.
    /// </summary>
    public enum E_Ycorner
    {
        Zero ,
        One ,
        Over ,
        Stop,
    }
    /// <summary>
    /// In Reset_C_Center, Two plays a fourteen-move list and one plays a twelve-move list.
    /// </summary>
    public enum E_Center
    {
        Zero , 
        one ,
        Two ,
        over ,
    }

    /// <summary>
    /// The _Variables component on this GameObject; it holds the step counter, lookup tables and
    /// lists shared by all routines here.
    /// </summary>
    private _Variables Vb ;
    public BoxCheck Bk ;
    public Transform cube8 ;
    /// <summary>
    /// Found with GetComponent on this same GameObject, so while it is the only BoxesControl there,
    /// Bc.x and x name the same member.
    /// </summary>
    private BoxesControl Bc ;
    public UnityEngine.Material[] Materials = new Material[]{} ;
    public UnityEngine.Texture[] Textures = new Texture[]{} ;
    /// <summary>
    /// Angles paired index by index with movingTcList; TexturesRest replaces it with an empty array
    /// at the end of a routine.
    /// </summary>
    public int[] bAngle = new int[]{} ;
    /// <summary>
    /// Centre textures to turn, in order; the step counter is 1-based, so entry step - 1 is the
    /// move for the current step.
    /// </summary>
    private TextureControl[] movingTcList = new TextureControl[]{} ;
    public enum BoxesState
    {
        Normal ,
        Moving,
    }
    /// <summary>
    /// Every Reset_ routine checks this first; a routine that finds Moving either waits or drops
    /// its state back to Zero, depending on the routine.
    /// </summary>
    public BoxesState State ;

    public int total ;
    public Transform[] DigitalLabel ;
    /// <summary>
    /// Starts at Init so that the first Update, with Vb.IsOnce set, runs the one-time completion
    /// handling.
    /// </summary>
    public GameState gameState = GameState.Init ;
    public Material MaterialWhite ;
    public Material MaterialBlack ;
    public Material MaterialEdit;
    public Material MaterialUnActivation ;
    public AudioClip audioClip1 ;
    public TextureControl targetTc ;
    private TextureControl otherTc ;
    public TextureControl MoveReference ;
    
    public TextureControl Center_Re ;
    public TextureControl center_F ;
    public TextureControl center_U ;
    public TextureControl center_R ;
    public TextureControl center_D ;
    public TextureControl center_B ;
    public TextureControl center_L ;
    /// <summary>
    /// Shared between frames: a routine can store a rotation here and perform it on a later frame,
    /// as Reset_W_cross and E_Ucorner.Rest do.
    /// </summary>
    public TextureControl RotationCenter ;
    public int RotationAngle ;
    public int totolChangeBox = -1 ;
    public int movingCenterId ;
    public BoxCollider MyBoxCollider ;
    private AllGuiTran At ;
    private string tempS ;

    /// <summary>
    /// Lets SetConfig call StartC on the MapsClick objects only on the first call for the cube
    /// named "C".
    /// </summary>
    private bool isonce = true;
    /// <summary>
    /// Running minimum of the system step counts in DemoNormalCube; the first value below 100
    /// replaces it.
    /// </summary>
    private int totalj = 100;
    private bool Onclock ;
    /// <summary>
    /// Remembers the mode when the cube was left, so SetConfig can restore gameState from it on
    /// return.
    /// </summary>
    public GameState TempgameState ;
    public E_Scross state_Scross = E_Scross.Zreo;
    public E_P2L state_p2l = E_P2L.zero;
    public E_pll State_pll = E_pll.Zero;
    public E_oll State_oll = E_oll.Zero;
    public E_Center State_Cc = E_Center.Zero ; 
    public E_Ucorner state_Uc = E_Ucorner.Zero ;
    public E_Uedge State_Ue = E_Uedge.Zero ;
    public E_Ycorner State_Yc = E_Ycorner.Zero ;
    public E_Ycross State_Y = E_Ycross.Zero ;
    public E_Medge State_Me = E_Medge.Zero ;
    public E_Dcorner State_BC = E_Dcorner.Zero ;
    public E_Cross State_Wc = E_Cross.Zero ;
    private bool isRest ;
    private static Dictionary<string , int> bq ;
    public int Level = 1 ;
    
    void Awake () {
        // Only the object named "M" publishes its components to the BoxBase statics at start-up.
        // Click later republishes whichever cube the player selects.
        if (transform.name == "M") {
            Vb = BoxBase.Vb = GetComponent<_Variables> () ;
            Bc = BoxBase.Bc = GetComponent<BoxesControl> () ;
        }
        else {
            Vb = GetComponent<_Variables> () ;
            Bc = GetComponent<BoxesControl> () ;
        }
        // The key is the parent's name plus "Step". GetInt returns 0 when the key is absent, and 0
        // means no best score is stored.
        Vb.HightStep = PlayerPrefs.GetInt (transform.parent.name + "Step") ;
        Bk = GetComponent<BoxCheck> () ;
        Vb.parentInitPos = transform.parent.localPosition ;
        Vb.IsCheckTc = false ;
        Vb.step = 0 ;
        Vb.IsStartListMove = false ;
        Vb.State_Now = E_Dcorner.Zero ;
        // HashMPos uses Hashtable.Add, which throws on a repeated key, so it can run only once for
        // a given Vb.
        HashMPos () ;
        // Every child must carry an EveryBox. The two maps link each box's current id to its
        // InitId, and each InitId to the child's index. A repeated id or InitId makes Add throw.
        for (int i = 0 ; i < transform.childCount ; i ++) {
            EveryBox eb = transform.GetChild (i).GetComponent<EveryBox> () ;
            Vb.AllEb.Add (eb);
            Vb.EbIdToInitId.Add (eb.id , eb.InitId) ;
            Vb.EbinitIdTOKey.Add (eb.InitId, i) ;
        }
        // GetInt returns 0 for a missing key, so the starting layout is saved whenever the key
        // reads 0, including on the very first run.
        if (PlayerPrefs.GetInt (transform.name + "OnlyOnce") == 0) {
            GameInstallOnlyOnce () ;
        }
    }
    
    void Start () {
        ReBps = new List<BoxPos> ();
        At = BoxBase.allGT;
        MyBoxCollider = transform.parent.GetComponent<BoxCollider> () ;
    }
    // Update is called once per frame
    void Update () {
        // Runs once each time Vb.IsOnce is set while gameState is Init. Play cubes either show the
        // system's solution (check-only request), record the finished game, or end a demo; edit
        // cubes handle a check-only request or enter Load.
        if (Vb.IsOnce && gameState == GameState.Init) {
            if (!IsEditCube) {
                if (BoxBase.IsOnlyCheckCube) {
                    DemoNormalCube ();
                }
                else {
                    if (!isDemoPlay) {
                        RestedNormalCube ();
                    }
                    else {
                        ReSetHash (true) ;
                        BoxBase.allGT.UL_StepName.text = "魔方完成" ;
                        BoxBase.SetTransVisible (At.StartTran , true) ;
                        gameState = GameState.Demo;
						// Only the cube named "T" is recoloured. A sticker away from its home gets
						// MaterialEdit; one at home gets Materials[InitId / 10], for example
						// InitId 23 selects Materials[2].
						if(Bc.transform.name =="T"){
							foreach(TextureControl tc in Vb.AllTexture){
								Renderer r =tc.transform.GetComponentInChildren<Renderer>();
								r.material = tc.TextureId!=tc.InitId?Bc.MaterialEdit:Bc.Materials[(tc.InitId)/10];
							}	
						}
                        isDemoPlay = false;
                    }
                }
            }
            else {
				// Check request on an edit cube. If StepNumber is 0, no moves were recorded and
				// nothing needs solving. Otherwise the cube is restored from saved values, the
				// queued moves are streamlined and counted, and the count is offered as the best
				// score.
				if(BoxBase.IsOnlyCheckCube){
					BoxBase.IsOnlyCheckCube =false;
					if(Vb.StepNumber == 0){							
						At.UL_Prompt.text="无需复位！";
						At.UL_Start.text = "继续";
						BoxBase.SetTransVisible (At.StartTran, false);
						BoxBase.SetTransVisible(At.StopTran , true) ;
						BoxBase.allPos.Clear() ;
					}
					else{
						ReSetHash (false) ;
						AiReState () ;
						BoxBase.Streamline (BoxBase.allPos ) ;
						int stepsnumber =BoxBase.totalSteps () ;
						At.UL_Prompt.text=  "总计步骤:"+ stepsnumber.ToString()  +" \n [ffff00]继续?";
						At.UL_Start.text = "继续";
						BoxBase.SetTransVisible(At.StopTran , true) ;
						BoxBase.SetTransVisible (At.StartTran, true);
						BoxBase.SetTransVisible (At.RePosButton, true);
						Vb.StartAllStep =false;
						saveMax(stepsnumber);
					}
					FlashOff();
					NGUITools.PlaySound( BoxBase.Ac.S_notify , 1.0f , 1.0f) ;	
				}
				else{
					// Edit cube with no check request: both the current and the remembered mode
					// become Load, and playback starts from index 0.
					BoxBase.SetTransVisible(At.StopTran , true) ;
                    TempgameState = gameState =  GameState.Load;
                    BoxBase.stepIsOnce = true;
					At.Sp.nowPlayId=0;
				}
                Vb.StepNumber = 0;
            }
            Vb.IsOnce = false ;
        }
        // While BoxBase.isDemoPlay is set, none of the state machines below advance.
        if (BoxBase.isDemoPlay) {
            return ;
        }
        // Every routine is called every frame but does nothing unless its own state field is
        // active. All of them share Vb.step, movingTcList and bAngle.
        Reset_W_cross () ;
        Reset_D_corner () ;
        ReSet_M_edge () ;
        Reset_Y_cross () ;
        Reset_Y_corner () ;
        Reset_U_corner () ;
        Reset_U_edge () ;
        Reset_C_Center () ;
        // Only these four list-replay routines are guarded; a failure in any of them sends an edit
        // cube back to Edit mode, and otherwise presses the Start button through its CubeGui.
        try {
            Reset_oll () ;
            Reset_pll () ;
            Reset_P2L () ;
            Reset_Scross () ;
        }
        catch {
            Debug.LogError ("this is Error") ;
            if (Bc.IsEditCube) {
                restEditTimeError() ;
            }
            else {
                At.StartTran.GetComponent<CubeGui> ().OnClick () ;
            }
        }
    }
	/// <summary>
	/// Recovery after a failed replay on an edit cube: back to Edit mode, the layout is restored
	/// from saved values, the AI states, flashing and step count are cleared, the controls are
	/// shown, and the queued moves in allPos are dropped.
	/// </summary>
	private void restEditTimeError(){
		Bc.gameState = BoxesControl.GameState.Edit ;
		Vb.StartAllStep = false ;
		BoxBase.allGT.UL_Prompt.text ="配置错误或步骤繁琐! \n 请检查! " ;
		Bc.ReSetHash (false) ;								
		Bc.AiReState () ;
		Bc.FlashOff () ;
		Vb.StepNumber = 0 ;
		BoxBase.SetTransVisible(BoxBase.allGT.StopTran , true) ;
		BoxBase.SetTransVisible(BoxBase.allGT.RePosButton , true) ;
		BoxBase.SetTransVisible(BoxBase.allGT.StartTran , true) ;
		NGUITools.PlaySound (BoxBase.Ac.S_Error, 1.0f , 1.0f) ;
		BoxBase.IsOnlyCheckCube = false;
		BoxBase.allPos.Clear() ;
	}
    /// <summary>
    /// Called when a play cube reaches Init after being solved. It restores the default layout,
    /// whitens every cube renderer, hides the AI and hint buttons, updates the best score, clears
    /// the saved current step and blackens the selected renderers.
    /// </summary>
    private void RestedNormalCube () {
        ReSetHash (true) ;
        AiReState () ;
        foreach (Renderer r in Vb.AllCubeRenderer) {
            r.material = MaterialWhite ;
        }
        SetAHVisible (false) ;
        TempgameState = GameState.Init ;
        int hightstep = 0 ;
        hightstep = PlayerPrefs.GetInt(transform.parent.name+"Step" );
        // A stored best of 0 means none yet, so the current count is stored even when it is 0.
        // Otherwise only a non-zero, smaller count replaces it. For example, a stored 40 and
        // StepNumber 32 store 32; StepNumber 0 leaves 40.
        if (hightstep !=0) {
            if (Vb.StepNumber != 0 && Vb.StepNumber < hightstep ) {
                PlayerPrefs.SetInt(transform.parent.name+"Step" , Vb.StepNumber) ;
                Vb.HightStep =  Vb.StepNumber ;
                At.UL_Hight.text = Vb.HightStep.ToString () ;
            }
        }
        else {
            PlayerPrefs.SetInt(transform.parent.name+"Step" , Vb.StepNumber) ;
            Vb.HightStep =  Vb.StepNumber ;
            At.UL_Hight.text = Vb.HightStep.ToString () ;
        }
        BoxBase.Ac.SameAllEb () ;
        PlayerPrefs.SetInt (transform.name+"NowStep" , 0) ;
        Bc.ReMaterial (true) ;
        int sysSteps = PlayerPrefs.GetInt("SysSteps") ;
        int deltaLevel = ResetLevel (Vb.StepNumber , sysSteps) ;
		if(Bc.transform.name =="T"){
			foreach(TextureControl tc in Vb.AllTexture){
				Renderer r =tc.transform.GetComponentInChildren<Renderer>();
				r.material = tc.TextureId!=tc.InitId?Bc.MaterialEdit:Bc.Materials[(tc.InitId)/10];
			}	
		}
        BoxBase.allGT.UL_StepName.text ="魔方完成" ;
        Vb.StepNumber= 0;
        // If a full automatic run was in progress, clicking Stop through its CubeGui ends it.
        if (Vb.StartAllStep) {
            At.StopTran.GetComponent<CubeGui> ().OnClick () ;
        }
    }
    /// <summary>
    /// Same rule as the best-score update in RestedNormalCube.
    /// </summary>
    void saveMax(int sI){
        int hightstep = 0 ;
        hightstep = PlayerPrefs.GetInt(transform.parent.name+"Step" );
        // With a stored best of 25, sI = 18 stores 18, sI = 30 leaves 25, and sI = 0 leaves 25.
        // With nothing stored, any sI, even 0, is stored.
        if (hightstep !=0) {
            if (sI != 0 && sI < hightstep ) {
                PlayerPrefs.SetInt(transform.parent.name+"Step" , sI) ;
                Vb.HightStep =  sI;
                At.UL_Hight.text = Vb.HightStep.ToString () ;
            }
        }
        else {
            PlayerPrefs.SetInt(transform.parent.name+"Step" , sI) ;
            Vb.HightStep =  sI;
            At.UL_Hight.text = Vb.HightStep.ToString () ;
        }
    }
    /// <summary>
    /// Handles a check request for a play cube. With no recorded moves it only prompts. Otherwise
    /// it restores the saved layout, streamlines and counts the queued moves, and stores the count
    /// as "SysSteps", which RestedNormalCube later reads.
    /// </summary>
    private void DemoNormalCube () {
        if (Vb.StepNumber == 0) {
            At.UL_Prompt.text="无需复位！" ;
            BoxBase.allPos.Clear() ;
            gameState = GameState.Init;
        }
        else{	
            ReSetHash (false) ;
            AiReState () ;
            BoxBase.Streamline (BoxBase.allPos ) ;   
            int step = BoxBase.totalSteps () ;
            PlayerPrefs.SetInt("SysSteps" , step);
            ReBps = new List<BoxPos> () ;
            print ("Demo Over==" + step) ;
            // totalj keeps the smallest count seen; for example, results 60 then 45 leave 45, and
            // a later 50 leaves it at 45.
            if (totalj > step) {
                totalj = step;
                Debug.LogWarning("this is Min=="+totalj);
            }
            At.UL_Prompt.text= "系统需要"+ step.ToString() + "步" ;
            BoxBase.SetTransVisible(At.DemoButton,true) ;
            BoxBase.SetTransVisible (At.StartTran, true);
            gameState = GameState.Demo;
        }
        BoxBase.SetTransVisible(At.StopTran , true) ;
        FlashOff();
        NGUITools.PlaySound( BoxBase.Ac.S_notify , 1.0f , 1.0f) ;
        Vb.StepNumber = 0;
        BoxBase.IsOnlyCheckCube = false;
    }
    /// <summary>
    /// Coroutine: after one second, clicks the CubeGui on the parent of the Start label.
    /// </summary>
    IEnumerator waitkkk () {
        yield return new WaitForSeconds (1f) ;
        CubeGui cg = BoxBase.allGT.UL_Start.transform.parent.GetComponent<CubeGui>() ;
        cg.OnClick () ;
    }
    /// <summary>
    /// Removes the arrow and sphere markers kept in BoxBase statics. The arrow's centres are reset
    /// (the instantiated one first) before its controller is destroyed. Nulling the statics makes a
    /// repeated call do nothing. An ArrowOnClick must exist under the arrow.
    /// </summary>
    public void ArrivalRest () {
        if (BoxBase.ArrivalTran != null) {
            ArrowOnClick aoc = BoxBase.ArrivalTran.GetComponentInChildren<ArrowOnClick> ();
            if (aoc.myCCC != null) {
                if (aoc.myCCC.myInstantiateCC != null) {
                    aoc.myCCC.myInstantiateCC.RestOtherCenter () ;
                }
                aoc.myCCC.RestCenter () ;
                aoc.myCCC.destroy () ;
            }
            GameObject.Destroy (BoxBase.ArrivalTran.gameObject) ;
            BoxBase.ArrivalTran = null ;
        }
        if (BoxBase.SpheretoTran != null) {
            GameObject.Destroy (BoxBase.SpheretoTran.gameObject) ;
            BoxBase.SpheretoTran = null ;
        }
    }
    /// <summary>
    /// Ends a list routine: clears the angles, rewinds the step counter, stops list playback and
    /// re-enables checking through IsCheckTc. movingTcList keeps its old entries.
    /// </summary>
    public void TexturesRest () {
        bAngle = new Int32[] {
        } ;
        Vb.step = 0 ;
        Vb.IsStartListMove = false ;
        Vb.IsCheckTc = true ;
    }
    /// <summary>
    /// Solved only if every child box has id equal to InitId and every sticker has TextureId equal
    /// to InitId; it returns false at the first mismatch, and a cube with no children counts as
    /// solved.
    /// </summary>
    public bool checkisRest () {
        EveryBox[] ebs = transform.GetComponentsInChildren<EveryBox> () ;
        foreach (EveryBox eb in ebs) {
            if (eb.id != eb.InitId) {
                return false ;
            }
        }
        TextureControl[] tcs = transform.GetComponentsInChildren<TextureControl> () ;
        foreach (TextureControl tc in tcs) {
            if (tc.TextureId != tc.InitId) {
                return false ;
            }
        }
        return true ;
    }
    /// <summary>
    /// Stricter than checkisRest: each centre box must also have formAngle approximately 0.
    /// </summary>
    public bool checkCenterisRest () {
        if (!checkisRest ()) {
            return false ;
        }
        foreach (EveryBox eb in Vb.CenterBox) {
            if (!Mathf.Approximately (eb.formAngle , 0)) {
                return false ;
            }
        }
        return true ;
    }
    /// <summary>
    /// Plays one move of a three-move list per call. The step counter is 1-based, so step 1 uses
    /// index 0. The move is performed only in AI mode, but the counter advances in any mode.
    /// State_BC is set to Zero after every move; only after the third move, when step reaches 4, is
    /// the routine also cleared in TexturesRest and Vb.State_Now.
    /// </summary>
    private void StartListMove (TextureControl[] tcList , int[] angles , ref int step , int stepId = -1) {
        RotationCenter = tcList[step - 1] ;
        RotationAngle = angles[step - 1] ;
        if (gameState == GameState.AI ) { 
            BoxBase.RotationCube (RotationCenter , RotationAngle, stepId ,String.Empty) ;
        }
        step = step + 1 ;
        if (step == 4) {
            TexturesRest () ;
            Vb.State_Now = State_BC = E_Dcorner.Zero ;
        }
        else {
            State_BC = E_Dcorner.Zero ;
        }
    }
    /// <summary>
    /// Same as StartListMove, but the end is found from the list length: a seven-move list finishes
    /// when step becomes 8, and State_Me is cleared instead of State_BC.
    /// </summary>
    private void WaistStartListMove (TextureControl[] tcList , int[] angles , ref int step , int stepId = -1) {
        RotationCenter = tcList[step - 1] ;
        RotationAngle = angles[step - 1] ;
        if (gameState == GameState.AI ) { 
            BoxBase.RotationCube (RotationCenter , RotationAngle , stepId ,String.Empty) ;
        }
        step = step + 1 ;
        if (step == angles.Length + 1) {
            TexturesRest () ;
            Vb.State_Now = State_Me = E_Medge.Zero ;
        }
        else {
            State_Me = E_Medge.Zero ;
        }
    }
    ///////////////////////////底层/////////////////////////////////
    /// <summary>
    /// 下面导航 ／白十字
    /// </summary>
    private void Reset_W_cross () {
        // Performs a pending single rotation with step id 0. If the cube is moving, the request is
        // dropped. Outside AI mode the state stays Two, so the rotation fires once AI resumes.
        // Afterwards RotationAngle is set to -1 and targetTc is cleared.
        if (State_Wc == E_Cross.Two) {
            if (State != BoxesState.Normal) {
                State_Wc = E_Cross.Zero ;
            }
            else {
                if (gameState != GameState.AI) {
                    return ;
                }
                BoxBase.RotationCube (RotationCenter , RotationAngle, 0 ,String.Empty) ;
                targetTc = null ;
                RotationAngle = -1;
                State_Wc = E_Cross.Zero ;
            }
        }
    }
    /// <summary>
    ///下面导航  底层四角
    /// </summary>
    private void Reset_D_corner () {
        TextureControl[] dTc = new TextureControl[]{} ;
        // On step 0 each branch reads the three stickers of Vb.WillMoveEb. TextureId / 10 picks a
        // face and % 10 a slot; slot 4 is a face's centre, so face * 10 + 4 looks up that centre
        // and 44 is the centre of face 4. Stickers with InitColor 5 are handled apart from the
        // other two.
        switch (State_BC) {
        case E_Dcorner.Right: 
            if (State != BoxesState.Normal) {
                State_BC = E_Dcorner.Zero ;
                break ;
            }
            if (Vb.step == 0) {
				// Edit cubes put a marker in BoxBase.allPos before each routine, so the recorded
				// moves are grouped per routine.
				if(IsEditCube){
                    addItween () ;
                }
                dTc = Vb.WillMoveEb.myTcs ;
                foreach (TextureControl tc in dTc) {
                    if (tc.InitColor != 5) {
                        if ((tc.TextureId /10) != 4) {
                            targetTc = MoveReference = tc ;
                        }
                        else {
                            otherTc = tc ;
                        }
                    }
                }
                
                Center_Re = BoxBase.TextureidToKey ((targetTc.InitColor * 10 + 4)) ;
                center_R = BoxBase.TextureidToKey ((otherTc.InitColor * 10 + 4)) ;
                int angle =  BoxBase.Hash_PosTOAngle(MoveReference , Center_Re) ;
                // An angle of 0 means the reference already lines up with its centre, so the
                // three-move list starts at once. Otherwise face 44 is turned first and the step
                // stays 0, so the choice is made again on a later frame. Outside AI mode the
                // request is dropped.
                if (angle == 0) {
                    movingTcList = new TextureControl[] {
                        center_R ,
                        BoxBase.TextureidToKey (44) ,
                        center_R ,
                    } ;
                    bAngle = new Int32[] {
                        90 ,
                        90 ,
                        -90 ,
                    } ;
                    Vb.IsStartListMove = true ;
                    Vb.step += 1 ;
                }
                else {
                    RotationCenter = BoxBase.TextureidToKey (44) ;
                    RotationAngle = angle ;
                    if (gameState == GameState.AI ) { 
                        BoxBase.RotationCube (BoxBase.TextureidToKey (44) , angle ,1 , String.Empty) ;
                    }
                    else {
                        State_BC = E_Dcorner.Zero ;
                    }
                }
            } 
            else if (Vb.IsStartListMove) {
                StartListMove (movingTcList , bAngle , ref Vb.step , 1) ;
            }
            break ;
        case E_Dcorner.Front: 
            if (State != BoxesState.Normal) {
                State_BC = E_Dcorner.Zero ;
                break ;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                dTc = Vb.WillMoveEb.myTcs ;
                // The else pairs with the InitColor test, so the InitColor 5 sticker becomes
                // MoveReference, and a non-5 sticker on face 4 becomes targetTc.
                foreach (TextureControl tc in dTc) {
                    if (tc.InitColor != 5) {
                        if ((tc.TextureId /10) == 4) {
                            targetTc  =tc;
                        }
                    }
                    else {
                        MoveReference  = tc ;
                    }
                }
                center_F = Center_Re = BoxBase.TextureidToKey ((targetTc.InitColor * 10 + 4)) ;
                int angle =  BoxBase.Hash_PosTOAngle(MoveReference , Center_Re) ;
                // Mirror of the Right case, using center_F and the angles -90, -90, 90.
                if (angle == 0) {
                    movingTcList = new TextureControl[] {
                        center_F ,
                        BoxBase.TextureidToKey (44) ,
                        center_F ,
                    } ;
                    bAngle = new Int32[] {
                        -90 ,
                        -90 ,
                        90 ,
                    } ;
                    Vb.IsStartListMove = true ;
                    Vb.step += 1 ;
                }
                else {
                    RotationCenter = BoxBase.TextureidToKey (44) ;
                    RotationAngle = angle ;
                    if (gameState == GameState.AI ) { 
                        BoxBase.RotationCube (RotationCenter , RotationAngle , 1, String.Empty) ;
                    }
                    else {
                        State_BC = E_Dcorner.Zero ;
                    }
                }
            } 
            else if (Vb.IsStartListMove) {
                StartListMove (movingTcList , bAngle , ref Vb.step , 1) ;
            }
            break ;
        case E_Dcorner.Buttom: 
            if (State != BoxesState.Normal) {
                State_BC = E_Dcorner.Zero ;
                Vb.IsCheckTc = true ;
                break;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                tempS = String.Empty ;
                dTc = Vb.WillMoveEb.myTcs ;
                // Where the InitColor 5 sticker sits picks the variant: on face 5 gives "B", slot
                // 2 gives "L", anything else gives "R". In each variant MoveReference is a non-5
                // sticker meeting that variant's own condition.
                foreach (TextureControl tc in dTc) {
                    if (tc.InitColor == 5) {
                        if (tc.TextureId / 10 == 5) {
                            tempS = "B" ;
                            foreach (TextureControl tc1 in dTc) {
                                if (tc1.InitColor != 5 && tc1.TextureId % 10 != 2) {
                                    MoveReference  = tc1;
                                } 
                            }
                        }
                        else if (tc.TextureId % 10 == 2) {
                            tempS = "L";
                            foreach (TextureControl tc1 in dTc) {
                                if (tc1.InitColor != 5 && (tc1.TextureId / 10) != 5) {
                                    MoveReference  = tc1;
                                }
                            }
                        }
                        else {
                            tempS = "R";
                            foreach (TextureControl tc1 in dTc) {
                                if (tc1.InitColor != 5 && (tc1.TextureId / 10) != 5) {
                                    MoveReference  = tc1;
                                }
                            }
                        }
                    }
                }
                // This branch always starts the list at once. If no sticker has InitColor 5, tempS
                // stays empty and bAngle keeps its previous contents.
                switch (tempS) {
                case "B":
                    bAngle = new Int32[] {
                        90 ,
                        90 ,
                        -90 ,
                    } ;
                    break ;
                case "L":
                    bAngle = new Int32[] {
                        90 ,
                        -90 ,
                        -90 ,
                    } ;
                    break ;
                case "R":
                    bAngle = new Int32[] {
                        -90 ,
                        90 ,
                        90 ,
                    } ;
                    break ;
                }
                Center_Re = BoxBase.TextureidToKey ((MoveReference.TextureId / 10) * 10 + 4) ;
                movingTcList = new TextureControl[] {
                    Center_Re ,
                    BoxBase.TextureidToKey (44) ,
                    Center_Re ,
                } ;
                Vb.IsStartListMove = true ;
                Vb.step += 1 ;
            } 
            else if (Vb.IsStartListMove) {
                StartListMove (movingTcList , bAngle , ref Vb.step , 1) ;
            }
            break ;
        case E_Dcorner.Top: 
            if (State != BoxesState.Normal) {
                State_BC = E_Dcorner.Zero ;
                Vb.IsCheckTc = true ;
                break ;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                dTc = Vb.WillMoveEb.myTcs ;
                // The non-5 sticker in slot 8 becomes targetTc and the other non-5 sticker becomes
                // MoveReference.
                foreach (TextureControl tc in dTc) {
                    if (tc.InitColor != 5) {
                        if (tc.TextureId % 10 == 8) {
                            targetTc = tc ;
                        }
                        else {
                            MoveReference=  tc ;
                        }
                    }
                }
                Center_Re = BoxBase.TextureidToKey (targetTc.TextureId / 10*10 + 4) ;
                center_R = BoxBase.TextureidToKey (MoveReference.InitColor*10 + 4) ;
                // If MoveReference's colour matches the centre of targetTc's face, turn around
                // MoveReference's face centre by 90, 180, -90. Otherwise face 44 is turned to line
                // targetTc up with center_R, and the choice is made again later.
                if (MoveReference.InitColor == Center_Re.InitColor) {
                    TextureControl tc4 = BoxBase.TextureidToKey ((MoveReference.TextureId / 10) * 10 + 4) ;
                    movingTcList = new TextureControl[] {
                        tc4 ,
                        BoxBase.TextureidToKey (44) ,
                        tc4 ,
                    } ;
                    bAngle = new Int32[] {
                        90 ,
                        180 ,
                        -90 ,
                    } ;
                    Vb.IsStartListMove = true ;
                    Vb.step += 1 ;
                }
                else {
                    RotationCenter = BoxBase.TextureidToKey (44) ;
                    RotationAngle = BoxBase.Hash_PosTOAngle (targetTc , center_R) ;
                    if (gameState == GameState.AI ) { 
                        BoxBase.RotationCube (RotationCenter , RotationAngle,1 ,String.Empty) ;
                    }
                    else {
                        State_BC = E_Dcorner.Zero ;
                    }
                }
            } 
            else if (Vb.IsStartListMove) {
                StartListMove (movingTcList , bAngle , ref Vb.step , 1) ;
            }
            break ;
        }
    }
    /// <summary>
    /// 下面导航／M层边
    /// </summary>
    private void ReSet_M_edge () {
        // Uses MoveReference, center_R and center_F as they stand in the fields; this method
        // doesn't assign them.
        switch (State_Me) {
        case E_Medge.Left: 
            if (State != BoxesState.Normal) {
                State_Me = E_Medge.Zero ;
                Vb.IsCheckTc = true ;
                break ;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                // Every angle except 180 is negated: 90 becomes -90 and 0 stays 0. 180 starts the
                // seven-move list. Any other value turns face 44 first, with 0 mapped to 180, and
                // the step stays 0.
                int angle = BoxBase.Hash_PosTOAngle (MoveReference , center_R) ;
                if (angle != 180) {
                    angle *= -1 ;
                }
                center_U = BoxBase.TextureidToKey (44) ;
                if (angle == 180) {
                    movingTcList = new TextureControl[] {
                        center_R ,
                        center_U ,
                        center_R ,
                        center_U ,
                        center_F ,
                        center_U ,
                        center_F ,
                    } ;
                    bAngle = new Int32[] {
                        90 ,
                        -90 ,
                        -90 ,
                        -90 ,
                        -90 ,
                        90 ,
                        90 ,
                    } ;
                    Vb.IsStartListMove = true ;
                    Vb.step += 1 ;
                }
                else {
                    if (angle == 0) {
                        angle = 180 ;
                    }
                    RotationCenter = center_U ;
                    RotationAngle = angle ;
                    if (gameState == GameState.AI ) { 
                        BoxBase.RotationCube (RotationCenter , RotationAngle,2 ,String.Empty) ;
                    }
                }
            }
            else if (Vb.IsStartListMove) {
                WaistStartListMove (movingTcList , bAngle , ref Vb.step , 2) ;
            }
            break ;
        case E_Medge.Right: 
            if (State != BoxesState.Normal) {
                State_Me = E_Medge.Zero ;
                Vb.IsCheckTc = true ;
                break ;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                // Mirror of Left, measured against center_F, with the list starting on center_F
                // and opposite signs.
                int angle = BoxBase.Hash_PosTOAngle (MoveReference , center_F) ;
                if (angle != 180) {
                    angle *= -1 ;
                }
                center_U = BoxBase.TextureidToKey (44) ;
                if (angle == 180) {
                    movingTcList = new TextureControl[] {
                        center_F ,
                        center_U ,
                        center_F ,
                        center_U ,
                        center_R ,
                        center_U ,
                        center_R ,
                    } ;
                    bAngle = new Int32[] {
                        -90 ,
                        90 ,
                        90 ,
                        90 ,
                        90 ,
                        -90 ,
                        -90 ,
                    } ;
                    Vb.IsStartListMove = true ;
                    Vb.step += 1 ;
                }
                else {
                    if (angle == 0) {
                        angle = 180 ;
                    }
                    RotationCenter = center_U ;
                    RotationAngle = angle ;
                    if (gameState == GameState.AI ) { 
                        BoxBase.RotationCube (RotationCenter , RotationAngle,2 ,String.Empty) ;
                    }
                }
            }
            else if (Vb.IsStartListMove) {
                WaistStartListMove (movingTcList , bAngle , ref Vb.step , 2) ;
            }
            break ;
        case E_Medge.Middle: 
            if (State != BoxesState.Normal) {
                State_Me = E_Medge.Zero ;
                Vb.IsCheckTc = true ;
                break ;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                // No alignment test here; the seven-move list starts at once.
                center_U = BoxBase.TextureidToKey (44) ;
                movingTcList = new TextureControl[] {
                    center_F , 
                    center_U ,
                    center_F ,
                    center_U ,
                    center_R ,
                    center_U ,
                    center_R ,
                    
                } ;
                bAngle = new Int32[] {
                    -90 ,
                    90 ,
                    90 ,
                    90 ,
                    90 ,
                    -90 ,
                    -90 ,
                } ;
                Vb.IsStartListMove = true ;
                Vb.step += 1 ;
            }
            else if (Vb.IsStartListMove) {
                WaistStartListMove (movingTcList , bAngle , ref Vb.step , 2) ;
            }
            break ;
        }
    }
    /// <summary>
    /// 下面导航／上面十字
    /// </summary>
    private void Reset_Y_cross () {
        // One move per call: the move at index step - 1 is performed in AI mode, then State_Y goes
        // to Zero until the state is set again. The routine ends when step reaches 7, one past the
        // six entries.
        if (State_Y == E_Ycross.One) {
            if (State != BoxesState.Normal) {
                State_Y = E_Ycross.Zero ;
            }
            else {
                if (Vb.step == 0) {
					if(IsEditCube){
                        addItween () ;
                    }
                    center_U = BoxBase.TextureidToKey (44) ;
                    movingTcList = new TextureControl[] {
                        center_F ,
                        center_R ,
                        center_U ,
                        center_R ,
                        center_U ,
                        center_F ,
                        
                    } ;
                    bAngle = new Int32[] {
                        90 ,
                        90 ,
                        90 ,
                        -90 ,
                        -90 ,
                        -90 ,
                        
                    } ;
                    Vb.step += 1 ;
                    Vb.IsStartListMove = true ;
                } 
                else if (Vb.IsStartListMove) {
                    RotationCenter = movingTcList[Vb.step - 1] ;
                    RotationAngle = bAngle[Vb.step - 1] ;
                    if (gameState == GameState.AI ) { 
                        BoxBase.RotationCube (RotationCenter , RotationAngle ,3, String.Empty) ;
                    }
                    Vb.step += 1 ;
                    if (Vb.step == movingTcList.Length + 1) {
                        TexturesRest () ;
                        Vb.State_Now = State_Y = E_Ycross.Zero ;
                    }
                    else {
                        State_Y = E_Ycross.Zero ;
                    }
                }
            }
        }
    }
    /// <summary>
    ///上面导航／角(叉)
    /// </summary>
    private void Reset_Y_corner () {
        // Seven moves alternating between center_R and center_U, with step id 4; this ends when
        // step becomes 8.
        if (State_Yc == E_Ycorner.One) {
            if (State != BoxesState.Normal) {
                State_Yc = E_Ycorner.Zero ;
            }
            else {
                if (Vb.step == 0) {
					if(IsEditCube){
                        addItween () ;
                    }
                    center_U = BoxBase.TextureidToKey (44) ;
                    movingTcList = new TextureControl[] {
                        center_R ,
                        center_U ,
                        center_R ,
                        center_U ,
                        center_R ,
                        center_U ,
                        center_R ,
                    } ;
                    bAngle = new Int32[] {
                        -90 ,
                        180 ,
                        90 ,
                        90 ,
                        -90 ,
                        90 ,
                        90 ,
                    } ;
                    Vb.step += 1 ;
                    Vb.IsStartListMove = true ;
                }
                else if (Vb.IsStartListMove) {
                    RotationCenter = movingTcList[Vb.step - 1] ;
                    RotationAngle = bAngle[Vb.step - 1] ;
                    if (gameState == GameState.AI ) { 
                        BoxBase.RotationCube (RotationCenter , RotationAngle , 4 , String.Empty) ;
                    }
                    Vb.step += 1 ;
                    if (Vb.step == movingTcList.Length + 1) {
                        TexturesRest () ;
                        Vb.State_Now = State_Yc = E_Ycorner.Zero ;
                    }
                    else {
                        State_Yc = E_Ycorner.Zero ;
                    }
                }
            }
        }
    }
    
    private void Reset_U_corner () {
        switch (state_Uc ) {
        case E_Ucorner.One: 
            if (State != BoxesState.Normal) {
                state_Uc = E_Ucorner.Zero ;
                break ;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                // Nine moves across center_R, center_U and center_D with step id 5. center_D is
                // used as it stands, since no method here assigns it.
                movingTcList = new TextureControl[] {
                    center_R ,
                    center_U ,
                    center_R ,
                    center_D ,
                    center_R ,
                    center_U ,
                    center_R ,
                    center_D ,
                    center_R ,
                } ;
                bAngle = new Int32[] {
                    180 ,
                    180 ,
                    90 ,
                    90 ,
                    -90 ,
                    180 ,
                    90 ,
                    -90 ,
                    90 ,
                } ;
                Vb.step += 1 ;
                Vb.IsStartListMove = true ;
            }
            else if (Vb.IsStartListMove) {
                RotationCenter = movingTcList[Vb.step - 1] ;
                RotationAngle = bAngle[Vb.step - 1] ;
                if (gameState == GameState.AI ) { 
                    BoxBase.RotationCube (RotationCenter , RotationAngle , 5 , String.Empty) ;
                }
                Vb.step += 1 ;
                if (Vb.step == movingTcList.Length + 1) {
                    TexturesRest () ;
                    Vb.State_Now = state_Uc = E_Ucorner.Zero ;
                }
                else {
                    state_Uc = E_Ucorner.Zero ;
                }
            }
            break ;
        // Performs the single rotation already held in RotationCenter and RotationAngle, then
        // returns to Zero and turns checking back on.
        case E_Ucorner.Rest: 
            if (State != BoxesState.Normal) {
                state_Uc = E_Ucorner.Zero ;
                break ;
            }
            if (gameState == GameState.AI ) { 
                BoxBase.RotationCube (RotationCenter , RotationAngle , 5 , String.Empty) ;
            }
            state_Uc = E_Ucorner.Zero ;
            Vb.IsCheckTc = true ;
            break ;
        }
    }
    /// <summary>
    /// While play is set and the cube is idle, one Stepbps entry is replayed per frame. Its id is
    /// turned into a centre texture and its angle, step id and stepEx are passed on; gameState is
    /// not checked. When the list runs out, Over is written to both State_oll and Vb.State_Now and
    /// control passes to Bk.pllcontrol. Vb.step is not rewound here.
    /// </summary>
    private void Reset_oll () {
        switch (State_oll) {
        case E_oll.play:
            if (State != BoxesState.Normal) {
                break ;
            }
            if (Vb.step == 0 && IsEditCube) {
                addItween () ;
            }
            if (Vb.step < Stepbps.Count) {
                BoxPos temp = Stepbps[Vb.step] ;
                TextureControl tc = BoxBase.TextureidToKey(temp.id) ;
                BoxBase.RotationCube (tc ,temp.angle,temp.StepId ,temp.stepEx) ;
                Vb.step ++ ;
            }
            else {
                Vb.State_Now = Bc.State_oll = E_oll.Over ;
                Bk.pllcontrol () ;
            }
            break;
        }
    }
	/// <summary>
	/// Same replay as Reset_oll; at the end it returns to zero and hands over to Bk.F2Lcontrol.
	/// </summary>
	private void Reset_P2L () {
        switch (state_p2l) {
        case E_P2L.play:
            if (State != BoxesState.Normal) {
                break ;
            }
            if (Vb.step == 0 && IsEditCube) {
                addItween () ;
            }
            if (Vb.step < Stepbps.Count) {
                BoxPos temp = Stepbps[Vb.step] ;
                TextureControl tc = BoxBase.TextureidToKey(temp.id) ;
                BoxBase.RotationCube (tc ,temp.angle,temp.StepId ,temp.stepEx) ;
                Vb.step ++ ;
            }
            else {
                state_p2l = E_P2L.zero ;
                Bk.F2Lcontrol () ;
            }
            break;
        }
       
    }
    /// <summary>
    /// Replays like the others, but passes an empty stepEx, adds no edit marker, and at the end
    /// only returns to idle without calling Bk.
    /// </summary>
    private void Reset_Scross () {
        switch (state_Scross) {
        case E_Scross.play:
            if (State != BoxesState.Normal) {
                break ;
            }
            if (Vb.step < Stepbps.Count) {
                BoxPos temp = Stepbps[Vb.step] ;
                TextureControl tc = BoxBase.TextureidToKey(temp.id) ;
                BoxBase.RotationCube (tc ,temp.angle,temp.StepId ,String.Empty) ;

                Vb.step ++ ;
            }
            else {
                
                state_Scross = E_Scross.Zreo ;
            }
            break;
        }
       
    }
    /// <summary>
    /// Same replay as Reset_oll; at the end it returns to Zero, logs, and calls Bk.pllcontrol
    /// again.
    /// </summary>
    private void Reset_pll () {
        switch (State_pll) {

        case E_pll.play:
            if (State != BoxesState.Normal) {
                break ;
            }
            if (Vb.step == 0 && IsEditCube) {
                addItween () ;
            }
            if (Vb.step < Stepbps.Count) {
                BoxPos temp = Stepbps[Vb.step] ;
                TextureControl tc = BoxBase.TextureidToKey(temp.id) ;
                BoxBase.RotationCube (tc ,temp.angle,temp.StepId ,temp.stepEx) ;
                Vb.step ++ ;
            }
            else {
                print ("this is pll over!!!!") ;
                State_pll = E_pll.Zero ;
                Bk.pllcontrol () ;

            }
            break;
        }
    }

    /// <summary>
    /// 上面导航／U层边
    /// </summary>
    private void Reset_U_edge () {
        if (State_Ue == E_Uedge.One) {
            if (State != BoxesState.Normal) {
                State_Ue = E_Uedge.Zero ;
                return;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                // Eleven moves between center_R and center_U with step id 6; this ends when step
                // becomes 12.
                movingTcList = new TextureControl[] {
                    center_R ,
                    center_U ,
                    center_R ,
                    center_U ,
                    center_R ,
                    center_U ,
                    center_R ,
                    center_U ,
                    center_R ,
                    center_U ,
                    center_R ,
				} ;
                bAngle = new Int32[] {
                    -90 ,
                    90 ,
                    -90 ,
                    -90 ,
                    -90 ,
                    -90 ,
                    -90 ,
                    90 ,
                    90 ,
                    90 ,
                    180 ,
                } ;
                Vb.step += 1 ;
                Vb.IsStartListMove = true ;
            }
            else if (Vb.IsStartListMove) {
                RotationCenter = movingTcList[Vb.step - 1] ;
                RotationAngle = bAngle[Vb.step - 1] ;
                if (gameState == GameState.AI ) { 
                    BoxBase.RotationCube (RotationCenter , RotationAngle , 6 , String.Empty) ;
                }
                Vb.step += 1 ;
                if (Vb.step == movingTcList.Length + 1) {
                    TexturesRest () ;
                    Vb.State_Now = State_Ue = E_Uedge.Zero ;
                }
                else {
                    State_Ue = E_Uedge.Zero ;
                }
            }
        }
    }
    /// <summary>
    /// 后面导航/魔方中心
    /// </summary>
    private void Reset_C_Center () {
        switch (State_Cc) {
        case E_Center.Two: 
            if (State != BoxesState.Normal) {
                State_Cc = E_Center.Zero ;
                break ;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                // Fourteen moves over all six centres. Entries 7 and 14 are scaled by
                // Vb.IsAngleInveser, so a value of -1 turns -90 into 90 and 90 into -90.
                movingTcList = new TextureControl[] {
                    center_U ,
                    center_D ,
                    center_F ,
                    center_B ,
                    center_R ,
                    center_L ,
                    center_U ,
                    center_R ,
                    center_L ,
                    center_F ,
                    center_B ,
                    center_U ,
                    center_D ,
                    center_L ,
                } ; 
                bAngle = new Int32[] {
                    -90 ,
                    90 ,
                    90 ,
                    -90 ,
                    90 ,
                    -90 ,
                    -90 * Vb.IsAngleInveser ,
                    -90 ,
                    90 ,
                    -90 ,
                    90 ,
                    90 ,
                    -90 ,
                    90 * Vb.IsAngleInveser ,
                } ;
                Vb.step += 1 ;
                Vb.IsStartListMove = true ;
            }
            else if (Vb.IsStartListMove) {
                RotationCenter = movingTcList[Vb.step - 1] ;
                RotationAngle = bAngle[Vb.step - 1] ;
                if (gameState == GameState.AI ) { 
                    BoxBase.RotationCube (RotationCenter , RotationAngle,7,String.Empty) ;
                }
                Vb.step++ ;
                if (Vb.step == movingTcList.Length + 1) {
                    TexturesRest () ;
                    Vb.State_Now = State_Cc = E_Center.Zero ;
                }
                else {
                    State_Cc = E_Center.Zero ;
                }
            }
            break ;
        case E_Center.one: 
            if (State != BoxesState.Normal) {
                State_Cc = E_Center.Zero ;
                break;
            }
            if (Vb.step == 0) {
				if(IsEditCube){
                    addItween () ;
                }
                // Twelve moves: four passes of U, R, L, with U turning 90 or 180 and R and L
                // together turning 90 or -90.
                movingTcList = new TextureControl[] {
                    center_U ,
                    center_R ,
                    center_L ,
                    center_U ,
                    center_R ,
                    center_L ,
                    center_U ,
                    center_R ,
                    center_L ,
                    center_U ,
                    center_R ,
                    center_L ,
                } ;
                bAngle = new Int32[] {
                    90 ,
                    90 ,
                    90 ,
                    180 ,
                    -90 ,
                    -90 ,
                    90 ,
                    90 ,
                    90 ,
                    180 ,
                    -90 ,
                    -90
                } ;
                Vb.step += 1 ;
                Vb.IsStartListMove = true ;
            }
            else if (Vb.IsStartListMove) {
                RotationCenter = movingTcList[Vb.step - 1] ;
                RotationAngle = bAngle[Vb.step - 1] ;
                if (gameState == GameState.AI ) { 
                    BoxBase.RotationCube (RotationCenter , RotationAngle , 7 , String.Empty) ;
                }
                Vb.step ++ ;
                if (Vb.step == movingTcList.Length + 1) {
                    TexturesRest () ;
                    Vb.State_Now = State_Cc = E_Center.Zero ;
                }
                else {
                    State_Cc = E_Center.Zero ;
                }
            }
            
            break ;
        }
    }
    /// <summary>
    /// 重置AI启动条件(层级)
    /// </summary>
    public void AiReState () {
        // Sets all twelve routine states to idle and rewinds the step counter. IsStartListMove and
        // bAngle are left as they are.
        State_Wc = E_Cross.Zero ;
        State_BC = E_Dcorner.Zero ;
        State_Me = E_Medge.Zero ;
        state_Uc = E_Ucorner.Zero ;
        State_Yc = E_Ycorner.Zero ;
        State_Y = E_Ycross.Zero ;
        State_Ue = E_Uedge.Zero ;
        State_Cc = E_Center.Zero ;
        state_p2l = E_P2L.zero;
        State_pll = E_pll.Zero;
        State_oll = E_oll.Zero;
        state_Scross = E_Scross.Zreo;
        Vb.step = 0 ;
        Vb.HomingTc = null;
    }
    /// <summary>
    /// 重置每一个block 以及text 以及重置hash表
    /// </summary>
    /// <param name="yes">默认的值初始化值 或  保存的值</param>
    public void ReSetHash (bool  yes) {
        // Both tables are rebuilt from scratch, keyed by InitId. Each box's Reset receives the
        // flag, and each sticker's TextureId is set back to its InitId. A repeated InitId makes
        // Add throw.
        Vb.EbIdToInitId = new Hashtable () ;
        foreach (EveryBox eb in Vb.AllEb) {
            eb.Reset (yes) ;
            Vb.EbIdToInitId.Add (eb.InitId , eb.InitId) ;
        }
        Vb.textureIdToInitId = new Hashtable () ;
        foreach (TextureControl tc in Vb.AllTexture) {
            Vb.textureIdToInitId.Add (tc.InitId , tc.InitId) ;
            tc.TextureId = tc.InitId;
        }
    }
    /// <summary>
    /// 进入当前魔方期初始化操作
    /// </summary>
    public void Click () {
        // The click is ignored while the GUI is animating, while not in selection mode, or while
        // menu 2 is away from its start position.
        if (BoxBase.GuiIsMoving) {
            return ;
        }
        if (BoxBase.Ac.selectState != AnimationControl.SelectState.Selelct) {
            return ;
        }
        if (At.MenuList[2].pos != At.MenuList[2].InitTarget) {
            return ;
        }

        // Points the BoxBase and AnimationControl statics at this cube, so the shared code acts on
        // it from now on.
        BoxBase.Ac.Vb = BoxBase.Vb = Vb ;
        BoxBase.Ac.Bc = BoxBase.Bc = Bc ;
        
        BoxBase.Ac.IconCamera.enabled = false ;
        BoxBase.Ac.selectState = AnimationControl.SelectState.Normal ;
        BoxBase.Ac.IvCamera.gameObject.SetActive (true) ;
        
        
        At.TranReStep.gameObject.SetActive (!Bc.IsEditCube) ;
        BoxBase.allGT.MenuList[0].isShowAI =BoxBase.allGT.MenuList[1].isShowAI = true;
        MenuControl mc = BoxBase.allGT.MenuList[0] ;
        mc.UpOrDown = true ;
        mc.Speed = 1000;
        mc = BoxBase.allGT.MenuList[2] ;
        mc.UpOrDown = true ;
        mc.Speed = 1000;
        
        BoxBase.Dr.cameraTargetX = Vb.parentInitPos.x ;
        BoxBase.Dr.cameraPosX = BoxBase.Ac.MyCenter.localPosition.x ;
        BoxBase.Dr.cameraMoveON =true;
        
        At.UL_CublName.alpha= 0f;
        BoxBase.allGT.UL_demoText.alpha= 0f;

        BoxBase.SetTransVisible (At.SelectTran , true);
        // The current step count is restored from the cube's "NowStep" key, which defaults to 0.
        Vb.StepNumber = PlayerPrefs.GetInt(transform.name+"NowStep");
        At.UL_Step.text = Vb.StepNumber.ToString ();
        At.UL_Hight.text = Vb.HightStep.ToString();
        // A cube that is already solved enters Init; otherwise play continues in Normal.
        gameState = StartIsOnce ()? GameState.Init:GameState.Normal;
        for (int i = 0; i < 6; i++) {
            At.NameList[i].color = Color.white ;
            At.NameSign[i].text = String.Empty ;
        }
        SetConfig (IsEditCube) ;
        
        // Turns off the parent's collider, so the selected cube doesn't react to further clicks.
        MyBoxCollider.enabled = false ;
		 At.L_super.text=string.Empty;
		
    }
    /// <summary>
    /// Writes one float per axis under keys of parent name + object name + tag + axis index. For
    /// example, tag "P" gives keys ending in P0, P1 and P2.
    /// </summary>
    private void SavePos (Transform t , Vector3 v ,String s) {
        for (int i = 0; i < 3; i ++) {
            PlayerPrefs.SetFloat (t.parent.name+t.name+s+i.ToString () , v[i]) ;
        }
    }
    /// <summary>
    /// Only renderers in Vb.SelectedRender change; the list may be empty.
    /// </summary>
    public void ReMaterial (bool isBlack) {
        Material m = isBlack == true ? MaterialBlack : MaterialWhite ;
        if (Vb.SelectedRender.Count != 0) {
            foreach (Renderer r in Vb.SelectedRender) {
                r.material = m ;
            }
        }
    }
    public bool StartIsOnce () {
        // Solved when every sticker is at home. When BoxBase.Bc.IsCenTerNeedhoming is set, each
        // centre sticker's box (slot 4) must also have zero local Euler angles.
        foreach (TextureControl tc in Vb.AllTexture) {
            if (tc.TextureId != tc.InitId) {
                return false;
            }
            if(BoxBase.Bc.IsCenTerNeedhoming){
                if ((tc.TextureId%10) == 4&&tc.MyEb.transform.localEulerAngles!=Vector3.zero) {
                    return false;
                }
            }
        }
        return true ;
    }
    public void SetAHVisible (bool on) {
        BoxBase.SetTransVisible (At.AIButton , on);
        BoxBase.SetTransVisible (At.HintButton , on) ;
    }
    /// <summary>
    /// Saves each box's local position, rotation and id; centre boxes (id % 10 == 4) also save
    /// formAngle. All keys start with the box's parent name, which is this cube's name.
    /// </summary>
    private void GameInstallOnlyOnce () {
        foreach (EveryBox eb in Vb.AllEb) {
            Transform t = eb.transform ;
            Vector3 pos = eb.transform.localPosition ;
            Vector3 rotation = eb.transform.localEulerAngles ;
            if ((eb.id % 10 == 4)) {
                PlayerPrefs.SetFloat (t.parent.name+"FormAngle"+t.name , eb.formAngle) ;
            }
            SavePos (t , pos , "P") ;
            SavePos (t , rotation , "R") ;
            PlayerPrefs.SetInt (eb.transform.parent.name+"CublId"+eb.transform.name , eb.id) ;
        }
    }
    /// <summary>
    /// 重新定制当前所选的魔方ui灯光 
    /// </summary>
    /// <param name="isEdit"> true 配置界面  false 游戏AI界面</param>
    private void SetConfig (bool isEdit) {
        
        // On the first entry from Normal, the cube switches to Edit and every non-centre sticker
        // is blanked with MaterialEdit and InitColor -1. Later entries restore the remembered mode
        // instead.
        if (isEdit) {
            if (TempgameState == GameState.Normal) {
                Bc.TempgameState =  Bc.gameState = GameState.Edit ;
                foreach (TextureControl tc in Vb.AllTexture) {
                    if (tc.TextureId % 10 != 4) {
                        tc.MyRenderer.material = Bc.MaterialEdit;
                        tc.InitColor = -1;
                    }
                }
            }
            else {
                Bc.gameState = Bc.TempgameState ;
            }
			At.ButtonsTextures.gameObject.SetActive (true) ;
			// The reposition button is shown only when no step labels exist.
			if(At.StepLabels.childCount == 0){
				At.RePosButton.gameObject.SetActive (true) ;
			}
			
            At.Labels.gameObject.SetActive (false) ;
            At.Checkbox_r.gameObject.SetActive (false) ;
            At.Slider.gameObject.SetActive (false) ;
            At.SliderSpeed.gameObject.SetActive (false) ;
            At.Slider1.gameObject.SetActive (true) ;
            BoxBase.SetTransVisible(At.HintButton , true);
            At.UL_Hint.text = "读取" ;
            At.UL_ReButton.text = "编辑" ;
            // The AI button appears only when IsChecked finds every sticker coloured.
            BoxBase.SetTransVisible(At.AIButton , IsChecked ())  ;  
            At.UL_AIButton.text = "AI " ;
        }
        else {
            At.ButtonsTextures.gameObject.SetActive (false) ;
            At.RePosButton.gameObject.SetActive (false) ;
            At.SliderSpeed.gameObject.SetActive (true) ;
            At.Slider.gameObject.SetActive (true) ;
            At.Checkbox_r.gameObject.SetActive (true) ;
            At.Slider1.gameObject.SetActive (false) ;
            At.Labels.gameObject.SetActive (true) ;
            At.UL_Hint.text = "步进" ;
            At.UL_ReButton.text = "重新开始" ;
            At.UL_AIButton.text = "AI" ;
            BoxBase.SetTransVisible (At.StopTran , true) ;
            BoxBase.SetTransVisible (At.StartTran , true) ;

            // AI and Hint are hidden while the cube is in Init, that is, already solved.
            if (gameState == GameState.Init) {
                SetAHVisible (false) ;
            }
            else {
                SetAHVisible (true) ;
            }
            
        }
        foreach (Transform t in At.LocatorTextures) {
            t.gameObject.SetActive (true);
        }
		At.RotateLock.gameObject.SetActive(true);
		if(isonce &&transform.name =="C"){
			foreach(MapsClick mc in BoxBase.allGT.AllMC){
				mc.StartC();
			}
            isonce = false;
		}
    }

    /// <summary>
    /// Appends a marker entry with isItween set to BoxBase.allPos; it carries no rotation.
    /// </summary>
    private void addItween () {

        BoxPos bp  = new BoxPos ();
        bp.isItween = true ;
        BoxBase.allPos.Add (bp) ;
    }
    public void FlashOff () {
        // Stops both flash effects and restores full alpha on their sprites, so nothing stays
        // half-faded.
        BoxBase.allGT.flash[0].FlashOn = BoxBase.allGT.flash[1].FlashOn = false ;
        foreach (UISprite ui in At.flash[0].UIs) {
            ui.alpha = 1f ; 
        }
        foreach (UISprite ui in At.flash[1].UIs) {
            ui.alpha = 1f ; 
        }

    }
    /// <summary>
    /// Returns false as soon as any sticker still has InitColor -1, the value SetConfig writes when
    /// it blanks a sticker.
    /// </summary>
    public bool IsChecked () {
        foreach (TextureControl tc in Vb.AllTexture) {
            if (tc.InitColor == -1) {
                return false ; 
            }
        }
        return true ;
    }

    /// <summary>
    /// Four tables of angles keyed by 1, 3, 5 and 7. Each table maps its own key to 0 and the
    /// opposite key to 180, and the other two keys to -90 and 90; for example, Hash_MPos3 maps 7 to
    /// -90.
    /// </summary>
    private void HashMPos () {
        Vb.Hash_MPos1.Add (1,0) ;
        Vb.Hash_MPos1.Add (3,-90) ;
        Vb.Hash_MPos1.Add (5,90) ;
        Vb.Hash_MPos1.Add (7,180) ;
        
        Vb.Hash_MPos3.Add (3,0) ;
        Vb.Hash_MPos3.Add (7,-90) ;
        Vb.Hash_MPos3.Add (1,90) ;
        Vb.Hash_MPos3.Add (5,180) ;
        
        Vb.Hash_MPos5.Add (5,0) ;
        Vb.Hash_MPos5.Add (1,-90) ;
        Vb.Hash_MPos5.Add (7,90) ;
        Vb.Hash_MPos5.Add (3,180) ;
        
        Vb.Hash_MPos7.Add (7,0) ;
        Vb.Hash_MPos7.Add (5,-90) ;
        Vb.Hash_MPos7.Add (3,90) ;
        Vb.Hash_MPos7.Add (1,180) ;
    }
    public void SetStepvisible (bool on) {
        // Shows or hides the three controls by scaling them to one or to zero, not by deactivating
        // them.
        Vector3 v = on ? Vector3.one : Vector3.zero;
        At.StepBackTran.localScale = v;
        At.Checkbox.localScale = v;
        At.Slider1.localScale = v;
    }
    public void ShowExPianation (String s,Color myC) {
        // Creates a floating label next to Tran_Step, sets its text and colour, and gives it a
        // total offset of 500 units downward with alpha animation on.
        Transform t = Instantiate (BoxBase.Ac.Prefabs_showLabel) as Transform ;
        ShowText st = t.GetComponent<ShowText> ();
        t.parent = At.Tran_Step.parent ;
        Transform agui = At.Tran_Step ;
        t.localPosition = agui.localPosition ;
        t.localEulerAngles = Vector3.zero ;
        t.localScale = Vector3.one ;
        st.showString = s ;
        st.myColor = myC ;
        st.TotalPos = new Vector3 (0 , -500 , 0) ;
        st.alphaOn = true ;
    }
    public Color LevelColor (int l) {
        // The sign is ignored, so -3 and 3 both give yellow. 4 gives RGB 255, 127, 0, and anything
        // outside 1 to 5 gives white.
        l =Mathf.Abs (l) ;
        switch (l) {
        case 1:
            return Color.green ;
        case 2:
            return Color.blue ;
        case 3:
            return Color.yellow ;
        case 4:
            return new Color (255 / 255f,127/255f,0/255f,255/255f) ;
        case 5:
            return Color.red ;
        default:
            return Color.white ;
        }
    }
    public int ResetLevel (int uStep , int sysStep) {
        // The sign shows who used fewer moves, negative when the player did. The bands are 0 for a
        // tie, 1 to 9 give 1, 10 to 19 give 2, 20 to 39 give 3, 40 to 79 give 4, and 80 or more
        // give 5. For example, player 45 against system 60 gives -15, so -2.
        int deltaLevel = uStep - sysStep ;
        int level = deltaLevel < 0 ? -1 : 1 ;
        deltaLevel = Mathf.Abs (deltaLevel) ;
        
        if (deltaLevel == 0) {
            return 0 ;
        }
        if (deltaLevel < 10) {
            return 1 * level ;
        }
        if (deltaLevel < 20) {
            return 2* level ;
        }
        if (deltaLevel < 40) {
            return 3* level ;
        }
        if (deltaLevel < 80) {
            return 4* level ;
        }
        return 5*level ;
    }
    /// <summary>
    /// Negative levels, where the player beat the system, pick one set of messages; positive levels
    /// pick the other. Zero and any value outside -5 to 5 give the tie text.
    /// </summary>
    public string getWinedEx (int l) {
        if (l == -1) {
            return "小胜电脑" ;
        }
		if (l == -2) {
			return "算你牛" ;
		}
		if (l == -3) {
			return "你是高手" ;
		}
        if (l == -4) {
            return "你够狠" ;
        }
        if (l == -5) {
            return "屎上无双" ;
        }
        if (l == 1) {
            return "AI将你击败" ;
        }
        if (l == 2) {
            return "AI完败你" ;
        }
		if (l == 3) {
			return "AI将你秒成渣" ;
		}
        if (l == 4) {
            return "大侠请重新来过" ;
        }
        if (l == 5) {
            return "AI独求败" ;
        }
        return "与系统平手" ;
    }
	/// <summary>
	/// Reads four slash-separated fields: sticker ids, rotation codes, box ids and centre angles.
	/// The raw strings are stored under the cube's name and the saved steps are cleared. Then entry
	/// i of each list is written for box i, with the same key scheme as GameInstallOnlyOnce.
	/// </summary>
	public void LoadCubeStatusFromJson(string json){
		string tid =""; string prcode  =""; string eid =""; string fangle="";
		JsonData Jobj =JsonMapper.ToObject(json);
		tid = Jobj["tid"].ToString().Trim();
		prcode = Jobj["prcode"].ToString().Trim();
		eid = Jobj["eid"].ToString().Trim();
		fangle= Jobj["fangle"].ToString().Trim();
		string strcubeName = transform.name;
		PlayerPrefs.SetString(strcubeName+"PRCODE",prcode);
		PlayerPrefs.SetString(strcubeName+"ALLTEXTUREID",tid);
		PlayerPrefs.SetString(strcubeName+"STEPSCODE",string.Empty);
		PlayerPrefs.SetString(strcubeName+"ALLEBID",eid);
		PlayerPrefs.SetString(strcubeName+"FANGLE",fangle);
		// Empty entries are removed, so "3//5" gives two entries. Each list needs at least as many
		// entries as there are boxes or textures, or indexing throws. Non-numeric ids make
		// int.Parse throw.
		char[] tempchar={'/'};string[] sTIds = tid.Split(tempchar,StringSplitOptions.RemoveEmptyEntries);
		string[] spcode = prcode.Split(tempchar,StringSplitOptions.RemoveEmptyEntries);

		string[] eids = eid.Split(tempchar,StringSplitOptions.RemoveEmptyEntries);
		string[] angles =fangle.Split(tempchar,StringSplitOptions.RemoveEmptyEntries);		

		for(int i=0;i<Vb.AllEb.Count;i++){
			EveryBox eb = Vb.AllEb[i];
			Transform t = eb.transform;
			string code =spcode[i];
			int idid =int.Parse(eids[i]);
			Vector3 emptyV =Vector3.zero;
			// Box id 64 keeps a zero position; any other id is looked up in Vb.IdToPos.
			if(idid!=64){
				emptyV = (Vector3)Vb.IdToPos[idid];
			}
			Vector3 v = BoxBase.WebCodetoCube(code,"R");
			SavePos(t,emptyV,"P");
			SavePos(t,v,"R");
			PlayerPrefs.SetInt(Bc.transform.name+"CublId"+t.name,idid);
			int angle = BoxBase.CodeToAngle(angles[i]);
			// Whether to save a centre angle is decided by the box's current id, not by the id
			// just loaded.
			if(eb.id %10 ==4){
				PlayerPrefs.SetFloat(Bc.transform.name+"FormAngle"+t.name,angle);
			}
            if (Vb.AllEb[i].myCubeRender != null) {
                Vb.AllEb[i].myCubeRender.material = Bc.MaterialBlack;
            }
		}
		for(int i=0;i<Vb.AllTexture.Count;i++){
			TextureControl tc =Vb.AllTexture[i];
			
			// Each loaded sticker id is saved under the sticker's InitId, so the order of
			// Vb.AllTexture must match the order in the JSON.
			int _ids =int.Parse(sTIds[i]);
			PlayerPrefs.SetInt(Bc.transform.name+"TextureId"+tc.InitId.ToString(),_ids);
		}
	}
	/// <summary>
	/// Replaces BoxBase.allPos with the moves parsed from the slash-separated "steps" field. Each
	/// move is decoded by GetStepIdandAngle and tagged with step id -2. The prompt then reports how
	/// many moves were loaded.
	/// </summary>
	public void LoadCubeStepsForJson(string json){
		JsonData Jobj =JsonMapper.ToObject(json);
		
		char[] tempchar={'/'};
		string cSTEPS = Jobj["steps"].ToString().Trim();
		string[] stepCode = cSTEPS.Split(tempchar,StringSplitOptions.RemoveEmptyEntries);
		BoxBase.allPos.Clear();

		foreach(string s in stepCode){
			int angle = 0;int id = BoxBase.GetStepIdandAngle(s,ref angle);
			BoxPos bq = new BoxPos();
			bq.id = id;bq.angle = angle ;
			bq.StepId = -2;
			BoxBase.allPos.Add(bq);
			
		}
		int stepNumber =BoxBase.allPos.Count;
		BoxBase.allGT.UL_Prompt.text  = "玩家"+BoxBase.NetPlayerName+"\n需要" + stepNumber.ToString()
			+ "步 [ffff00]你呢？ ";
	}
}
