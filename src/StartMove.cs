using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartMove : MonoBehaviour 
{
	public bool IsNewBox;
	/// <summary>
	/// Grid position as row*10 + column. Boxes spawned in mode 1 carry ids of 100 or more.
	/// </summary>
	public int Id;
	public Vector3 TargetV;
	public bool ToLeftOnoff;
	public int ColorIndex ;
	public bool IsDeadUpBox ;
	public bool IsDeadRightBox ;
	public int Speed = 800;
	public UISprite tempU;
	private List<int[]> FindBoundBoxId;
	/// <summary>
	/// Pending flag that the next Update consumes to continue the flood from this box. IsSelected
	/// is the lasting membership flag.
	/// </summary>
	private bool IsSelect;
	public bool IsSelected;
	public bool IsIdChanged ;
	public int IdChange ;
	public bool ToDownOnoff = true ;
	test tes ;
	public Vector3 TOUpPos = Vector3.zero;
	
	/// <summary>
	/// Key into the parent's HashBoxid table, which RestBoxId shifts when boxes are removed.
	/// </summary>
	public int InitialId ; 
	public bool IsFarthestbox ;
	public bool IsToDonwBox;  
	public bool ToUpOnOff;   
	// Use this for initialization
	void Start () 
	{
		// The sprite is on the first child, and it must be cached before RandomColor tints it.
		var sprite = transform.GetChild(0);
		tempU = sprite.GetComponent<UISprite>();
		RandomColor();
		tes = transform.parent.GetComponent<test>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A rising box moves at speed 400 until it reaches TOUpPos, then switches to the falling
		// phase.
		if(ToUpOnOff)
		{
			Speed = 400;
			transform.localPosition = 
				new Vector3(TOUpPos.x, 
				            Mathf.MoveTowards(transform.localPosition.y, TOUpPos.y, Speed*Time.deltaTime),0);
			
			if(transform.localPosition == TOUpPos)
			{
				ToDownOnoff = true;
				ToUpOnOff = false;
			}
		}
		else if(ToDownOnoff)
		{
			// Only y moves, and x and z are pinned to the target. MoveTowards lands exactly on
			// TargetV.y, so the equality check below fires on the arrival frame.
			transform.localPosition = 
				new Vector3(TargetV.x, 
				            Mathf.MoveTowards(transform.localPosition.y, TargetV.y, Speed*Time.deltaTime), 
				            TargetV.z);
				
			//如果達到目標指行以下動作
			if(transform.localPosition == TargetV)
			{
				if(!audio.isPlaying)
				{
					audio.clip = tes.SwapSound;
					audio.Play();
				}
				
				// Commits the new Id and counts this arrival. In mode 0, the arrival that brings
				// NowMovebox up to totalMoveBox marks the drop as finished. Spawned boxes are
				// counted in mode1Set instead.
				if(IsIdChanged && !IsNewBox)
				{
					Id = IdChange;
					tes.NowMovebox ++;
					IsIdChanged = false;
					
					if(tes.NowMovebox == tes.totalMoveBox && tes.GameMode == 0)
					{
						tes.isDowned = true;
					} 
				}
				
				if(tes.GameMode == 1)
				{
					mode1Set();
				}
				// Cleared last so the arrival work runs only once per move.
				ToDownOnoff = false ;
			}
		} 
		
		// Every horizontal arrival counts, whether or not the Id changed. The last arrival
		// triggers the parent's Id reset and its exposure check.
		if(ToLeftOnoff)
		{
			transform.localPosition = 
				new Vector3(
					Mathf.MoveTowards(transform.localPosition.x, TargetV.x,Speed * Time.deltaTime),
					TargetV.y,
					TargetV.z);
			
			
			if(transform.localPosition == TargetV)
			{
				if(IsIdChanged)
				{
					Id = IdChange;
					IsIdChanged = false;
				}
				tes.NowMovebox ++;
				if(tes.NowMovebox == tes.totalMoveBox)
				{
					tes.RestId();
					if(!tes.IsSameExposure())
					{
						tes.isSameExposure = false;
					}
				}
				
				ToLeftOnoff = false ;
			}
		}

		// Each flagged box repeats this on its own Update, so a region n rings deep takes n frames
		// to fill.
		if(IsSelect)
		{
			FindBoundBox();
			Selected();
			IsSelect = false;
			IsSelected = true;  
			tes.SelectedBox.Add(transform.GetComponent<StartMove>());
		}
	}
	
	void RandomColor()
	{
		// Integer Random.Range excludes the upper bound, so the index is 0 to 4, matching
		// SelectColor's five cases.
		var number = Random.Range(0,5);
		SelectColor(number); 
	}
	
	void OnClick()
	{
		if(tes.state == test.GameState.Moving)
			return;
		
		// IsSelected only becomes true if a neighbour shares the color, so a lone box stays
		// unselected and the flash is turned on instead.
		if(!IsSelected)
		{
			Speed = 600;
			tes.TodownBoxesColumn.Clear();
			tes.NowColumn = Id%10;
			tes.IsBoomOver = false;
			audio.clip = tes.SwipeSound;
			audio.Play();
			
			if(tes.GameMode == 0)
			{
				tes.FindInitialId();
			}
				
			tes.SelectedBox.Clear();
			RestColor();
			FindBoundBox();
			
			if(IsSelected)
			{
				tes.FlashOn = false;
				if(tes.myUi != null)
					tes.myUi.alpha = 1;
			}
			else
			{
				if(tes.myUi != null)
					tes.FlashOn = true;
			}
		}
		else
		{
			tes.state = test.GameState.Moving;
			
			if(tes.GameMode == 0)
			{
				tes.IsHaveToDownBox  = IsBoxOnHaveTODownBox();
				RestBoxId();
				DeleteBox();
				tes.SortTransform();
				tes.totalMoveBox = 0;
				tes.NowMovebox = 0;
				foreach(var item in tes.AllSm)
				{
					if(item.IsIdChanged)
					{
						tes.totalMoveBox += 1;
					}
				}
			}
			else
			{
				RestBoxId();
				DeleteBox(tes.GameMode);
				tes.SortTransform();

				NewBoxPos();
				
				tes.totalMoveBox = 0;
				tes.NowMovebox = 0;
				foreach(var item in tes.AllSm)
				{
					// Spawned boxes (Id 100 or more) are left out here, and MoveNewBox tracks them
					// instead.
					if(item.IsIdChanged && item.Id <100)
					{
						tes.totalMoveBox += 1;
					}
				}
			}
			tes.isStartCoroutine = true;
		}
	}
	
	void Selected()
	{
		tempU.color = Color.white;
	}
	
	void FindBoundBox()
	{
		// Keeps up to four orthogonal neighbours inside the 10x10 grid. For Id 0, only (0,1) and
		// (1,0) remain.
		var ix = Id%10;
		var iy = Id/10;
		FindBoundBoxId = new List<int[]>();
		if(iy -1 >= 0)
		{
			FindBoundBoxId.Add(new int[]{ix,iy -1});
		}
		
		if(iy +1 <= 9)
		{
			FindBoundBoxId.Add(new int[]{ix,iy+1});
		}
		
		if(ix - 1 >=0)
		{
			FindBoundBoxId.Add(new int[]{ix-1,iy});
		}
		
		if(ix + 1 <=9)
		{
			FindBoundBoxId.Add(new int[]{ix+1,iy});
		}
		
		FindBound(FindBoundBoxId,tes.GameMode);
		
	}
	
	/// <summary>
	/// Indexes outside 0 to 4 leave both the color and ColorIndex unchanged.
	/// </summary>
	public void SelectColor(int index)
	{
		 switch(index)
		{
			case 0:
				tempU.color = Color.green;
				ColorIndex = 0;
				break;
			case 1:
				tempU.color = Color.blue;
				ColorIndex = 1;
				break;
			case 2:
			    tempU.color = Color.red;
				ColorIndex = 2;
				break;
			case 3:
				tempU.color = Color.cyan;
				ColorIndex = 3;
				break;
			case 4:
			    tempU.color = Color.yellow;
				ColorIndex = 4;
				break;
		}
	}
	
	void RestColor()
	{
		// Undoes the white highlight of an earlier selection by restoring each box's stored color.
		foreach (var item in tes.AllSm)
		{
			if(item.IsSelected)
			{
				item.SelectColor(item.ColorIndex);
				item.IsSelected = false;
			}
		}
	}
	
	void DeleteBox()
	{
		tes.NewBoxSm.Clear();
		for (int i = 0; i < tes.AllSm.Count; i++)
		{
			var box =tes.AllSm[i];
			if(box.IsSelected)
			{
				ToDown(box);
			}
		}
	}

	void DeleteBox(int mode)
	{
		tes.NewBoxSm.Clear();

		// Starts above the largest possible spawned id (99 + 100), so the smallest spawned id ends
		// up in MinIdSm.
		int value= 200;
		for (int i = 0; i < tes.AllSm.Count; i++)
		{
			var box =tes.AllSm[i];
			if(box.IsSelected  && mode == 1)
			{
				Transform TreeInstance = Instantiate(tes.Box) as Transform;
				TreeInstance.parent = tes.transform;
				// The replacement starts 1000 units above the removed box, with its id offset by
				// 100, and it does not fall on its own.
				TreeInstance.localPosition = new Vector3(box.transform.localPosition.x ,box.transform.localPosition.y +1000,  0);
				TreeInstance.localScale = Vector3.one;

				var ss = TreeInstance.GetComponent<StartMove>();
				ss.ToDownOnoff = false ;
				ss.Id = box.Id +100;

				if(value > ss.Id)
				{
					value =ss.Id;
					tes.MinIdSm = ss;
				}

				tes.NewBoxSm.Add(ss);
				tes.AllSm.Add(ss);
			}
		}

		for (int i = 0; i < tes.AllSm.Count; i++)
		{
			var box =tes.AllSm[i];
			if(box.IsSelected)
			{
				ToDown(box);
			}
		}
	}
	
	//墜物件
	public void ToDown(StartMove stm)
	{
		// Finds the box directly above stm (Id + 10) and gives it stm's landing spot. For the top
		// row it finds the replacement spawned for stm instead: for stm 95, iy is 9, so the target
		// is (9+10)*10 + 5 = 195.
		foreach(var item in tes.AllSm)
		{
			var ix = stm.Id%10;
			var iy = stm.Id/10;
			int value = iy ==9?10:1;
			int target = (iy+value) *10 +ix;
			if(item.Id ==target)
			{
				item.TargetV = stm.TargetV;
				stm.IsDeadUpBox = false;
				item.IsDeadUpBox = true ;
				break;
			}
		}
		
		// Walks up the column from each marked base and stacks every box found onto consecutive
		// slots 60 units apart. Empty cells are skipped, so the column closes up.
		foreach(var item in tes.AllSm)
		{
			if(item.IsDeadUpBox)
			{
				var Weight = item.TargetV ;
				float Temp = 0 ;
				var tth = Weight.y;
				var stmcord = new List<int[]>();
				for (int i = 0 ; i < 20 ; i++)
				{
					var ix = item.Id%10;
					var iy = item.Id/10;
					stmcord.Add(new int[2]{ix, iy+i});
				}
				
				foreach(var index in stmcord)
				{
					var value = index[0] +index[1]*10;
					if(value >=200)
						break;
					foreach(var inco in tes.AllSm)
					{
						if(inco.Id == value)
						{
							inco.TargetV = Weight;
							inco.TOUpPos = new Vector3(inco.transform.localPosition.x,inco.transform.localPosition.y+30,0);
							inco.IsDeadUpBox = false;
							inco.IsIdChanged = true;
							// The new Id comes from the slot position: column is x/60 and row is
							// y/60. With Weight.x 120 and tth 60, the first box gets 2 + 10 = 12
							// and the next box gets 22.
							inco.IdChange =Mathf.FloorToInt(Weight.x) /60+Mathf.FloorToInt(tth+Temp)/60*10;
							Temp +=60 ;
							Weight = new Vector3(Weight.x, tth+Temp,0);
						}
					}
				}

			}
		}
	}
	//墜物件
	
	void SelectState()
	{
		
	}
	
	/// <summary>
	/// Returns 1 and collects those boxes if any selected box has an unselected box directly above
	/// it; otherwise returns 0.
	/// </summary>
	int IsBoxOnHaveTODownBox()
	{
		tes.BoxOnToDownBoxes.Clear();
		foreach(var item in tes.SelectedBox)
		{
			var id = item.Id +10;
			var ChileId = tes.IdToChildId(id);
			if(ChileId == -1)
			    continue;
			var boxSm = tes.transform.GetChild(ChileId).GetComponent<StartMove>();
			if(!boxSm.IsSelected)
			{
				tes.BoxOnToDownBoxes.Add(boxSm);
			}
		}
		if(tes.BoxOnToDownBoxes.Count >0)
			return 1;
		else
			return 0;
	}
	
	void FindToDownFarthestbox(int number)
	{
		switch(number)
		{
		case 1:
			
			for (int i = tes.Recycle.childCount - 1 ; i > -1 ; i --)
			{
				Transform tra = tes.Recycle.GetChild(i);
				var boxSm = tra.GetComponent<StartMove>();
				var id = boxSm.Id +10;
				var ChileId = tes.IdToChildId(id);
				if(ChileId == -1)
			 	    continue;
				
				var temp = tes.transform.GetChild(ChileId).GetComponent<StartMove>();
				temp.IsFarthestbox = true ;
				break;
			}
			break;
		}
	}

	void TotalMoveBox(int number)
	{
		tes.NowMovebox =0;
		tes.totalMoveBox = 0;
		switch(number)
		{
		case 1:
			foreach(var item in tes.BoxOnToDownBoxes)
			{
				var Id = item.Id;
				for(int i =0 ; i < 10 ; i++)
				{
					if(Id >=100)
						break;
					var id = tes.IdToChildId(Id);
					if(id !=-1)
					    tes.totalMoveBox++;
					Id+=10;
				}
			}
			break;
		}
	}

	/// <summary>
	/// For each removed box, lowers the values under every later key up to 100 by one, then drops
	/// the box's own key.
	/// </summary>
	void RestBoxId()
	{
		foreach(var item in tes.SelectedBox)
		{
			var value  = item.InitialId+1 ; 
			
			for(var i = value ; i <=100 ; i++)
			{
				if(tes.HashBoxid.Contains(i))
				{
					tes.HashBoxid[i] = (int)tes.HashBoxid[i] -1;
				}
			}
			tes.HashBoxid.Remove(item.InitialId);
		}
	}
	
	public int Search(int[] ints, int key, int i)
	{
		int index = i / 2;
		if (ints[index] < key)
		{
			return Search(ints, key, index + ints.Length);
		}
		if (ints[index] > key)
		{
			return Search(ints, key, index - 1);
		}
		if (ints[index] == key)
		{
			return index;
		}
		return -1;
	}
	
	IEnumerator IEFarthestbox (bool On)
	{
		while(On)
		{  
			yield return null;
			yield return null;
			tes.isDowned = true;
			On = false;
		}
	}

	IEnumerator IEWaitToleft (bool On)
	{
		while(On)
		{  
			yield return null;
			yield return null;
			tes.RestId();
			if(!tes.IsSameExposure())
			{
				tes.isSameExposure = false;
			}
			On = false;
		}
	}

	IEnumerator IEWaitToShowLabel()
	{
		yield return new WaitForSeconds(0.2f);
		int addNumber = 0;
		int ShowLabelNumber = 0;
		for (int i = 0; i < tes.SelectedBox.Count; i++)
		{
			ShowLabelNumber += addNumber + 5;
			addNumber += 10;
			tes.ShowUiLabel.text = ShowLabelNumber.ToString();
		}
	}

	
	/// <summary>
	/// Mode 0 maps ids to child indexes through IdToChildId and skips empty cells. Mode 1 indexes
	/// AllSm directly and skips ids of 100 or more.
	/// </summary>
	void FindBound(List<int[]> FindBoundBoxId,int mode)
	{
		int value = 0;
		switch (mode){
			case 0:
			
			foreach(var item in FindBoundBoxId)
			{
				var idpos = item[1] *10 + item[0];
				var childid = tes.IdToChildId(idpos);
				if(childid == -1)
					continue;
				
				var boxclone = tes.AllSm[childid];
				if(boxclone.ColorIndex == ColorIndex && !boxclone.IsSelected )
				{
					boxclone.IsSelect = true;
					value ++;
				}
			}
			if(value >0)
			{
				IsSelect = true;
				IsSelected = true;
			}
			break;
			case 1:
			
			foreach(var item in FindBoundBoxId)
			{
				var idpos = item[1] *10 + item[0];
				if(idpos >= 100 )
					continue;

				var boxclone = tes.AllSm[idpos];
				if(boxclone.ColorIndex == ColorIndex && !boxclone.IsSelected )
				{
					boxclone.IsSelect = true;
					value ++;
				}
			}
			if(value >0)
			{
				IsSelect = true;
				IsSelected = true;
			}
			break;

		}
	}

	//新產生的box位置
	private void NewBoxPos()
	{
		// The lowest spawned box goes to y 960, and the others sit 65 units higher for each row
		// above it. For rows 11 and 13, the second box goes to 960 + 130.
		tes.MinIdSm.transform.localPosition = new Vector3(tes.MinIdSm.transform.localPosition.x,960,0);
		foreach(var item in tes.NewBoxSm)
		{
			var a = item.Id /10;
			var b = tes.MinIdSm.Id/10;
			var c = a - b;
			item.transform.localPosition = new Vector3(item.transform.localPosition.x,tes.MinIdSm.transform.localPosition.y + c*65,0);
			item.TOUpPos = Vector3.zero;
		}

	}



	private void mode1Set()
	{
		// A spawned box takes its board Id when it lands and is counted toward MoveNewBox.
		if(IsNewBox)
		{
			Id = IdChange;
			tes.MoveNewBox ++;
			IsNewBox = false;
			IsIdChanged = false;
		}

		// Runs once every new box and every counted board box has landed. Re-parenting in AllSm order
		// puts each child last in turn, so sibling order matches the new Ids 0..n-1. Both Id maps are
		// reset to identity.
		if(tes.MoveNewBox == tes.NewBoxSm.Count && tes.NowMovebox == tes.totalMoveBox)
		{
			tes.Sort(tes.AllSm);
			while(tes.transform.childCount > 0)
			{
				tes.transform.GetChild(0).parent = tes.Hub;
			}

			tes.HashBoxid.Clear();
			tes.HashInitialId.Clear();

			for(int i = 0 ; i < tes.AllSm.Count ;i++)
			{
				var box= tes.AllSm[i];
				box.transform.parent = tes.transform;
				box.Id = box.InitialId  = i;
				tes.HashBoxid.Add(i,i);
				tes.HashInitialId.Add(i,i);
			}
			tes.MoveNewBox = -1;
			tes.state = test.GameState.Normal;
				
		}
	}


}
