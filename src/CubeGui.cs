/*
 * Handles clicks on NGUI buttons of a cube puzzle by reading the text of the button's child label
 * and running the matching branch, so the same component can serve many buttons, and a button
 * changes behaviour when another branch rewrites its label. Most branches first check the shared
 * flags in BoxBase and BoxesControl (GUI sliding, cube moving). They then switch the game state,
 * slide the menu, toggle visibility, and save sticker colours or step counts in PlayerPrefs. The
 * helpers rePos and load clear and restore edited sticker colours, isContinue gates the "继续"
 * branch, and stepsDownload fetches cube data over HTTP. Update eases the selected cube's rotation
 * once the "||" branch starts it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CubeGui : MonoBehaviour{
	private BoxesControl Bc;
	private _Variables Vb;
	private BoxCheck Bk;
	private AllGuiTran AG;
	private AnimationControl AC;
	/// <summary>
	/// Running velocity that Vector3.SmoothDamp in Update reads and writes by reference; it carries
	/// over from frame to frame.
	/// </summary>
	Vector3 Velocity;
	Vector3 centerVelocity;
	/// <summary>
	/// Set by the "||" branch and cleared by Update once the cube is within 1 unit of targetV.
	/// </summary>
	bool  AnimationOn;
	MenuControl menu;
	// Use this for initialization
	void  Start(){
	// Caches the GUI holder and the parent MenuControl once; the cube-related references are
	// fetched again on every click instead.
	AG=BoxBase.allGT;
	menu=transform.GetComponentInParent<MenuControl>();
	// Replaces any inspector value of UL_name with the child label, whose text is the key OnClick
	// switches on.
	UL_name=transform.GetComponentInChildren<UILabel>();


	}

	public UILabel UL_name;
	public void OnClick (){
		// Re-read from BoxBase statics on each click, so the branches act on whatever cube and
		// controllers BoxBase currently points to.
		AC=BoxBase.Ac;
		Bc=BoxBase.Bc;
		Vb=BoxBase.Vb;
		Bk=Bc.Bk;
    if( BoxBase.NowSelectPhoneTran != null ) //on fone is checked 
    return; 
		// Case strings must match the label text exactly; "AI" and "AI " (trailing space) are
		// separate cases that hand off to each other.
		switch(UL_name.text){
			case "ReStep":
			if(BoxBase.GuiIsMoving )return;
			if(Bc.IsEditCube)return;
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			if(Bc.gameState!=BoxesControl.GameState.Normal)return;
			// ReBps is the undo history of recorded moves; with nothing recorded there is nothing
			// to step back.
			if(Bc.ReBps.Count==0)return;
			BoxPos lastBp=Bc.ReBps[Bc.ReBps.Count-1];
			EveryBox backBox=BoxBase.EbidToKey(lastBp.id);
			// Replay speed follows the slider: a slider value of 0.5 gives 0.05 + 0.1 = 0.15.
			backBox.smooth=0.05f+BoxBase.allGT.Ui_Sd.value*0.2f;
			// Reverses the recorded turn: an angle of 90 replays as -90. An angle of 180 negates
			// to -180, which the next line maps back to 180.
			float backAngle=-lastBp.angle;
			backAngle=backAngle==-180f?180f:backAngle;
			backBox.Angle=backAngle;
			BoxBase.Bc.movingCenterId=backBox.id;
			// Replays the move with its original StepId. The entry is popped only afterwards, so
			// the next click undoes the move before it.
			backBox.AiPlay(lastBp.StepId,string.Empty);
			BoxBase.Bc.ArrivalRest();
			BoxBase.Bc.AiReState();
			Bc.ReBps.RemoveAt(Bc.ReBps.Count-1);
			break;
		
			case "编辑":
			if(BoxBase.GuiIsMoving )return;
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			if(!Bc.IsEditCube)return;
			Bc.gameState=BoxesControl.GameState.EditColor;
			Bc.TempgameState=BoxesControl.GameState.EditColor;
			Bc.ReSetHash(true);
				// Colours are stored as InitColor+1 so that PlayerPrefs.GetInt's default of 0 can
				// mean nothing was saved; the "读取" branch and load subtract the 1 again.
				if(Bc.IsChecked()){
					foreach(TextureControl tc in Vb.AllTexture){
						PlayerPrefs.SetInt("TcInitColor"+tc.InitId.ToString(),tc.InitColor+1);
					}
				}
			foreach(TextureControl tc in Vb.AllTexture){
					// Stickers whose TextureId ends in 4 (for example 14 or 24) keep their
					// material and colour. All others are blanked to the edit material with
					// InitColor -1.
					if(tc.TextureId%10!=4){
						tc.MyRenderer.material=Bc.MaterialEdit;
						tc.InitColor=-1;
					}
			}
			foreach(EveryBox eb in Vb.AllEb){
					if(eb.myCubeRender!=null)
						eb.myCubeRender.material=Bc.MaterialBlack;
			}

			foreach(ColorButton cb in AG.AllCB){
				cb.ReSet(8);
			}
			BoxBase.NowEditColorId=0;
			BoxBase.NowEditCB=null;
			Vb.StepNumber=0;
			AG.UL_Step.text="0";
			// Destroy is deferred to the end of the frame, so childCount stays fixed while the
			// loop walks the indexes down to 0.
			int i=AG.StepLabels.childCount;
			while(i>0){
				--i;
				Destroy(AG.StepLabels.GetChild(i).gameObject);
			}
			BoxBase.SetTransVisible(AG.AIButton,false);
			break;

			case "读取":
			if(BoxBase.GuiIsMoving )return;
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			// Only the key for InitId 0 is checked as a sign that a saved colour set exists.
			if(PlayerPrefs.GetInt("TcInitColor0")==0)return;
			Bc.gameState=BoxesControl.GameState.EditColor;
			Bc.TempgameState=BoxesControl.GameState.EditColor;
			foreach(TextureControl tc in Vb.AllTexture){
				int initColor=PlayerPrefs.GetInt("TcInitColor"+tc.InitId.ToString())-1;
				tc.InitColor=initColor;
				// The saved value minus 1 indexes Bc.Materials: a stored 3 selects Materials[2].
				tc.MyRenderer.material=Bc.Materials[initColor];
			}
			foreach(ColorButton cb in AG.AllCB){
				cb.ReSet(0);
			}
			BoxBase.NowEditColorId=0;
			BoxBase.NowEditCB=null;
			Vb.StepNumber=0;
			AG.UL_Step.text="0";
			BoxBase.SetTransVisible(AG.AIButton,true);
			break;

			// Opens a confirmation panel rather than acting at once. The prompt's two buttons are
			// relabelled so their next clicks land in "打乱" or "返回".
			case "重新开始":
			AG.UL_StepName.text=string.Empty;
			if(Bc.State==BoxesControl.BoxesState.Moving)return;
			if(Bc.gameState==BoxesControl.GameState.AI)return;
			if(BoxBase.GuiIsMoving )return;
			BoxBase.isSameBpStep=false;
			AG.DemoButton.localPosition=new Vector3(0,-175,0);
			AG.UI_cb_super.transform.localPosition=new Vector3(25,-75,0);
			// The Init state is never overwritten here; every other state becomes Demo.
			if(Bc.gameState!=BoxesControl.GameState.Init)
				Bc.gameState=BoxesControl.GameState.Demo;
			Bc.ArrivalRest();
			menu.IsMove=true;
			menu.TargetPos=new Vector3(0,-300,0);
			AG.UL_Prompt.text="重新打乱魔方?";
			AG.UL_Start.text="打乱";
			AG.UL_Stop.text="返回";
			// Shows the transform hidden by an earlier panel, then records this button as the one
			// to hide. "返回", "停止" and others restore BoxBase.VisibleTran later.
			BoxBase.SetTransVisible(AG.StartTran,true);
			BoxBase.SetTransVisible(BoxBase.VisibleTran,true);
				
			BoxBase.SetTransVisible(AG.DemoButton,false);
			BoxBase.VisibleTran=this.transform;
			BoxBase.SetTransVisible(this.transform,false);
			Bc.SetAHVisible(false);
			BoxBase.SetTransVisible(AG.SelectTran,false);

				break;

		
			case "打乱":
			if(BoxBase.GuiIsMoving )return;
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			AG.UL_Prompt.text=string.Empty;
			AG.UL_StepName.text=string.Empty;
			
				// For the cube named "T", each sticker gets the material at InitId/10: InitId 37
				// uses Materials[3].
				if(Bc.transform.name=="T"){
					foreach(TextureControl tc in Vb.AllTexture){
						Renderer Renderer=tc.transform.GetComponentInChildren<Renderer>();
						Renderer.material=Bc.Materials[tc.InitId/10];
					}
				}
			BoxBase.SetTransVisible(AG.DemoButton,false);
			if(Bc.State==BoxesControl.BoxesState.Moving){
				AC.StopDemoPlay();
				AG.UL_Stop.text="返回";
				return;
			}
			// A fresh list drops the undo history, so "ReStep" cannot walk back into the scramble.
			Bc.ReBps=new List<BoxPos>();
			Bc.isSuperRest=AG.UI_cb_super.value;
			Bc.transform.localEulerAngles=Vector3.zero;
			AG.Labels.parent=AG.LabelsParent;
			AG.Labels.localPosition=new Vector3(0,105,0);
			AG.Labels.localScale=Vector3.one;
			BoxBase.SetTransVisible(AG.StopTran,false);
			BoxBase.SetTransVisible(this.transform,false);
			// The state is set to RestGame before AI_Random runs; the cube renderers then go black
			// and AiReState runs last.
			Bc.gameState=BoxesControl.GameState.RestGame;
			BoxBase.allPos.Clear();
			Vb.StepNumber=0;
			AG.UL_Step.text=Vb.StepNumber.ToString();
			Bc.ReSetHash(true);
			AC.AI_Random();
			foreach(Renderer r in Vb.AllCubeRenderer){
				r.material=Bc.MaterialBlack;
			}
			Bc.AiReState();
			break;
			case "返回":
			if(BoxBase.GuiIsMoving )return;
			// For a handled cube the branch only reloads its saved data and slides the menu back;
			// the shared reset below is skipped.
			if(BoxBase.Ac.NowMegecCube.isHandle){
				if(AC.NowInscube.isStartRotate)return;
				string CubeSteps=PlayerPrefs.GetString(AC.NowInscube.myBox.name+"STEPS");
				// With no saved step string, the initial state is loaded; otherwise the last saved
				// state is loaded.
				string CubeStatus= CubeSteps==string.Empty ?PlayerPrefs.GetString(AC.NowInscube.myBox.name+"INITSTATE"):PlayerPrefs.GetString(AC.NowInscube.myBox.name+"STATE");
				AC.NowInscube.Load(CubeStatus);
				AC.NowInscube.RestBox();
				BoxBase.allGT.UL_StepName.text=string.Empty;
				menu.IsMove=true;
				menu.TargetPos=menu.InitPos;
				menu.IsNext=true;
				return; 
			}
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			// Clears the undo history and moves the super checkbox off screen (y -1000) so it is
			// hidden.
			BoxBase.isSameBpStep=true;
			Bc.ReBps.Clear();
			AG.UI_cb_super.transform.localPosition=new Vector3(25,-1000,0);
				if(Bc.transform.name=="T"){
					foreach(TextureControl tc in Vb.AllTexture){
						Renderer Renderer=tc.transform.GetComponentInChildren<Renderer>();
						Renderer.material=Bc.Materials[tc.InitId/10];
					}
				}
			AG.Labels.parent=AG.LabelsParent;
			AG.Labels.localPosition=new Vector3(0,105,0);
			AG.Labels.localScale=Vector3.one;
			BoxBase.allPos.Clear();
			AG.UL_StepName.text=string.Empty;
			menu.IsMove=true;
			menu.TargetPos=menu.InitPos;
			menu.IsNext=true;
			BoxBase.RestLoadPos();

			// After a demo was played, the step counter is reset here and the demo flag consumed,
			// so this happens only once per demo.
			if(BoxBase.isClickedDemoPlay){
				Vb.StepNumber=0;
				AG.UL_Step.text="0";
				BoxBase.isClickedDemoPlay=false;
			}
			BoxBase.SetTransVisible(BoxBase.VisibleTran,true);

			// Init is kept as is; any other state returns to Normal and shows the AH elements
			// again.
			if(Bc.gameState!=BoxesControl.GameState.Init){
				Bc.gameState=BoxesControl.GameState.Normal;
				Bc.SetAHVisible(true);
			}
		
			BoxBase.SetTransVisible(AG.SelectTran,true);
			// Chained assignment: both StartAllStep and Bc.isDemoPlay become false.
			BoxBase.Vb.StartAllStep=Bc.isDemoPlay=false;
			AG.L_super.text=string.Empty;
			break;

			case "演示":
			// A handled cube plays from its saved initial state, with no GUI or moving checks.
			if(BoxBase.Ac.NowMegecCube.isHandle){
				string Satus=PlayerPrefs.GetString(AC.NowInscube.myBox.name+"INITSTATE");
				AC.NowInscube.Load(Satus);
				AC.NowInscube.StartNetDemoPlay();
				BoxBase.SetTransVisible(this.transform,false);
				BoxBase.SetTransVisible(AG.StartTran,false);
				BoxBase.allGT.UL_Stop.text="暂停";
				AG.UL_Prompt.text=string.Empty;
				return;
			}
			if(BoxBase.GuiIsMoving )return;
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			Vb.StartAllStep=false;
			AG.UL_Prompt.text=string.Empty;
			BoxBase.isClickedDemoPlay=true;
			BoxBase.RestLoadPos();
			BoxBase.SetTransVisible(this.transform,false);
			BoxBase.SetTransVisible(AG.StartTran,false);
			AG.Labels.parent=this.transform.parent;
			AG.Labels.localPosition=new Vector3(0,-85,0);
			// In super mode the labels are squashed to 0.58 of their height; otherwise normal
			// scale.
			AG.Labels.localScale=Bc.isSuperRest?new Vector3(1,0.58f,1):Vector3.one;
			AC.DemoPlay();
			// Relabelling the stop button sends its next click to "暂停".
			BoxBase.allGT.UL_Stop.text="暂停";
			AG.L_super.text=string.Empty;
			break;

			case "暂停":
			if(BoxBase.GuiIsMoving )return;
			// For a handled cube, pausing only clears isPlay and shows the demo button again.
			if(BoxBase.Ac.NowMegecCube.isHandle){
				BoxBase.SetTransVisible(AG.DemoButton,true);
				BoxBase.allGT.UL_Stop.text="返回";
				AC.NowInscube.isPlay=false;
				return;
			}
			AC.StopDemoPlay();
			// The start panel returns only while it is still labelled for scrambling.
			if(AG.UL_Start.text=="打乱")
				BoxBase.SetTransVisible(AG.StartTran,true);
			Vb.StepNumber=0;
			AG.UL_Step.text=Vb.StepNumber.ToString();
			BoxBase.allGT.UL_Stop.text="返回";
		
			break;

			case "停止":
			AG.UL_StepName.text=string.Empty;
			if(BoxBase.GuiIsMoving )return;
			// As in "返回", Init is left untouched and other states fall back to Normal.
			if(Bc.gameState!=BoxesControl.GameState.Init)
				Bc.gameState=BoxesControl.GameState.Normal;
			Vb.StartAllStep=false;
			AG.Labels.parent=AG.LabelsParent;
			AG.Labels.localPosition=new Vector3(0,105,0);
			AG.Labels.localScale=Vector3.one;
			menu.IsMove=true;
			menu.TargetPos=menu.InitPos;
			menu.IsNext=true;
			BoxBase.SetTransVisible(BoxBase.VisibleTran,true);
			BoxBase.SetTransVisible(AG.SelectTran,true);
			// The step count is saved under the cube's name plus "NowStep", one key per cube.
			PlayerPrefs.SetInt(Bc.transform.name+"NowStep",Vb.StepNumber);

			break;

			case "开始":

				if(BoxBase.GuiIsMoving )return;
				if(Bc.State==BoxesControl.BoxesState.Moving) return;
				// Enters AI mode with super reset off, resets materials and position, then lets
				// StepCheck run with StartAllStep set to true.
				Bc.gameState=BoxesControl.GameState.AI;
				Bc.isSuperRest=false;
				Bc.ReMaterial(true);
				Bc.ArrivalRest();
				Bc.AiReState();
				AG.Labels.parent=AG.LabelsParent;
				AG.Labels.localPosition=new Vector3(0,400,0);
				AG.Labels.localScale=Vector3.one;
				AG.UL_Prompt.text=string.Empty;
				
				BoxBase.SetTransVisible(BoxBase.VisibleTran,true);
				Bk.StepCheck();
				BoxBase.SetTransVisible(this.transform,false);
				BoxBase.VisibleTran=this.transform;
				Vb.StartAllStep=true;

			break;

			case "继续":
			if(BoxBase.GuiIsMoving )return;
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			BoxBase.allGT.UL_StepName.text=string.Empty;
			//判断最大积分
			if(!isContinue())return;
			// The super checkbox is moved off screen (y -1000) before the check state is entered.
			AG.UI_cb_super.transform.localPosition=new Vector3(25,-1000,0);
			Bc.gameState=BoxesControl.GameState.Check;
			Bc.TempgameState=BoxesControl.GameState.Check;
			Bc.AiReState();
			Vb.AllSc.Clear();
			Bc.ReMaterial(true);
			AG.UL_Prompt.text=string.Empty;
			// rePos blanks the edited colours and load then restores saved ones. If nothing was
			// saved, the colours stay blank.
			rePos();
			load();
			BoxBase.SetTransVisible(BoxBase.VisibleTran,true);
			BoxBase.VisibleTran=this.transform;
			BoxBase.SetTransVisible(this.transform,false);
			BoxBase.SetTransVisible(AG.StopTran,false);
			AG.RePosButton.gameObject.SetActive(false);
			// Alpha 0 hides the step panel without deactivating it.
			BoxBase.allGT.UL_stepPan.alpha=0;
			Bc.SetStepvisible(true);
			BoxBase.Ac.ReStartStep();
			break;

			case "AI":
			BoxBase.allGT.UL_StepName.text=string.Empty;
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			if(BoxBase.GuiIsMoving){
				return;
			}
			// In edit mode this button flips its own label to "AI ", so the next click runs the
			// edit variant.
			if(Bc.IsEditCube){
				AG.UL_AIButton.text="AI ";
				return;
			}
			// y -1060 and x 25, y -1000 move the demo button and the super checkbox off screen.
			AG.DemoButton.localPosition=new Vector3(0,-1060,0);
			AG.UI_cb_super.transform.localPosition=new Vector3(25,-1000,0);
			menu.IsMove=true;
			menu.TargetPos=new Vector3(0,-300,0);
			AG.UL_Prompt.text="游戏将智能复位 \n 是否开始?";
			AG.UL_Start.text="开始";
			AG.UL_Stop.text="停止";
			BoxBase.VisibleTran=this.transform;
			BoxBase.SetTransVisible(this.transform,false);
			BoxBase.SetTransVisible(AG.SelectTran,false);
			BoxBase.SetTransVisible(AG.StartTran,true);
			BoxBase.SetTransVisible(AG.DemoButton,false);
			break;

		case "AI ":
		BoxBase.allGT.UL_StepName.text=string.Empty;
		if(Bc.State==BoxesControl.BoxesState.Moving) return;
				if(BoxBase.GuiIsMoving ){
				return;
			}
				// Outside edit mode the label flips back to "AI" for the next click.
				if(!Bc.IsEditCube){
				AG.UL_AIButton.text="AI";
				return;
			}
				menu.IsMove=true;
				menu.TargetPos=new Vector3(0,-300,0);
				BoxBase.allGT.UL_stepPan.gameObject.SetActive(true);
			// If step labels already exist, the editor goes straight to Edit state with only the
			// exit button shown. Otherwise a check prompt is built below.
			if(AG.StepLabels.childCount>0){
				AG.UI_cb_super.transform.localPosition=new Vector3(25,-1000,0);
				AG.UL_Prompt.text=string.Empty;
				BoxBase.VisibleTran=this.transform;
				AG.UL_Start.text="检查";
				AG.UL_Stop.text="退出";
				BoxBase.SetTransVisible(AG.StartTran,false);
				BoxBase.SetTransVisible(AG.StopTran,true);
				
				BoxBase.SetTransVisible(AG.SelectTran,false);
				Bc.gameState=BoxesControl.GameState.Edit;
				Bc.TempgameState=BoxesControl.GameState.Edit;
				// Both flags are cleared again by "退出" or "复位".
				BoxBase.stepIsOnce=true;
				BoxBase.isDemoPlay=true;
				return;
			}
				AG.UI_cb_super.transform.localPosition=new Vector3(25,-75,0);
				BoxBase.VisibleTran=this.transform;
				Bc.SetStepvisible(false);
				BoxBase.SetTransVisible(this.transform,false);
				AG.UL_Prompt.text="检查配置是否正确! \n 是否继续?";
				AG.UL_Start.text="检查";
				AG.UL_Stop.text="退出";
				AG.RePosButton.gameObject.SetActive (true);
				AG.RePosButton.localPosition=new Vector3(0,-175,0);
				if(!AG.StartTran.gameObject.activeSelf)
					AG.StartTran.gameObject.SetActive (true);
				BoxBase.SetTransVisible(AG.SelectTran,false);
				BoxBase.SetTransVisible(AG.StopTran,true);
				BoxBase.SetTransVisible(AG.StartTran,true);
				Bc.AiReState();
				// FindCross gets the edge boxes and 5; its result is kept in Vb.CrossTexture.
				Vb.CrossTexture=BoxBase.FindCross(Vb.EdgeBox,5);
				// The current colours are saved in the same +1 form as in "编辑" once IsChecked
				// passes.
				if (Bc.IsChecked()) {
					foreach (TextureControl tc in Vb.AllTexture) {
						PlayerPrefs.SetInt("TcInitColor"+tc.InitId.ToString(),tc.InitColor+1);
					}	
				} 
			break;
			case "退出":
			if(BoxBase.GuiIsMoving )return;
			BoxBase.isDemoPlay=false;
			// With step labels present, exit only returns to colour editing and keeps the edited
			// colours. Without them, the colours are blanked and reloaded from PlayerPrefs.
			if(AG.StepLabels.childCount>0){
				foreach(Renderer r in Vb.AllCubeRenderer){
					r.material=Bc.MaterialBlack;
				}
				BoxBase.allGT.UL_StepName.text=string.Empty;
				AG.Sp.ReSet(false);
				Bc.SetStepvisible(false);
				Bc.gameState=BoxesControl.GameState.EditColor;
				Bc.TempgameState=BoxesControl.GameState.EditColor;
				BoxBase.SetTransVisible(BoxBase.VisibleTran,true);
				BoxBase.SetTransVisible(AG.SelectTran,true);
				BoxBase.allGT.UL_stepPan.alpha=0;
				BoxBase.allGT.UL_stepPan.gameObject.SetActive(false);
					menu.IsMove=true;
					menu.TargetPos=menu.InitPos;
					menu.IsNext=true;
					AG.UL_Prompt.text=string.Empty;
					BoxBase.NowEditColorId=0;
					BoxBase.NowEditCB=null;
					Vb.StepNumber=0;
					AG.UL_Step.text="0";
					Vb.StartAllStep=false;

				return;
			}
				// This guard applies only to the second path; the step-label path above exits even
				// while a cube moves.
				if(Bc.State==BoxesControl.BoxesState.Moving) return;
				BoxBase.allPos.Clear();
				rePos();
				load();
				AG.UI_cb_super.transform.localPosition=new Vector3(25,-1000,0);
				Bc.ArrivalRest();
				BoxBase.allGT.UL_StepName.text=string.Empty;
				BoxBase.SetTransVisible(BoxBase.VisibleTran,true);
				BoxBase.SetTransVisible(AG.SelectTran,true);
				AG.UL_Prompt.text=string.Empty;
				BoxBase.NowEditColorId=0;
				BoxBase.NowEditCB=null;
				Vb.StepNumber=0;
				AG.UL_Step.text="0";
				Bc.gameState=BoxesControl.GameState.EditColor;
				Bc.TempgameState=BoxesControl.GameState.EditColor;
				menu.IsMove=true;
				menu.TargetPos=menu.InitPos;
				menu.IsNext=true;
			break;
			case "步进":
			// Runs a single StepCheck with StartAllStep false, unlike "开始" and "检查", which set it
			// to true.
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			if(BoxBase.GuiIsMoving ){
				return;
			}				
			Bc.gameState=BoxesControl.GameState.AI;
			Vb.StartAllStep=false;
			Bc.isSuperRest=false;
			Bc.ReMaterial(true);
			Bc.ArrivalRest();
			Bk.StepCheck();


			break;

			case "复位":
			// These two lines run before the guards, so they take effect even when the click is
			// then ignored.
			BoxBase.allPos.Clear();
			BoxBase.isDemoPlay=false;
			if(BoxBase.GuiIsMoving )return;
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			if(!Bc.IsEditCube)return;
			BoxBase.allGT.UL_StepName.text=string.Empty;
			Vb.StartAllStep=false;
			rePos();
			load();
			BoxBase.NowEditColorId=0;
			BoxBase.NowEditCB=null;
			Vb.StepNumber=0;
			AG.UL_Step.text="0";
			Bc.gameState=BoxesControl.GameState.Normal;
			Bc.TempgameState=BoxesControl.GameState.Normal;
			AG.UL_Start.text="检查";
			AG.UL_Prompt.text=string.Empty;
			BoxBase.SetTransVisible(this.transform,true);
			AG.UL_Prompt.text="试着转动[ff0000]虚拟魔方[ffffff]\n尝试找出最佳步骤";
			break;
			
			case "检查":
			if(BoxBase.GuiIsMoving ){
				return;
			}				
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
				BoxBase.allGT.UL_StepName.text=string.Empty;
				// The super checkbox value is read at the moment of checking.
				Bc.isSuperRest=AG.UI_cb_super.value;
				AG.UL_Prompt.text=string.Empty;
				Bc.ArrivalRest();
				foreach(Renderer r in Vb.AllCubeRenderer){
					r.material=Bc.MaterialBlack;
				}
				Bc.gameState=BoxesControl.GameState.Check;
				Bc.TempgameState=BoxesControl.GameState.Check;
				AG.UL_Prompt.text=string.Empty;
				Bc.AiReState();
				BoxBase.SetTransVisible(BoxBase.VisibleTran,true);
				BoxBase.SetTransVisible(AG.RePosButton,false);
				BoxBase.SetTransVisible(this.transform,false);
				BoxBase.SetTransVisible(AG.StopTran,false);
				BoxBase.VisibleTran=this.transform;
				BoxBase.IsOnlyCheckCube=true;
				// Turns on both flash entries at index 0 and 1; allGT.flash must hold at least
				// two.
				BoxBase.allGT.flash[0].FlashOn=BoxBase.allGT.flash[1].FlashOn=true;
				Vb.StartAllStep=true;
				Bk.StepCheck();

			break;

			case "||":
			//退出可能在编辑状态
			BoxBase.allPos.Clear();
			// As in "复位", these clears run even when a guard below ignores the click.
			BoxBase.isDemoPlay=false;
			BoxBase.allGT.UL_StepName.text=string.Empty;

			// Already in select mode, so a repeated click does nothing.
			if(AC.selectState==AnimationControl.SelectState.Selelct)return;
			if(Bc.State==BoxesControl.BoxesState.Moving ||BoxBase.GuiIsMoving ) return;
			BoxBase.Ac.IconCamera.enabled=true;
			// A handled cube can cancel through isReturn. Otherwise every BoxesControl enters
			// Select with its collider enabled so it can be picked.
			if(BoxBase.Ac.NowMegecCube.isHandle){
				if(BoxBase.Ac.NowInscube.isReturn())return;
				BoxBase.Ac.NowInscube.RestRenderer();
				BoxBase.Ac.NowInscube.delectArrow();
				BoxBase.Ac.NowInscube.boxStatu=inscube.BoxStatu.select;
			}else{	
				Bc.ArrivalRest();
				if(!Bc.IsEditCube)
					Bc.ReMaterial(true);
				foreach(BoxesControl Bcs in BoxBase.allGT.AllBC){
					Bcs.gameState=BoxesControl.GameState.Select;
					Bcs.MyBoxCollider.enabled=true;
				}
			}
			BoxBase.Ac.selectState=AnimationControl.SelectState.Selelct;
			// Makes the main camera and Cameries[0] main, demotes Cameries[1], and hides the
			// IvCamera.
			BoxBase.Ac.MainCamera.GetComponent<CameraControl> ().IsMainCamera=true;
			BoxBase.Ac.Cameries[0].IsMainCamera=true;
			BoxBase.Ac.Cameries[1].IsMainCamera=false;
			
			BoxBase.Ac.IvCamera.gameObject.SetActive(false);
			// MenuList[0] and MenuList[2] are set to slide at speed 1000; only the first gets a
			// new target position.
			MenuControl slidingMenu=BoxBase.allGT.MenuList[0];
			slidingMenu.TargetPos=new Vector3(0,-300,0);
			slidingMenu.UpOrDown=true;
			slidingMenu.Speed=1000;
			slidingMenu=BoxBase.allGT.MenuList[2];
			slidingMenu.UpOrDown=true;
			slidingMenu.Speed=1000;
			// Slider values are saved on leaving so they can be read back later.
			PlayerPrefs.SetFloat("SliderValue",AG.Ui_Sd.value);
			PlayerPrefs.SetFloat("Slider1Value",AG.Ui_Sd1.value);
			BoxBase.Dr.MouseDown();
			// Seeds the eased rotation with the cube's current angles; Update then moves it toward
			// targetV.
			rotationV=BoxBase.Ac.NowMegecCube.transform.localEulerAngles;
			BoxBase.SetTransVisible(AG.SelectTran,false);
			AnimationOn=true;
			BoxBase.VisibleTran=this.transform;
			AG.DemoButton.localPosition=new Vector3(0,-1060,0);
			AG.RePosButton.localPosition=new Vector3(0,-1000,0);
			foreach(Transform t in AG.LocatorTextures)
				t.gameObject.SetActive(false);
			AG.RotateLock.gameObject.SetActive(false);
			AG.Slider.gameObject.SetActive(false);
			AG.SliderSpeed.gameObject.SetActive(false);
			AG.Checkbox_r.gameObject.SetActive(false);
			break;
		case "下载":
			if(Bc.State==BoxesControl.BoxesState.Moving) return;
			if(BoxBase.GuiIsMoving ){
				return;
			}	
			if(BoxBase.Ac.NowMegecCube.isHandle){
				BoxBase.Ac.NowInscube.RestRenderer();
				BoxBase.Ac.NowInscube.delectArrow();
			}
			// Moves the labels off screen (y -1000) while the download runs.
			AG.Labels.localPosition=new Vector3(0,-1000,0);
			// The request runs as a coroutine, so OnClick returns before any data arrives.
			StartCoroutine(stepsDownload(DownloadId));
			break;
		}
	}
	
	/// <summary>
	/// Posts one form field "id" and waits for the reply. A reply counts as a success only if WWW
	/// reports no error and the trimmed text is not "E".
	/// </summary>
	IEnumerator stepsDownload(string cid){
		
		WWWForm form=new WWWForm();
		Dictionary<string,string> data=new Dictionary<string,string>();
		data.Add("id",cid.ToString());
		foreach(KeyValuePair<string,string> post in data){
			form.AddField(post.Key,post.Value);
		}
		WWW www=new WWW("http://steps.example/StepsDownloadM.php",form);
		yield return www;
		if (www.error == null && www.text.Trim()!="E") {
			// A handled cube takes only the status part of the JSON; otherwise the BoxesControl
			// loads status and steps and resets its load positions.
			if(BoxBase.Ac.NowMegecCube.isHandle){
				BoxBase.Ac.NowInscube.LoadCubeStatusFromJson(www.text);
			}else{
				Bc.LoadCubeStatusFromJson(www.text);
				Bc.LoadCubeStepsForJson(www.text);
				BoxBase.RestLoadPos();
			}
			// On success the demo button is shown and the start panel hidden; on failure nothing
			// in the GUI changes.
			BoxBase.SetTransVisible(AG.DemoButton,true);	
			BoxBase.SetTransVisible(AG.StartTran,false);
		}

	}
	
	/// <summary>
	/// Id sent by the "下载" branch to stepsDownload.
	/// </summary>
	public string DownloadId=string.Empty;
	Vector3 rotationV=Vector3.zero;
	/// <summary>
	/// Fixed Euler angles the selected cube eases to after "||".
	/// </summary>
	Vector3 targetV=new Vector3(334f,43f,339f);
	/// <summary>
	/// Allows "继续" when isSuperStep is false, when "3MHIGHT" is saved as nonzero and below 40 (for
	/// example 35), or when "BuyedUpgrade" is nonzero. Otherwise it shows the buy window, with the
	/// "BuyedStepNum" count in its text, and returns false.
	/// </summary>
	bool isContinue(){
		AllGuiTran allgt=BoxBase.allGT;
		if(!isSuperStep()){
			return true;
		}
		int temp3MHigh=PlayerPrefs.GetInt("3MHIGHT");
		if(temp3MHigh!=0 && temp3MHigh<40){
			return true;
		}
		int buyedNum=PlayerPrefs.GetInt("BuyedUpgrade");
		if(buyedNum==0){
			BoxBase.isShowWindow=true;
			BoxBase.allGT.MenuBuyWindow.localPosition=Vector3.zero;
			int bus=PlayerPrefs.GetInt("BuyedStepNum");
			string s="[ffff00]您是否愿意！[ffffff]\n花费30元购买魔方高级复原版[ff0000]？[ffffff]\n此版本采用高级复原公式，大幅减少所需步骤，手把手指导你复位真实魔方。\n在[ff00ff]编辑模式中[ffffff]\n您可以转动虚拟魔方，尝试找到一个最佳步骤。\n您的支持是我将此程序继续完善下去的动力,[00ffff]谢谢您的购买！\n[ff0000]你还可以使用"+bus.ToString()+"次\n[00ff00]当然，如果你可以在40步之内复位[ff0000]3M魔方[00ff00]，此功能自动解锁，因为你已经不需要了。";
			allgt.buyText.text=s;
			return false;
		}
		return true;
	}

	/// <summary>
	/// SmoothDamp eases each angle with a 0.2 second smooth time. Euler values move component by
	/// component, e.g. y from 0 straight up to 43.
	/// </summary>
	void Update(){
		if(AnimationOn){
			rotationV=Vector3.SmoothDamp(rotationV, targetV, ref Velocity, 0.2f);
			// Within 1 unit the cube snaps to targetV exactly and the animation ends; farther away
			// it uses the eased value.
			if(Vector3.Distance(rotationV,targetV)>1)
				BoxBase.Ac.NowMegecCube.transform.localEulerAngles =rotationV;
			else{
				BoxBase.Ac.NowMegecCube.transform.localEulerAngles =targetV;
				AnimationOn=false;
			}
				
		}
	}
	/// <summary>
	/// Walks allPos in order and returns false at the first StepId from 1 to 5. A StepId of 10
	/// stops the walk first, so [0, 10, 3] gives true and [0, 2] gives false; an empty list gives
	/// true.
	/// </summary>
	bool isSuperStep(){
		foreach(BoxPos bp in BoxBase.allPos){
			if(bp.StepId >0 && bp.StepId <6){
				return false;
			}
			if(bp.StepId==10)break;
		}
		return true;
	}
	/// <summary>
	/// Resets the hash and position, then blanks colours the same way as "编辑": stickers ending in 4
	/// are kept, cube renderers go black, colour buttons get ReSet(8), and step labels are
	/// destroyed.
	/// </summary>
	void rePos(){
		Bc.ReSetHash(true);
		Bc.ArrivalRest();
		foreach(TextureControl tc in Vb.AllTexture){
			if(tc.TextureId%10!=4){
				tc.MyRenderer.material=Bc.MaterialEdit;
				tc.InitColor=-1;
			}
		}
		foreach(EveryBox eb in Vb.AllEb){
			if(eb.myCubeRender!=null)
				eb.myCubeRender.material=Bc.MaterialBlack;
		}
		
		foreach(ColorButton cb in AG.AllCB){
			cb.ReSet(8);
		}
		int i=AG.StepLabels.childCount;
		while(i>0){
			--i;
			Destroy(AG.StepLabels.GetChild(i).gameObject);
		}
		
	}
	/// <summary>
	/// Reverse of rePos: when a saved set exists it applies the stored colours and calls ReSet(0)
	/// on the colour buttons; otherwise nothing changes.
	/// </summary>
	void load(){
		if(PlayerPrefs.GetInt("TcInitColor0")==0)return;
		foreach(TextureControl tc in Vb.AllTexture){
			int initColor=PlayerPrefs.GetInt("TcInitColor"+tc.InitId.ToString())-1;
			tc.InitColor=initColor;
			tc.MyRenderer.material=Bc.Materials[initColor];
		}
		foreach(ColorButton cb in AG.AllCB){
			cb.ReSet(0);
		}
		
	}
	
	/// <summary>
	/// Sets BoxBase.Dr.isMove to false while the button is held and back to true on release.
	/// </summary>
	void OnPress (bool isPressed){
		BoxBase.Dr.isMove=!isPressed;
	}
}
