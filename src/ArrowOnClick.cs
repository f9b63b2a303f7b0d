/*
 * Arrow button that turns its centre box by Angle degrees, negated in Start when IsCounterclock,
 * and bobs while it waits. Clicks act only in Play state with no window shown. In edit mode the
 * centre animates itself through AiPlay; otherwise the turn goes through BoxBase.RotationCube.
 */
using UnityEngine;

public class ArrowOnClick : MonoBehaviour 
{
	public EveryBox myCenter;
	public bool IsCounterclock;
	public CenterCubeClick myCCC;
	EveryBox e;
	float values;
	float time;
	public int Angle = 90;
	// Use this for initialization
	void Start () {
		time = Time.time +5f;
		e = myCenter;
		if(IsCounterclock)
		{
			Angle *=-1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		AnimationArrow();
	}
	void OnClick()
	{
		if(BoxBase.Bc.gameState!= BoxesControl.GameState.Play)
		{
			return;
		}
		if(BoxBase.isShowWindow)
		{
			return;
		}
		if(BoxBase.Bc.IsEditCube)
		{
			e.smooth = 0.05f + BoxBase.allGT.Ui_Sd.value*0.2f;
			e.Angle = Angle;
			BoxBase.Bc.movingCenterId = e.id;
			e.AiPlay();
		}
		else
		{	
			BoxBase.RotationCube(e.myTcs[0],Angle);
		}
		BoxBase.Bc.ArrivalRest();
		BoxBase.Bc.AiReState();
	}
	/// <summary>
	/// For turns other than 180, PingPong gives 0–30, and adding 15 makes 15–45, negated when
	/// clockwise. 180-degree arrows swing between 0 and 180 on z.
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
		   	transform.localPosition = new Vector3(values,transform.localPosition.y,transform.localPosition.z);
		}
		else
		{
			values = Mathf.PingPong(Time.time*180,180);
			Vector3 v = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,values);
			transform.localRotation = Quaternion.Euler(v);
			
		}
	}
	/// <summary>
	/// Dragging the cube is disabled while the arrow is held down.
	/// </summary>
	void OnPress(bool isPressed)
	{
		BoxBase.Dr.isMove = isPressed?false:true;
	}
}
