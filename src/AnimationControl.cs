/*
 * Drives the cube's animated turns and the playback built on them. Each frame Update fades the
 * start screen, takes the next queued face turn from Vb.WillRotationCenter and
 * Vb.WillRotationAngle when Bc is idle, eases it, and then re-parents the moved boxes and rewrites
 * their box and texture ids through the IdRotation tables. It also replays BoxBase.allPos, one
 * entry per idle frame, for step solving or demo playback, and eases whole-cube turns begun by
 * StartAllCubeRotate. Bc.State works as the shared lock: both animations here set it to Moving and
 * set it back to Normal only when they finish, so replayed steps wait their turn. Progress,
 * purchases and cube layout are kept in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnimationControl : MonoBehaviour 
{	
	private AndroidJavaClass mJc;
	private AndroidJavaObject mJo;
	
	public AudioClip S_notify;
	public AudioClip S_Error;
	public AudioClip S_Restore;
	public AudioClip S_Click;
	public AudioClip S_Rotation;
	
	public Transform Prefabs_Error;
	public Transform Prefabs_AiStep;
	public Transform RotationReference;
	public Transform Prefabs_Dipper;
	public Transform Prefabs_showLabel;
	public Transform Prefabs_Help;
	public Transform Prefabs_openPhone;
	public Transform Prefabs_topCenter_Sphere;
	public Transform Prefabs_parent;
	public Transform Prefabs_center;
	public Transform Pj_button;
	
	/// <summary>
	/// Index into BoxBase.allPos of the next step to replay. Step replay and demo playback share
	/// it, and both starters reset it to 0.
	/// </summary>
	private int step;
	private bool isStartSteps;
	
	public Transform SpheretoPrefabs;
	public Transform arrowPrefabs;
	
	public Transform MyCenter;
	public bool isCubeRotation;
	public EveryBox RotationCenter;
	public BoxesControl Bc;
	public _Variables Vb;
	public AllGuiTran AG;
	
	private float cameraPosX;
	public float cameraTargetX;
	public bool cameraMoveON;
	private float nowCameraPosX;
	/// <summary>
	/// Target angle of the turn being eased. Face turns from WillRotation and whole-cube turns from
	/// StartAllCubeRotate both use this field and Velocity.
	/// </summary>
	private float toAngle;
	private bool rotationOn;
	private float Velocity;
	private Quaternion targetQ;
	public SelectState selectState = SelectState.Selelct;
	public int RotationAngle = -1;
	/// <summary>
	/// SmoothDamp time for whole-cube turns, reset on each start to 0.05 + slider value * 0.2; a
	/// slider value of 0.5 gives 0.15.
	/// </summary>
	public float smooth = 0.1f;
	/// <summary>
	/// Once this reaches 0, the start-screen fade block in Update no longer runs.
	/// </summary>
	private float screenAlpha = 1;
	/// <summary>
	/// Both curves are evaluated at Time.time. curve holds 1 until 2.5 s and falls to 0 at 3.5 s;
	/// curve1 makes the same fall one second earlier.
	/// </summary>
	AnimationCurve curve;
	AnimationCurve curve1;
	
	Vector2 vPos;
	public Camera MainCamera;
	public Camera GuiCamera;
	public Camera IvCamera;
	public Camera IconCamera;
	
	private float Camera1Width;
	private bool isDemoPlay;
	public CameraControl[] Cameries;
	public List<IconControl> IconArray = new List<IconControl>();
	public int NowClickedTcId;
	
	/// <summary>
	/// The boxicon parent.
	/// </summary>
	public Transform BoxIconParent;
	public Transform IconPerject;
		
	#region 旋转组方块的变量
		/// <summary>
		/// AllRotateEb is non-null only while a whole-cube turn is being eased; Update clears it
		/// when the turn completes.
		/// </summary>
		EveryBox AllRotateEb;
		Vector3 AxisPos = Vector3.up;
		float angle;
		float fromAngle;
		Vector3 initRotate;
		Transform nowRotateTran;
		bool inverse;
	#endregion
	
	public inscube NowInscube;
	public SceneBoundsControl NowMegecCube;
	private Ray ray;
	private RaycastHit HitInfo;
	
	/// <summary>
	/// Starts replaying BoxBase.allPos from the first entry; Update advances it.
	/// </summary>
	public void ReStartStep()
	{
		BoxBase.isDemoPlay = true;
		step = 0;
		isStartSteps = true;
	}
	
	/// <summary>
	/// A ';'-separated id acts on its second part: "0" sets the upgrade flag, "1" adds 5 to
	/// BuyedStepNum (GetInt gives 0 when unset), and any other value, for example "7", stores
	/// "7MBUYED" = "T". Bare ids "30" and "5" are then matched on their own.
	/// </summary>
	public void isBuySuccess(string buyId)
	{
		string[] ids = buyId.Split(';');
		if(ids.Length>1)
		{
			string partId = ids[1];
			if(partId=="0")
			{
				PlayerPrefs.SetInt("BuyedUpgrade",1);
			}
			else if(partId=="1")
			{
				int stepNum = PlayerPrefs.GetInt("BuyedStepNum");
				stepNum +=5;
				PlayerPrefs.SetInt("BuyedStepNum",stepNum);
			}
			else
			{
				PlayerPrefs.SetString(partId+"MBUYED","T");
			}
		}
		
		if(buyId=="30")
		{
			PlayerPrefs.SetInt("BuyedUpgrade",1);
		}
		else if(buyId == "5")
		{
			int stepNum = PlayerPrefs.GetInt("BuyedStepNum");
			stepNum +=5;
			PlayerPrefs.SetInt("BuyedStepNum",stepNum);
		}
	}
	
	/// <summary>
	/// Enters Demo state with zeroed counters. Update replays allPos with each entry's stepEx and
	/// calls StopDemoPlay once the list is used up.
	/// </summary>
	public void DemoPlay()
	{
		Bc.gameState = BoxesControl.GameState.Demo;
		Bc.AiReState();
		Bc.isDemoPlay = true;
		isDemoPlay = true;
		BoxBase.isDemoPlay = true;
		step=0;
		Vb.StepNumber = 0;
	}
	
	/// <summary>
	/// NowClickedTcId holds a face number in its tens and a tile index in its units; 47 gives face
	/// 4, tile 7. The angle tests use exact equality with 90 and 270.
	/// </summary>
	bool isChangeRotate(Vector3 rV)
	{
		int NowId= NowClickedTcId/10;
		int tileIndex= NowClickedTcId%10;
		if(Mathf.Abs(rV.x)==90)
		{
			print("x=90");
			if(Mathf.Abs(rV.y)==90||Mathf.Abs(rV.y)==270)
			{	
				print("y=90");
				return	true;
			}
			if(tileIndex==7||tileIndex==1)
			{
				return	true;
			}
			else if(NowId==4)
			{
				if(tileIndex==3||tileIndex==5)
				{
					return	true;
				}
			}
		}
		else if(Mathf.Abs(rV.y)==90)
		{
			if(Mathf.Abs(rV.z)==90)
			{
				return	true;
			}
			if(tileIndex==3||tileIndex==5)
			{
				return	true;
			}
		}
		return	false;
	}
	/// <summary>
	/// Starts all cube rotation.
	/// </summary>
	/// <param name="eb">Eb.</param>
	/// <param name="angle">Angle.</param>
	/// <param name="isChangeId">If set to <c>true</c> is change identifier.</param>
	public void StartAllCubeRotate(EveryBox eb, int angle,bool isChangeId=false)
	{
		// A call while the boxes are not Normal is ignored, so a new whole-cube turn never starts
		// mid-animation.
		if(Bc.State!=BoxesControl.BoxesState.Normal)
		{
			return;
		}
		nowRotateTran = Bc.transform;
		Vector3 ea=BoxBase.VectorToInt(nowRotateTran.localEulerAngles);
		nowRotateTran.localEulerAngles=ea;
		Vector3 axis=Vector3.zero;
		// When no axis position comes back (zero), a temporary "BoxParent" is inserted above Bc
		// and turned from identity around the returned axis. Update finds it by that name and
		// removes it afterwards.
		AxisPos = BoxBase.getRotateAxisPos(ref axis);
		if(AxisPos == Vector3.zero)
		{
			Transform boxParent= Instantiate(Prefabs_parent)as Transform;
			boxParent.parent = Bc.transform.parent;
			boxParent.localRotation = Quaternion.identity;
			boxParent.localPosition = Vector3.zero;
			boxParent.localScale = Vector3.one;
			boxParent.name ="BoxParent";
			Bc.transform.parent = boxParent;			
			nowRotateTran = boxParent;
			initRotate = Vector3.zero;
			AxisPos = axis;
		}
		else
		{
			nowRotateTran = Bc.transform;
			initRotate = Bc.transform.localEulerAngles;
		}
		// Boxes 4, 24 and 54 turn the other way; angle 90 on box 24 becomes -90.
		inverse = (eb.id == 4)|| (eb.id == 24)|| (eb.id == 54);
		int Angle=inverse?angle*-1:angle;
		// A 180-degree turn ignores the inverse flag. It makes the axis positive before
		// BoxBase.GetRotate180AxisPos picks the final axis.
		if(angle==180)
		{
			Angle =angle;
			if(AxisPos == Vector3.left)
			{
				AxisPos = Vector3.right;
			}
			else if(AxisPos == Vector3.back)
			{
				AxisPos = Vector3.forward;
			}
			else if(AxisPos == Vector3.down)
			{
				AxisPos = Vector3.up;
			}
			AxisPos = BoxBase.GetRotate180AxisPos(eb,AxisPos);
		}
		// With initRotate (0,90,0), axis up and Angle 90, the target is (0,180,0).
		Vector3 targetR = initRotate + AxisPos * Angle;
		
		targetQ = Quaternion.Euler(targetR);
		fromAngle = 0;
		toAngle = Angle;
		// Unless isChangeId is set, id bookkeeping runs through the box whose id is its opposite
		// colour times 10 plus 4. This uses the unflipped angle.
		if(!isChangeId)
		{
			int IdInit = BoxBase.FindTcOppositeEbInitColor(eb);
			int Id =IdInit*10+4;
			EveryBox e=BoxBase.EbidToKey(Id);
			BoxBase.RotationCubeformEb(e,angle,-1);
		}
		NGUITools.PlaySound(BoxBase.Ac.S_Rotation);
		smooth = 0.05f+BoxBase.allGT.Ui_Sd.value*0.2f;
		Bc.State = BoxesControl.BoxesState.Moving;
		// This is set last; from here Update eases the turn every frame through SelectAxis.
		AllRotateEb =eb;
	}
	///结束旋转组合模块
	public void StopAllCubeRotate()
	{
		// Clearing the box stops Update from easing the turn; Bc.State is left unchanged.
		AllRotateEb=null;
	}
	
	public void StopDemoPlay()
	{
		BoxBase.SetTransVisible(AG.DemoButton,true);
		Bc.AiReState();
		isDemoPlay = false;
		AG.UL_Stop.text = "返回";
		BoxBase.isDemoPlay = false;
	}
	
	/// <summary>
	/// Registers this component and DragRotate in BoxBase statics so that the arrow scripts can
	/// reach them. Start then reads Bc, Vb and AG back from BoxBase.
	/// </summary>
	void Awake()
	{
		WapsUnitySDK.init();
		BoxBase.Dr = transform.GetComponent<DragRotate>();
		BoxBase.Ac = transform.GetComponent<AnimationControl>();
		curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(2.5f, 1), new Keyframe(3.5f, 0));  
		curve1 = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1.5f, 1), new Keyframe(2.5f, 0));  
	}
	
	void Start ()
	{
		Bc = BoxBase.Bc;
		Vb = BoxBase.Vb;
		AG = BoxBase.allGT;
		BoxBase.allGT.UL_Step.text = Vb.StepNumber.ToString();
		BoxBase.allGT.UL_Hight.text = Vb.HightStep.ToString();
		BoxBase.allGT.UL_CublName.text = BoxBase.NowCubeName = "经典";
		BoxBase.allGT.UL_demoText.text = "(演示)";
	}
	
	void Update () {
		
		if(screenAlpha!=0)
		{
			screenAlpha = curve.Evaluate(Time.time);
			BoxBase.allGT.US_StartScreen.alpha = screenAlpha;
			BoxBase.allGT.US_StartIcon.alpha = curve1.Evaluate(Time.time);
			BoxBase.allGT.UL_StartsLabel.alpha = curve1.Evaluate(Time.time);
			// At the end of the fade, every alpha is forced to exactly 0 and each cube's collider
			// and Select state is enabled. The ShowKtplay counter keeps "more" hidden on the first
			// run and shows it on later runs.
			if(Mathf.Approximately(screenAlpha,0))
			{
				BoxBase.allGT.US_StartScreen.alpha = screenAlpha =BoxBase.allGT.US_StartIcon.alpha = BoxBase.allGT.UL_StartsLabel.alpha =0;	
				foreach(BoxesControl bc1 in BoxBase.allGT.AllBC)
				{
					bc1.transform.parent.GetComponent<BoxCollider>().enabled = true;
					bc1.gameState = BoxesControl.GameState.Select;
				}
				bool isShowKT =false; 
				int isShow = PlayerPrefs.GetInt("ShowKtplay");
				if(isShow <1)
				{
					isShow++;
					PlayerPrefs.SetInt("ShowKtplay",isShow);
					isShowKT = false;
				}
				else
				{
					isShowKT = true;
				}
				
				BoxBase.allGT.more.SetActive(isShowKT);
				BoxBase.allGT.QuitButtom.collider.enabled = BoxBase.allGT.SelectTran.collider.enabled = true;
			}
		}
		
		// Queued face turns are taken only outside edit mode.
		if(!Bc.IsEditCube)
		{
			SetRotationTarget();
		}
		if(rotationOn)
		{
			Quaternion currentQ = SmoothAxis();
			
			// Unity's quaternion equality allows a tiny difference, so the turn finishes once the
			// eased angle is close to the target.
			if(targetQ==currentQ)
			{
				ReMaterial(RotationCenter.transform,false);
				RotationCenter.transform.localRotation = targetQ;
				int Mb = Vb.MovingBox.Count;
				while(Mb>0)
				{
					Mb--;
					EveryBox e = Vb.MovingBox[Mb];
					e.transform.parent = RotationCenter.transform.parent;
				}
				// Each moved box takes the first matching id from the Now_data_B and Now_Change_B
				// pair and keeps its id when there is no match. Its position is then read from
				// Vb.IdToPos for the new id.
				foreach(EveryBox e in Vb.MovingBox)
				{
					for (int n = 0;n<IdRotation.Now_data_B.Length;n++) 
					{
						if (IdRotation.Now_data_B[n] == e.id)
						{
							e.id = IdRotation.Now_Change_B[n];
							Vb.EbIdToInitId[e.id] = e.InitId;
							break;
						}
					} 
					e.transform.localPosition = (Vector3)Vb.IdToPos[e.id];
					Change_MovedTcIc(e.transform);
				}
				rotationOn = false;
				Bc.State = BoxesControl.BoxesState.Normal;
			}
		}
		// At most one step starts per frame, and only while Bc is Normal, so each replayed turn
		// waits for the previous one. Entries marked isItween add a "-" label instead of turning.
		if(isStartSteps)
		{
			if(step<BoxBase.allPos.Count)
			{
				BoxPos bp = BoxBase.allPos[step];	
				if(Bc.State == BoxesControl.BoxesState.Normal)
				{
					if(bp.isItween)
					{
						insItween();
					}
					else
					{
						TextureControl tc = BoxBase.TextureidToKey(bp.id);
						BoxBase.RotationCube(tc,bp.angle,bp.StepId,string.Empty);
					}
					step++;
				}
			}
			else
			{
				BoxBase.SetTransVisible(BoxBase.allGT.StopTran,true);
				Bc.gameState = Bc.TempgameState = BoxesControl.GameState.Play;
				BoxBase.allGT.UI_Cb.value = false;
				BoxBase.stepIsOnce = true;
				BoxBase.allGT.Sp.nowPlayId =0;
				AG.UL_stepPan.alpha = 1;
				Bc.AiReState();
				BoxBase.allPos.Clear();
				isStartSteps = false;
				// Step labels are laid out 50 apart: 0, 50, 100 and so on.
				float X =0;
				foreach(Transform t in BoxBase.allGT.StepLabels)
				{
					t.localPosition = new Vector3(  X,0,0);
					X+=50;
				}
				SpringPanel.Begin(AG.UL_stepPan.gameObject, new Vector3(-BoxBase.Vb.AllSc[0].transform.localPosition.x,80,0), 13f);
			}
		}
		if(isDemoPlay)
		{
			if(step<BoxBase.allPos.Count)
			{
				BoxPos bp = BoxBase.allPos[step];	
				if(Bc.State == BoxesControl.BoxesState.Normal)
				{
					TextureControl tc = BoxBase.TextureidToKey(bp.id);
					BoxBase.RotationCube(tc,bp.angle,bp.StepId,bp.stepEx);
					step ++;
				}
			}
			else
			{
				StopDemoPlay();
			}
		}
		// When the whole-cube turn lands, a temporary BoxParent gives Bc back to its
		// MagicCubeClick ancestor and is destroyed. Every box except id 64 returns to the black
		// material.
		if(AllRotateEb != null)
		{
			Quaternion QAxis=SelectAxis();
			if(QAxis == targetQ)
			{
				Bc.State = BoxesControl.BoxesState.Normal;
				if(nowRotateTran.name == "BoxParent")
				{
					Transform T=((Bc.transform).GetComponentInParent<MagicCubeClick>()).transform;
					Bc.transform.parent = T;
					Destroy(nowRotateTran.gameObject);
				}
				//关闭等灯光效果
				foreach(EveryBox e in BoxBase.Vb.AllEb)
				{
					if(e.id !=64)
					{
						e.myCubeRender.material = Bc.MaterialBlack;
					}
				}
				AllRotateEb.centerRotateCubes = new int[0];
				AllRotateEb.otherSideCubes =  new int[0];								
				AllRotateEb =null;
			}
		}
	}
	/// <summary>
	/// Eases fromAngle toward toAngle over smooth seconds and applies initRotate +
	/// fromAngle*AxisPos. At fromAngle 45, axis up and initRotate zero, this gives (0,45,0).
	/// </summary>
	Quaternion SelectAxis()
	{
		Quaternion Q=Quaternion.identity;
		fromAngle = Mathf.SmoothDampAngle(fromAngle,toAngle,ref Velocity,smooth);
		Vector3 EL = fromAngle*AxisPos;
		EL+=initRotate;
		Q = Quaternion.Euler(EL );
		nowRotateTran.localRotation = Q;
		return Q;
	}
	void insItween()
	{
		// The step prefab must hold at least two UILabels; the first is set to a yellow "-" and
		// the second is left empty.
		GameObject Clone = NGUITools.AddChild(BoxBase.allGT.StepLabels.gameObject,Prefabs_AiStep.gameObject);
		UILabel[] ULs = new UILabel[0];
		Clone.name="-";
		ULs = Clone.GetComponentsInChildren<UILabel>();
		ULs[0].text = "-";
		ULs[1].text = string.Empty;
		ULs[0].color = Color.yellow;
	}
	/// <summary>
	/// Switches to Calculate and turns on the check flags and both flashes, then starts the step
	/// check through Bc.Bk.
	/// </summary>
	void AiSteps()
	{
		AG.UL_Prompt.text = String.Empty;
		Bc.gameState = Bc.TempgameState = BoxesControl.GameState.Calculate;
		AG.UL_Prompt.text = String.Empty; ;
		Bc.AiReState();
		BoxBase.IsOnlyCheckCube = Vb.StartAllStep = BoxBase.allGT.flash[0].FlashOn = BoxBase.allGT.flash[1].FlashOn = true;
		Bc.Bk.StepCheck();
	}
	/// <summary>
	/// Textures whose tens match the centre box are remapped by their unit digit through the EC
	/// pair; for centre 44, texture 47 looks up 7. Other textures are looked up by full id in the S
	/// pair. Each texture's init id is then recorded under its new id.
	/// </summary>
	void Change_MovedTcIc(Transform Ts)
	{
		TextureControl[] tcArray = Ts.GetComponentsInChildren<TextureControl>();
		foreach(TextureControl T in tcArray)
		{
			int Id = T.TextureId;
			if(Id/10 == RotationCenter.id/10)
			{
				for (int n = 0; n<IdRotation.Now_data_EC.Length; n++)
				{
					if (IdRotation.Now_data_EC[n] ==Id%10)
					{
						T.TextureId = IdRotation.Now_Change_EC[n];
						break;
					}
				}
			}
			else
			{
				for (int n = 0; n<IdRotation.Now_data_S.Length; n++)
				{
					if (IdRotation.Now_data_S[n] == Id)
					{
						T.TextureId = IdRotation.Now_Change_S[n];
						break;
					}
				}
			}	
			Vb.textureIdToInitId[T.TextureId] = T.InitId;
		}		
	}	
	/// <summary>
	/// Fills the IdRotation data/change pairs before the turn starts, so that Update can remap ids
	/// when it lands.
	/// </summary>
	void ChangeIds()
	{
		IdRotation.Now_Change_S = IdRotation.ChangeID_S(RotationCenter.id, RotationAngle,ref IdRotation.Now_data_S);
        IdRotation.Now_Change_EC = IdRotation.ChangeId_Ec(RotationCenter.id, RotationAngle,ref IdRotation.Now_data_EC);
		IdRotation.Now_Change_B = IdRotation.ChangeID_B(RotationCenter.id, RotationAngle,ref IdRotation.Now_data_B);
	}
	void ChangeIds(int id, int Angle)
	{
		IdRotation.Now_Change_S = IdRotation.ChangeID_S(id, Angle,ref IdRotation.Now_data_S);
        IdRotation.Now_Change_EC = IdRotation.ChangeId_Ec(id, Angle,ref IdRotation.Now_data_EC);
		IdRotation.Now_Change_B = IdRotation.ChangeID_B(id, Angle,ref IdRotation.Now_data_B);
	}
	/// <summary>
	/// Nothing changes during RestGame. Turning pieces are painted white, and black again on
	/// completion.
	/// </summary>
	void ReMaterial(Transform tran,bool isWhite)
	{
		if(Bc.gameState != BoxesControl.GameState.RestGame)
		{
			Material m = isWhite?Bc.MaterialWhite: Bc.MaterialBlack;
			Renderer[] Rs= tran.GetComponentsInChildren<Renderer>();	
			foreach(Renderer r in Rs)
			{
				 r.material = m;
			}
		}
	}	
	/// <summary>
	/// The angle is stored on the centre box, so repeated turns add up. Inverse centres use the
	/// inverted quaternion, matching the targetQ built in WillRotation.
	/// </summary>
	Quaternion SmoothAxis()
	{	
		RotationCenter.formAngle = Mathf.SmoothDampAngle(RotationCenter.formAngle,toAngle,ref Velocity,0);
		Quaternion q = Quaternion.Euler(RotationCenter.formAngle*RotationCenter.AxisPos);
		if(!RotationCenter.inverse)
		{
			RotationCenter.transform.localRotation = q;
		}
		else
		{
			q = Quaternion.Inverse(q);
			RotationCenter.transform.localRotation = q;
		}
		return q;
	}
	/// <summary>
	/// Takes the head of the two parallel queues. Once the queue is empty in RestGame, the whole
	/// cube state is saved as '/'-terminated strings such as "4/14/" and step calculation begins.
	/// </summary>
	void SetRotationTarget()
	{
		Vb=BoxBase.Vb;
		Bc = BoxBase.Bc;
		if(Bc.State == BoxesControl.BoxesState.Normal)
		{
			if(Vb.WillRotationAngle.Count!=0)
			{
				RotationCenter=Vb.WillRotationCenter[0];
				RotationAngle=Vb.WillRotationAngle[0];
				Vb.WillRotationAngle.RemoveAt(0);
				Vb.WillRotationCenter.RemoveAt(0);
				WillRotation();
			}
			else if(Bc.gameState == BoxesControl.GameState.RestGame)
			{
				BoxBase.SetTransVisible(BoxBase.VisibleTran,true);
				Bc.SetAHVisible(true);
				SameAllEb();
				PlayerPrefs.SetInt(Bc.transform.name+"NowStep",Vb.StepNumber);
				string strtry = string.Empty;
				string ids =string.Empty;
				string AngleEb =string.Empty;
				foreach(EveryBox e in Vb.AllEb)
				{
					string vstr = BoxBase.CubetoWebCode(e.transform.localEulerAngles,"R");
					strtry +=vstr+"/";
					ids +=e.id.ToString()+"/";
					AngleEb += BoxBase.AngleToCode(BoxBase.IntAbs(e.formAngle))+"/";
				}
				string textIds = string.Empty;
				foreach(TextureControl tc in Vb.AllTexture)
				{
					textIds +=tc.TextureId.ToString()+"/";
				}
				string name = Bc.transform.name;
				PlayerPrefs.SetString(name+"PRCODE",strtry);
				PlayerPrefs.SetString(name+"ALLTEXTUREID",textIds);
				PlayerPrefs.SetString(name+"STEPSCODE",string.Empty);
				PlayerPrefs.SetString(name+"ALLEBID",ids);
				PlayerPrefs.SetString(name+"FANGLE",AngleEb);
				AiSteps();				
			}
		}
	}	
	public void WillRotation()
	{
		
		// With formAngle 90 and RotationAngle -90, the turn eases to 0.
		toAngle = RotationCenter.formAngle + RotationAngle;
		targetQ = Quaternion.Euler(toAngle*RotationCenter.AxisPos);
		if(RotationCenter.inverse)
		{
			targetQ = Quaternion.Inverse(targetQ);
		}
		Vb.MovingBox.Clear();
		// The feature boxes are made children of the centre so that they turn with it. Update puts
		// them back under the centre's parent.
		foreach(int id in RotationCenter.FeatureBoxId)	
		{
			EveryBox e=BoxBase.EbidToKey(id);
			Vb.MovingBox.Add(e);
			e.transform.parent= RotationCenter.transform;
		}
		
		ChangeIds();
		ReMaterial(RotationCenter.transform,true);
		Bc.State = BoxesControl.BoxesState.Moving;
		rotationOn =true;
		Bc.ArrivalRest();
	}
		
	/// <summary>
	/// Queues 50 random turns. Integer Random.Range excludes its upper bound, so centres 0–5 are
	/// picked and the angle is +90 or -90. CenterBox must hold at least six entries.
	/// </summary>
	public void AI_Random()
	{
		Vb.WillRotationAngle.Clear();
		Vb.WillRotationCenter.Clear();
		for(int i=0;i<50;i++)
		{
			int CenterNum = UnityEngine.Random.Range(0,6);
			EveryBox RCenter = Vb.CenterBox[CenterNum];
			Vb.WillRotationCenter.Add(RCenter);
			int Angle = UnityEngine.Random.Range(0,2)==1?90:-90;
			Vb.WillRotationAngle.Add(Angle);
		}
	}
	
	/// <summary>
	/// Each component is stored under parent name + box name + tag + index, as in "P0", "P1", "P2".
	/// </summary>
	void SavePos(Transform t, Vector3 v,string s)
	{
        for (int i = 0; i < 3;i++ )
        {
            PlayerPrefs.SetFloat(t.parent.name +t.name + s +i, v[i]);
        }
	}
	
	public void SameAllEb()
	{
		foreach(EveryBox e in Vb.AllEb)
		{
			Transform T = e.transform;
			Vector3 tranP = e.transform.localPosition;
			Vector3 tranR = e.transform.localEulerAngles;			
			SavePos(T, tranP, "P");
			SavePos(T, tranR, "R");
            PlayerPrefs.SetInt(T.parent.name + "CublId"+T.name, e.id);
			// Only ids ending in 4 store an accumulated formAngle.
			if(e.id%10 == 4)
			{
				PlayerPrefs.SetFloat(T.parent.name+"FormAngle"+T.name,e.formAngle);
			}
			TextureControl[] tcs= e.transform.GetComponentsInChildren<TextureControl>();
			foreach(TextureControl tc in tcs)
			{
				PlayerPrefs.SetInt(T.parent.name+"TextureId"+tc.InitId.ToString(),tc.TextureId);
			}
		}
	}
	
	#region enum
	public enum SelectState{Normal,Selelct}
	#endregion
}
