/*
 * Arrow button on an inscube that sets up one layer turn. It narrows the highlighted renderers,
 * moves the affected pieces under the centre point, appends the move to the saved step list and
 * flags the inscube to start rotating.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowOnClickForM : MonoBehaviour 
{
	public bool isAnm;
	public bool IsCounterclock;
	float values;
	float time;
		
	public int Angle;
	public Vector3 axis;
	public inscube myinscube;
	public textureBase NowRotationTb;
	
	public List<Renderer> cR= new List<Renderer>();
	
	void Start ()
	{
		time = Time.time + 5;
		if(IsCounterclock)
		{
			Angle *= -1;
		}
	}

	void Update ()
	{
		if(isAnm)
		{
			AnimationArrow();
		}
	}
	
	void OnClick()
	{		
		// When cR is non-empty, every other renderer turns black and cR becomes the working set.
		if(cR.Count>0)
		{
			foreach(Renderer r in myinscube.cubesRenderer)
			{
				if(!cR.Contains(r))
				{
					r.material = myinscube.matBlack;
				}
			}
			myinscube.cubesRenderer = cR;
		}
		myinscube.AxisPos = axis;
		myinscube.toAngle = Angle;
		myinscube.targetQ = Quaternion.Euler(myinscube.AxisPos*Angle);
		myinscube.selectedRenderer.Clear();
		foreach(Renderer r in myinscube.cubesRenderer)
		{
			r.transform.parent.parent = myinscube.centerPoint.transform;
			Renderer[] rs = r.transform.parent.GetComponentsInChildren<Renderer>();
			// Starting at index 1 skips the first renderer found under each piece.
			for(int i=1; i<rs.Length;i++)
			{
				myinscube.selectedRenderer.Add(rs[i]);
			}
		}
		// The layer part lists each index followed by "."; layers [0,2] give "0.2.".
		string strCode =  BoxBase.Vector3ToRotateCode(axis)+"." +getTotalLayerCode()+BoxBase.GetSignName(Angle);
		string str = PlayerPrefs.GetString(myinscube.myBox.name+"STEPS");
		char[] chars = new char[]{';'};
		string[] ss = str.Split(chars,System.StringSplitOptions.RemoveEmptyEntries);
		// The step list is capped at 80 + (Order-2)*80 entries, which is 160 for Order 3.
		if(ss.Length<80+(myinscube.Order -2)*80)
		{
			PlayerPrefs.SetString(myinscube.myBox.name+"STEPS",str+strCode+";");
		}
		myinscube.delectArrow();
		myinscube.isStartRotate = true;
		NGUITools.PlaySound(BoxBase.Ac.S_Rotation);
		myinscube.smooth = 0.05f + BoxBase.allGT.Ui_Sd.value*0.2f;
		myinscube.RotateNode =1;
		BoxBase.allGT.UL_StepName.text = "PLAYER";
		if(myinscube.midllePoint!= null)
		{
			myinscube.midllePoint.SetActive(false);
		}
	}
	
	string getTotalLayerCode()
	{
		ArrowControl AC =transform.GetComponentInParent<ArrowControl>();
		string str=string.Empty;
		foreach(int i in AC.ListIndex)
		{
			str+= i.ToString()+".";
		}
		
		return str;
	}
	/// <summary>
	/// Vector3.right*values sets y and z to zero while the arrow bobs.
	/// </summary>
	void AnimationArrow()
	{
		if(Angle!=180)
		{
			values = Mathf.PingPong(Time.time*30,30);
			values +=15;
			if(!IsCounterclock)
			{
				values*=-1;
			}
			transform.localPosition = Vector3.right*values;
		}
		else
		{
			values = Mathf.PingPong(Time.time*180,180);
			Vector3 v = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,values);
			transform.localRotation = Quaternion.Euler(v);			
		}
	}
	void OnPress(bool isPressed)
	{
		BoxBase.Dr.isMove = isPressed?false:true;
	}
}
