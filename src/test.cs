/*
 * Runs a 10×10 box-clearing game whose boxes are children of this object, each with a grid Id of
 * row*10+column and a slot 60 units per cell. RestGame spawns the board and builds the lookup
 * tables. SortTransform moves boxes under Recycle. ShowDestroy then removes them one by one,
 * scores them, and tells the boxes above and the new boxes to drop. Update polls flags set by
 * these steps and by the box components. It then closes an empty bottom-row column by shifting
 * boxes left, or clears the board through EndAddNumber when no same-colour neighbours remain. Once
 * Recycle is empty it either advances the level or shows a game-over label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class test : MonoBehaviour {
	public Transform Hub;
	
	
	public int GameMode;
	
	
	public Transform overLabel;
	
	public Transform TopMuen;
	
	
	public Transform Box;
	
	
	public Transform TextLabel;
	
	public Transform TargtShowLabel;

	
	
	public bool isStartCoroutine;
	
	
	/// <summary>
	/// Holds boxes queued for removal; ShowDestroy and ShowLaseBoxes consume its children, and
	/// Update waits for it to empty.
	/// </summary>
	public Transform Recycle;
	
	
	
	public Transform LaberNumber;
	
	
	public UILabel uiLabel;
	
	public Transform ShowLaber;
	
	public UILabel ShowUiLabel;
	
	
	//动画总分数
	public int NowScore = 0;
	//目标分数
	public int targetScore = 1000;
	
	
	public Transform Ex;
	
	
	private int ksh;
	
	
	
	
	
	/// <summary>
	/// Number of empty bottom-row cells FindDestroyBoxId has passed, up to and including the column
	/// it returns; FindRightBoxId subtracts it.
	/// </summary>
	private int emputNumber;
	
	
	public List<StartMove> AllSm=new List<StartMove>();
	
	public int MoveNewBox=-1;
	
	
/// <summary>
/// Bottom-row boxes (Id below 10), rebuilt by RestId and RestGame.
/// </summary>
public List<StartMove> ssm=new List<StartMove>(10);	//记录第一排
	
	public List<StartMove> NewBoxSm=new List<StartMove>();
	
	
	
	
	
	
	public StartMove MinIdSm;
	
	
	public List<Vector3> allPos;
	
	
	
	public int findDestroyBoxId=-1;
	
	
	
	public List<StartMove> rightMove=new List<StartMove>();
	
	
	public List<StartMove> SelectedBox=new List<StartMove>();
	
	
	
	
	
	
	
	private List<int[]> FindBoundBoxId=new List<int[]>();
	
	
	
	public bool isDowned;
	
	
	/// <summary>
	/// Update sets this false when no same-colour pair remains; on the next frame it runs
	/// EndAddNumber and restores it to true.
	/// </summary>
	public bool isSameExposure=true;
	
	
	public int NowMovebox=-1;
	
	
	
	
	public List<int> TodownBoxesColumn=new List<int>();
	
	public List<int> RightBoxId=new List<int>();
	
	public AudioClip SwapSound;
	
	public AudioClip SwipeSound;
	
	public AudioClip Boom;
	
	
	/// <summary>
	/// Maps InitialId to a child index of this transform; RestGame fills it with i to i.
	/// </summary>
	public Hashtable HashBoxid=new Hashtable();
	
	
	
	/// <summary>
	/// Maps current Id to InitialId, rebuilt by FindInitialId.
	/// </summary>
	public Hashtable HashInitialId=new Hashtable();
	
	
	private ShowTargetText tempTarget;
	
	
	public bool IsBoomOver=false;
	
	public int totalMoveBox=0;
	
	public int NowColumn;
	
	AnimationCurve curve;
	
	
	public bool FlashOn;
	
	public float waitTime;
	
	public float NowTime;
	
	public UISprite myUi;
	
	public int Level=1;
	//标志是否砸完了箱子而得到了目标分数
	private bool isRest;
	/// <summary>
	/// Update checks 1 together with isDowned and 0 together with IsBoomOver, and resets this to -1
	/// after either check.
	/// </summary>
	public int IsHaveToDownBox=-1;
	
	
	//总共有几列Box需要落下
	public List<StartMove> BoxOnToDownBoxes=new List<StartMove>();
	
	
	
	private bool isShowGameover;
	
	public StartMove Farthestbox;

	
	//Enum	游戏状态
	public enum GameState{
		
		Normal,		//正常
		
		Moving,		//正在切换两个box的布局
		
		GameOver,	//结束游戏
		
		
		
	};
	
	public GameState state;

	/// <summary>
	/// Set in Awake, so the reference exists before any component's Start runs.
	/// </summary>
	void Awake(){
		
		
		AwakeScripts.GameControler=transform.GetComponent<test>();
	}
	
	
	
	
	// Use this for initialization
	void Start () {
		
		
		tempTarget=TargtShowLabel.GetComponent<ShowTargetText>();
		
		
		uiLabel=LaberNumber.GetComponent<UILabel>();
		uiLabel.text=NowScore.ToString();
		
		
		
		ShowUiLabel=ShowLaber.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	
	
	void Update(){
		// Game over and the next level both wait until Recycle is empty, so the removal coroutine
		// finishes first.
		if(isShowGameover&&Recycle.childCount==0){
			InstantiateGameover();
			isShowGameover=false;
		}
		
		
		if(isRest&&Recycle.childCount==0){
			TopMuen.GetComponent<ShowTop>().ShowOn=true;
			TopMuen.localPosition=new Vector3(0,600,0);
			// Each cleared level raises the target by 2000: 1000, then 3000, then 5000.
			Level++;
			targetScore+=2000;
			isRest=false;
		}if(FlashOn){
			FlashBox();
		}
		if(isStartCoroutine){
			// The box count is taken now, so boxes added to Recycle later are not part of this
			// run.
			StartCoroutine(ShowDestroy(Recycle.childCount));
			isStartCoroutine=false;
		}
		
		if (!isSameExposure) {
			
			EndAddNumber();
			
			print("false");
			isSameExposure=true;
			
			
		}
		
		
		
		// Re-evaluates the board after a drop. It first tries to close an empty bottom column, and
		// only if none closes does it look for a remaining same-colour pair.
		if(IsHaveToDownBox==1&&isDowned){
			print("ssss");
			
			
			RestId();
			int temp=FindDestroyBoxId();
			
			
			if(temp==-1){
				if (!IsSameExposure()) {
					
					isSameExposure=false;
					
					
				}
			}
			
			
			
			
			isDowned=false;
			IsHaveToDownBox=-1;
		}
		
		
		
		if(IsHaveToDownBox==0&&IsBoomOver){
			RestId();
			int temp=FindDestroyBoxId();
			
			
			if(temp==-1){
				if (!IsSameExposure()) {
					
					isSameExposure=false;
					
					
				}
			}
			
			
			
			
			
			IsHaveToDownBox=-1;//没与这个=-1就会若检查时会有一帧飞到另一个地方去
			
			IsBoomOver=false;
			
		}
	}
	
	/// <summary>
	/// Scans columns 0 to 9 for one with no bottom-row box whose right neighbour at the bottom
	/// exists, shifts that side left, and returns the column, else -1. Example: bottom Ids 0, 1 and
	/// 3 give column 2 with emputNumber 1. An empty ssm counts no column as empty.
	/// </summary>
	private int  FindDestroyBoxId (){
		
		emputNumber=0;	//清零
		
		
		for(int i=0;i<10;i++){	
			int addNumber=0;
			
			//寻找第一排box和initialid比较
			foreach (StartMove sm in ssm) {
				if(sm.Id==i){
					break;
				}
				addNumber++;
				
				
				// Reached only after every bottom-row box has been compared without a match,
				// meaning column i is empty at the bottom.
				if(addNumber==ssm.Count){
					
					emputNumber++;
					
					foreach (StartMove var in AllSm) {
						
						
						// For i of 9, Id 10 fails the Id<10 test, so column 9 never triggers a
						// shift.
						if(var.Id<10&&var.Id==i+1){
							
							
							FindRightBoxId(i);
							
							
							UpBoxesToLeft();
							
							
							return i;
							
							
						}
						
						
					}
					
					
				}
			}
			
		}
		return -1;
	}
	
	/// <summary>
	/// Fills RightBoxId with the ten Ids of one column going up; 3 gives 3, 13, up to 93.
	/// </summary>
	private void FindBoxUpId(int thisId){
		RightBoxId.Clear();
		
		int n=0;
		for(int i=0;i<10;i++){
			RightBoxId.Add(thisId+n);
			n+=10;
			
		}
		
		
		
	}
	
	/// <summary>
	/// Gives new TargetV values to the bottom-row boxes right of the empty column and collects them
	/// in rightMove. Example: columns 0 and 1 empty gives rightId 1 and emputNumber 2, so box 2
	/// gets x=(1-2+1)*60=0 and the next present box gets 60.
	/// </summary>
	private void FindRightBoxId(int rightId){
		
		rightMove.Clear();
		 //方便计算
		
		
		int WhatColumn=rightId%10;
		
		
		int WhatRow=rightId/10;
		
		
		
		//找向左边移动第一个
		if(WhatColumn+1<10){
			
			
		int tempInt=rightId+1;
		foreach (StartMove sm in AllSm) {
				
				
			if(sm.Id==tempInt){
				
				sm.TargetV=new Vector3((WhatColumn-emputNumber+1)*60,WhatRow*60,0);
				sm.IsDeadRightBox=true;
				
				break;
				
				}
				
			}	
		}
		
		//找向左边移动所有右边移动
		foreach (StartMove sm in AllSm) {
			// Only the first flagged box is handled, because of the break at the end; its TargetV
			// seeds the packing.
			if(sm.IsDeadRightBox){
				
				Vector3 tempV=sm.TargetV;
				
				
				
				float addV=0;
				
				float tempf=tempV.x;
				
				List<int>	list=new List<int>();
								
				// Collects Ids from this box up to 9, which is the rest of the bottom row.
				for(int i=0;i<9;i++){
					if(sm.Id+i<10){
						list.Add(sm.Id+i);
					}
					
				}
				
				
				
				
			foreach (int var in list) {
				
				
				
					
					if(var>=10){
						break;
						
					}
					
				foreach (StartMove sm1 in AllSm) {
					
					
				if(sm1.Id==var){
					
						sm1.TargetV=tempV;
						
						rightMove.Add(sm1);
						
						sm1.IsDeadRightBox=true;
						
						// x advances only when a box is found, so missing Ids leave no gap.
						addV+=60;
						
						tempV=new Vector3(tempf+addV,tempV.y,0);
						
					}
					
					
				}
					
				
				}
				
				
				
				
				
				break;
			}
		}
		
	}
	
	
	/// <summary>
	/// Copies each moved bottom box's new x to every box in its column, itself included, keeping y,
	/// and precomputes IdChange from the target. Example: Id 23 moving to x=120, y=120 gets
	/// IdChange 2+2*10=22. totalMoveBox counts the boxes flagged.
	/// </summary>
	private void UpBoxesToLeft(){
		totalMoveBox=0;
		NowMovebox=0;
		
		
		foreach (StartMove var in rightMove) {
			Vector3 tempV=var.TargetV;
			
			//改变影响他上面的box的Targetv;
			for(int i=0;i<10;i++){
				
				int tempColumn=var.Id%10;
				
				int tempRow=var.Id/10;
				
				
				
				// Same column, i rows higher; Ids of 100 or more match nothing.
				int tempInt=tempColumn+(tempRow+i)*10;
				
				foreach (StartMove sm in AllSm) {
					
					if(tempInt>=100){
						break;
					}
					
					if(sm.Id==tempInt){
						
						
						
						sm.TargetV=new Vector3(tempV.x,sm.TargetV.y,0);
						
						sm.IsIdChanged=true;
						sm.ToLeftOnoff=true;
						
						totalMoveBox++;
						

						
						sm.IdChange=Mathf.FloorToInt(sm.TargetV.x/60)+Mathf.FloorToInt(sm.TargetV.y/60)*10;
						
					}
					
					
				}
				
			
			}
			var.IsDeadRightBox=false;
		}
			
		
		
	}

	
	
	/// <summary>
	/// Two-step lookup from current Id to InitialId, then to a child index; returns -1 if either
	/// key is missing, as for an empty cell.
	/// </summary>
	public int IdToChildId(int id){
		
		if(!HashInitialId.Contains(id)){
			return -1;
		}
		
		int tempInitialId=(int)HashInitialId[id];
		
		if(!HashBoxid.Contains(tempInitialId)){
			return -1;
		}
		
		int tempBoxId=(int)HashBoxid[tempInitialId];
		
		return tempBoxId;
		
	}
	
	//重新记录第一排Id
	public void RestId(){
		
		
		ssm=new List<StartMove>(10);	//10项
		foreach (StartMove var in AllSm) {
			
			
			if(var.Id<10){
				ssm.Add(var);
				
			}
		
		}
		
	}
	
	private void FindFirsLine(){
		
	}
	
	//遍历现在box的初始化id以及hashtable
	public void FindInitialId(){
		HashInitialId.Clear();
		foreach (StartMove var in AllSm) {
			
			
			if(var!=null){
				// Hashtable.Add throws on a repeated key, so box Ids must be unique when this
				// runs.
				HashInitialId.Add(var.Id,var.InitialId);
			}
			
		}
		
	}
	

	/// <summary>
	/// Returns true if any box has an orthogonal neighbour with the same ColorIndex. At the first
	/// such pair it also arms FlashBox on that box's first child sprite, starting 1 or 2 seconds
	/// later, since Random.Range with ints excludes the max. False means no move remains.
	/// </summary>
	public bool IsSameExposure(){
		
		FindInitialId();
		
		foreach (StartMove sm in AllSm) {
			int column=sm.Id%10;
			int row=sm.Id/10;
			
			
			
			FindBoundBoxId.Clear();
			if(column+1<=9){
				FindBoundBoxId.Add(new int[]{column+1,row});
			}
			
			if(row+1<=9){
				
				FindBoundBoxId.Add(new int[]{column,row+1});
			}
			
			if(column-1>=0){
				FindBoundBoxId.Add(new int[]{column-1,row});
				
			}
			
			if(row-1>=0){
				FindBoundBoxId.Add(new int[]{column,row-1});
				
			}
			
			
			foreach (var id in FindBoundBoxId) {
				
				// Converts the neighbour back to an Id; column 4, row 2 gives 24.
				int tempInt=id[1]*10+id[0];
				int tempInt1=IdToChildId(tempInt);
				
				if(tempInt1==-1){
					continue;
				}
				
				
				
				
				// Relies on HashBoxid's indices matching the current children of this transform.
				StartMove tempSm=transform.GetChild(tempInt1).GetComponent<StartMove>();
				
				
				if(sm.ColorIndex==tempSm.ColorIndex){
					
					
					state=GameState.Normal;
					
					curve=new AnimationCurve(new Keyframe(0,0), new Keyframe(1,1), new Keyframe(2,0));
					
					
					waitTime=Time.time+Random.Range(1,3);
					
					NowTime=0;
					
					myUi=sm.transform.GetChild(0).GetComponent<UISprite>();
					
					FlashOn=true;
					
					
					return true;
					
					
				}
				
				
			}
			
		}
		
		return false;
	}

	/// <summary>
	/// Removes Count boxes from Recycle, first child first, 0.1 s apart. The k-th box scores 10k-5
	/// points (5, 15, 25), so three boxes give 45. After each box it updates the ShowTargetText
	/// range and marks the boxes above to fall. After the last it drops NewBoxSm, shows the total,
	/// and sets IsBoomOver for Update.
	/// </summary>
	public IEnumerator ShowDestroy	(int Count){
		
		int i=0;
		
		int addNumbers=0;
		
		int totalNumbe=NowScore;
		
		while (i<Count) {
			
			
			int startNumber=NowScore;
			
			int number=0;
			
			
					number+=addNumbers+5;
					
					NowScore+=(addNumbers+5);
					
					addNumbers+=10;
			
			
			
			Transform T=Recycle.GetChild(0);
			
			Vector3 tempV=T.localPosition;
			
			
			InsTantiateText(T, number);
			
			
			AllSm.Remove(T.GetComponent<StartMove>());
			
			// Destroy takes effect at the end of the frame, so T's position and Id are still
			// readable below, and the wait lets it leave Recycle before the next GetChild(0).
			Destroy(T.gameObject);
			
			OnDestroyBox(T);
			
			int tempint=T.GetComponent<StartMove>().Id;
			
			
			yield return new WaitForSeconds(0.1f);
			
			
			
			
			tempTarget.StartFloat=startNumber;
			tempTarget.EndFloat=NowScore;
			tempTarget.Speed=NowScore-startNumber;
			tempTarget.SlowFloat=NowScore-5;
			tempTarget.isOn=true;
			
			
			
			i++;
			
			if(i==Count){
				
				MoveNewBox=0;
				
				foreach (StartMove var in NewBoxSm) {
					var.ToDownOnoff=true;
					
					var.IsNewBox=true;
				}
				
				
				InsTrantiateTatalText(tempV, totalNumbe);
				
				IsBoomOver=true;
				
			}
			
			
			// Runs after every box, the last included, using the Id read before the wait.
			BoxOnBoxToDown(tempint);
		}
		
	}
	
	//产生一个爆炸效果预置物
	private void OnDestroyBox(Transform T){
		// Spawns the Ex prefab beside this object at the box's local position and a quarter scale.
		Transform tempSoak=Instantiate(Ex) as Transform;
		tempSoak.parent=transform.parent;
		
		tempSoak.localPosition=T.localPosition;
		
		tempSoak.localScale=new Vector3(0.25f, 0.25f, 1);
		
		tempSoak.name="Z";
	}
	
//	让在此box上面的box下落
	private void BoxOnBoxToDown(int tempInt){
		// Walks up the column from the cell above tempInt, flagging each box with ToUpOnOff, and
		// stops at the first empty cell or past Id 99. Example: 23 visits 33, 43 and so on until a
		// gap.
		int tempInt1=tempInt+10;
		
		int tempColumn=tempInt1%10;
		
		
		for(int i=0;i<9;i++){
			if(IdToChildId(tempInt1)==-1||tempInt1>99){
				break;
				
			}
			
			StartMove tempSm=transform.GetChild(IdToChildId(tempInt1)).GetComponent<StartMove>();

			
			
			if(tempSm.Id%10==tempColumn){
				
				
				tempSm.ToUpOnOff=true;
				
				
			}
			
			tempInt1+=10;
		}
		
		
		
	}
	
	/// <summary>
	/// Spawns a floating ShowText for one box's points at that box's position.
	/// </summary>
	private void InsTantiateText(Transform T,int number){
		
		Transform temptext=Instantiate(TextLabel) as Transform;
			temptext.parent=transform.parent;
			temptext.localPosition=T.localPosition;
			temptext.localScale=new Vector3(100, 100, 1);
			
			ShowText tempshow=temptext.GetComponent<ShowText>();
			tempshow.textTarget=TargtShowLabel;
			tempshow.addNumber=number;
			tempshow.IsOn=true;
	}
	
	/// <summary>
	/// Spawns the yellow total text. Its addNumber is NowScore minus the score when ShowDestroy
	/// began, which is the whole run's gain, and TotalPos sits 100 units above the last box,
	/// aligned with the target label.
	/// </summary>
	private void InsTrantiateTatalText(Vector3 tempV, int totalNumber){
		
		Transform temptext=Instantiate(TextLabel) as Transform;
		
		temptext.parent=transform.parent;
		
		temptext.localPosition=tempV;
		
		temptext.localScale=new Vector3(10, 10, 1);
		
		ShowText tempshow=temptext.GetComponent<ShowText>();
			
		tempshow.textTarget=TargtShowLabel;
		
		tempshow.TotalPos=new Vector3(TargtShowLabel.localPosition.x,tempV.y+100,0);
			
		tempshow.addNumber=NowScore-totalNumber;
			
		tempshow.IsShowTotalOn=true;
		
		
		tempshow.myColor=Color.yellow;
	}
	
	/// <summary>
	/// Moves every SelectedBox entry under Recycle in ascending Id order, each reparented box
	/// becoming the last child. It disables the box's collider and component and drops it from
	/// AllSm and SelectedBox. The scan starts at 100, so only Ids below 100 are picked.
	/// </summary>
	public void SortTransform(){
		
		
		int count=SelectedBox.Count;
		
		//排序selectedBox数组；
		for(int j=0;j<count;j++){
			
			
			
		int tempId=100;
		StartMove tempsm=null;
		
		
		foreach (var var in SelectedBox) {
			if(tempId>var.Id){
				tempId=var.Id;
				
				
				tempsm=var;
				
			}
			
		}
		
			tempsm.transform.parent=Recycle;
			
			tempsm.transform.collider.enabled=false;
			
			tempsm.enabled=false;
		
		AllSm.Remove(tempsm);
		
		SelectedBox.Remove(tempsm);
		
		}
		
	}

	
	/// <summary>
	/// Queues every remaining child of this object in Recycle, then starts the final removal
	/// animation.
	/// </summary>
	private void EndAddNumber(){
		
		SelectedBox.Clear();
		//加分
		for(int i=0;i<transform.childCount;i++){
			
			SelectedBox.Add(transform.GetChild(i).GetComponent<StartMove>());
				
			
		}
		
		SortTransform();
		
		StartCoroutine(ShowLaseBoxes());
		
		
		
	}
	
		/// <summary>
		/// Destroys Recycle's children from the last one back, one per 0.1 s, and after ten
		/// destroys the rest at once. It then sets isRest if NowScore reached targetScore, else
		/// isShowGameover, and Update acts once Recycle is empty.
		/// </summary>
		private IEnumerator ShowLaseBoxes(){
			
			int BoxI=0;
			for(int i=Recycle.childCount;i>0;i--){
				BoxI++;
				
				
				// childCount drops by one per wait, so i-1 stays the current last child.
				Transform T=Recycle.GetChild(i-1);
				
				
				OnDestroyBox(T);
				
				
			Destroy(T.gameObject);
			
			
			yield return new WaitForSeconds(0.1f);
			
			
				if(BoxI==10){
					for(int j=(Recycle.childCount);j>0;j--){
						
						Transform T1=Recycle.GetChild(j-1);
						
						OnDestroyBox(T1);
						
						
						Destroy(T1.gameObject);
					}
					break;
				}
				
				
				
			}
			
			
			
		
		
		//这是就该结束游戏或进入下一关了
		
		if(NowScore>=targetScore){
			
			//这进入下一关
			isRest=true;
			
		}else{
			
			//这表示结束游戏
			
			isShowGameover=true;
			
			
			
		}
			
	}
	
		/// <summary>
		/// Once waitTime passes, drives myUi.alpha along curve (0 at 0 s, 1 at 1 s, 0 at 2 s) and
		/// loops every 2 seconds.
		/// </summary>
		private void FlashBox(){
		if(Time.time>waitTime){
			
			NowTime+=Time.deltaTime;
			
			float alpha=curve.Evaluate(NowTime);
			
			myUi.alpha=alpha;
			
			if(NowTime>=2){
				NowTime=0;
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Builds a fresh board of 100 Box instances, then their Ids, targets and lookup tables. Boxes
	/// start with y offset by 1000 plus the column and rows 120 apart, so j=1, i=2 starts at (120,
	/// 1240). TargetV holds the grid slot (column*60, row*60).
	/// </summary>
	public void RestGame(){
		
		AllSm.Clear();
		
		state=GameState.Normal;
		

		
		allPos=new List<Vector3>();
		
		HashBoxid=new Hashtable();
		
		
		
		ssm=new List<StartMove>();
		
		
		
		
		int row=0;
		
		
		for(int j=0;j<10;j++){
			int column=0;
		
			//从一个大开始创建，然后大的块向上再创建出来
			for(int i=0;i<10;i++){
				
				Vector3 tempV=new Vector3(column, row+1000+column, 0);
				
				
				
				Transform tempT=Instantiate(Box) as Transform;
				
				tempT.parent=transform;
				tempT.localPosition=tempV;	
				tempT.localScale=Vector3.one;
				AllSm.Add(tempT.GetComponent<StartMove>());
				
				column+=60;
			}
			row+=120;
		}
		
		
		
		//预置每一个box的位置
		allPos.Clear();
		row=0;
		
		
		for(int j=0;j<10;j++){
			
			int column=0;
			
			
			for(int i=0;i<10;i++){
				
				
				Vector3 tempV=new Vector3(column, row, 0);
				
				allPos.Add(tempV);
				
				column+=60;
				
			}
			
			row+=60;
			
		}
		
		
		// Indexes by child position, so child i must be the i-th box created above. Id and
		// InitialId both start as i, and boxes 0 to 9 form the bottom row.
		for(int i=0;i<transform.childCount;i++){
			
			HashBoxid.Add(i, i);
			
			StartMove tempT=transform.GetChild(i).GetComponent<StartMove>();
			
			tempT.Id=tempT.InitialId=i;
			
			//设置为当前的位置
			tempT.TargetV=allPos[i];
			
			if(i<10){
				ssm.Add(tempT);
				

				
			}
			
			
			
		}
		
			//遍历一下现在box的位置
			FindInitialId();
			
			
			// NowMovebox stays -1 until UpBoxesToLeft sets it to 0.
			totalMoveBox=0;
			
			NowMovebox=-1;
	}
	
	/// <summary>
	/// Shows a GameOver label from overLabel at a fixed spot beside this object.
	/// </summary>
	private void InstantiateGameover(){
		
		
		
			Transform tran=Instantiate(overLabel) as Transform;
			
			
			tran.parent=transform.parent;
			
			tran.localPosition=new Vector3(270, 330, 0);
			
			tran.localScale=new Vector3(20, 20, 1);
			
			UILabel uilabel=tran.GetComponent<UILabel>();
			
			uilabel.text="GameOver";
		
		
		
	}
	
	
	
	
	
	
	

	 /// <summary>
	 /// Returns the Transforms found under the object, excluding its own, sorted by name; returns
	 /// null for a null object.
	 /// </summary>
	 public Transform[] GetTransforms(GameObject parentGameObject){
		 if(parentGameObject!=null){
			 List<Component> tempL=new List<Component>(parentGameObject.GetComponentsInChildren(typeof(Transform)));
			 List<Transform> tempList=tempL.ConvertAll<Transform>(c=>(Transform)c);
			
			//移除掉父物体自身，因为自身也携带了Transform组件
			 tempList.Remove(parentGameObject.transform);
			 tempList.Sort(delegate(Transform a, Transform b) {
				 return a.name.CompareTo(b.name);
			 });
			
			 return tempList.ToArray();
		 }
		 return null;
	 }
	
	
	
	
	/// <summary>
	/// Creates a sphere primitive with the given name at the given world position.
	/// </summary>
	public GameObject TestGameObject(Vector3 _pos,string _strName){
		GameObject obj=GameObject.CreatePrimitive(PrimitiveType.Sphere);
		obj.transform.position=_pos;
		obj.name=_strName;
		return obj;
	}
	
	
	/// <summary>
	/// Bubble sort by Id in ascending order, in place; pass j leaves the j largest Ids at the end,
	/// so 3, 1, 2 becomes 1, 2, 3 after the first pass.
	/// </summary>
	public void Sort(List<StartMove> arr){  
		int i,j;  
		StartMove t;  
       
		bool flag=false;    //设置标志位    
		for(j=1;j<arr.Count;j++)    {  
			
			flag=true;
			for(i=0;i<arr.Count-j;i++)    //一躺比较之后，相对较大的数已经沉底  
			{  
				
				
				if(arr[i].Id>arr[i+1].Id){  
					
					flag=false;    //若为false说明当前序列有错误  
					t=arr[i]; //较大的值下移
					
					arr[i]=arr[i+1];  
					
					arr[i+1]=t;  
				}  
			}  
			
			
		}
		
		}  
}
