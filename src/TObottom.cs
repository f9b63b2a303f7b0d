/*
 * Runs one falling colored tile that selects and removes same-colored groups through links to its
 * four neighbours. Each tile falls while ONoff is set. Clicking a tile that is not white restores
 * the previous group and starts a new flood, while clicking a white tile destroys the whole group.
 * The flood spreads one step per frame through IsCheak, and every tile it reaches is stored in the
 * shared StaticList.
 */
using UnityEngine;
using System.Collections.Generic;

public class TObottom : MonoBehaviour {
	//該物件需要移動
	public bool ONoff = true;
	public bool LeftOnoff;
	//紀錄其他物件有沒有經過碰撞然後剩顏色位置
	public Transform TopBox;
	public Transform BottomBox;
	public Transform LeftBox;
	public Transform RightBox;

	public int ColorIndex;
	public bool IsCheak ;
	public bool IsCheaked ;

	public UISprite tempU;
	public List<Transform> AllCheakBox;
	public bool IsHaveToDownBox; 
	
	// Use this for initialization
	void Start () {
		int number = Random.Range(0,3);
		var sprite = transform.GetChild(0);
		tempU = sprite.GetComponent<UISprite>();
		switch(number)
		{
			case 0:
			tempU.color = Color.green;
			ColorIndex = 0 ;
			break;
			case 1:
			tempU.color = Color.blue;
			ColorIndex = 1 ;
			break;
			case 2:
			tempU.color = Color.red;
			ColorIndex = 2;
			break;
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ONoff)
			Tobottom();
		if(IsCheak)
		{
			//記得申請Box＆該Box的Color
			StaticList.AllCheakedBox.Add(transform);
			// A single shared color is enough because the flood only reaches tiles of the clicked
			// color, and RestBox paints that color back onto every stored tile.
			StaticList.BoxColor = tempU.color ;
			tempU.color = Color.white;
			IsCheaked = true;
			OnCheak();
			IsCheak = false;
		}
	}
	
	void Tobottom()
	{
		transform.localPosition -= transform.up * 200*Time.deltaTime;
	}
	
	
	void OnClick()
	{
		if(tempU.color == Color.white)
		{
			DestroyBox();
		}
		else
		{
			RestBox();
			OnCheak();
		}
	}
	
	void OnCheak()
	{
		Transform[] txs = {TopBox,BottomBox ,LeftBox , RightBox};
		var num = 0 ;
		for(int i = 0 ; i < txs.Length ; i++)
		{
			// Skips missing links, border objects named Bound and tiles already in the group.
			if(txs[i] == null || txs[i].name == "Bound" || txs[i].GetComponent<TObottom>().IsCheaked)
				continue;
			var MB = txs[i].GetComponent<TObottom>();
			if(MB.ColorIndex == ColorIndex)
			{
				MB.IsCheak = true ;
				num++;
			}
		}
		if(num >0)
		{
			IsCheak = true;
			IsCheaked = true;
		}
	}
	
	void RestBox()
	{
		if(StaticList.AllCheakedBox.Count ==0)
			return ;
		for(int i =0 ; i < StaticList.AllCheakedBox.Count ; i++)
		{
			var tr = StaticList.AllCheakedBox[i];
			var sprite = tr.GetChild(0);
			var ui = sprite.GetComponent<UISprite>();
			ui.color = StaticList.BoxColor;
			tr.GetComponent<TObottom>().IsCheak = false;
			tr.GetComponent<TObottom>().IsCheaked = false;
		}
		StaticList.AllCheakedBox.Clear();
	}

	void DestroyBox()
	{

		if(StaticList.AllCheakedBox.Count ==0)
			return ;

		for(int i =0 ; i < StaticList.AllCheakedBox.Count ; i++)
		{
			Destroy(StaticList.AllCheakedBox[i].gameObject);
		}
		StaticList.AllCheakedBox.Clear();
	}

}
