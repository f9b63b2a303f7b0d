/*
 * Animates a UILabel in three modes, each switched on by its own public flag: flying to textTarget
 * and vanishing, flying to TotalPos and then fading, or fading while drifting down. Start sets the
 * label's text and colour and works out per-axis speeds from the distance to the target. Update
 * checks each flag separately, so more than one mode can run in the same frame.
 */
using UnityEngine;

public class ShowText : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		myUiLabel=transform.GetComponent<UILabel>();
		myUiLabel.text=string.IsNullOrEmpty(showString)?addNumber.ToString():showString;
		myUiLabel.color=myColor;
		Vector3 mypos=transform.localPosition;
		// Without a target, the speeds and targetPos keep their default of zero.
		if(textTarget==null)
		{
			return;
		}
		targetPos=textTarget.localPosition;
		// Each speed equals its axis gap, so each axis arrives in about one second; a gap of 120
		// in y moves 120 units per second.
		UpSpeed=Mathf.Abs(mypos.y-targetPos.y);
		AboutSpeed=Mathf.Abs(mypos.x-targetPos.x);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(IsOn)
		{
			ShowNumber();
		}
		if(IsShowTotalOn)
		{
			ShowTotalNumber();
		}
		if(alphaOn)
		{
			ShowAlpha();
		}
	}
	public int addNumber;
	public string showString;
	public Transform textTarget;
	float UpSpeed;
	float AboutSpeed;
	Vector3 targetPos;
	public bool IsOn;
	public bool IsShowTotalOn;
	public Vector3 TotalPos=new Vector3();
	UILabel myUiLabel;
	public bool alphaOn;
	public  Color myColor=Color.white;
	void ShowNumber()
	{
		transform.localPosition=new Vector3(Mathf.MoveTowards(transform.localPosition.x,targetPos.x,(AboutSpeed)*Time.deltaTime)
		                                    ,Mathf.MoveTowards(transform.localPosition.y,targetPos.y,UpSpeed*Time.deltaTime),0);
		transform.localScale=new Vector3(Mathf.MoveTowards(transform.localScale.x,80,120*Time.deltaTime)
		                                 ,Mathf.MoveTowards(transform.localScale.y,80,120*Time.deltaTime),1
		                                 );
		if(transform.localPosition==targetPos)
		{
			Destroy(gameObject);
		}
	}
	void ShowTotalNumber()
	{
		transform.localPosition=new Vector3(Mathf.MoveTowards(transform.localPosition.x,TotalPos.x,2*(AboutSpeed)*Time.deltaTime)
		                                    ,Mathf.MoveTowards(transform.localPosition.y,TotalPos.y,200*Time.deltaTime),0);
		transform.localScale=new Vector3(Mathf.MoveTowards(transform.localScale.x,80,140*Time.deltaTime)
		                                 ,Mathf.MoveTowards(transform.localScale.y,80,140*Time.deltaTime),1
		                                 );
		if(transform.localPosition==TotalPos)
		{
			// The fade drifts toward a point 50 units below where the label arrived, and ShowAlpha
			// takes over from here.
			TotalPos=new Vector3(TotalPos.x,transform.localPosition.y-50,0);
			alphaOn=true;
			IsShowTotalOn=false;
		}
	}
	void ShowAlpha()
	{
		// Alpha falls by 1 per second, so from full opacity the fade lasts one second while the
		// label drifts 25 units per second.
		myUiLabel.alpha=Mathf.MoveTowards(myUiLabel.alpha,0,1*Time.deltaTime);
		transform.localPosition=new Vector3(transform.localPosition.x,Mathf.MoveTowards(transform.localPosition.y,TotalPos.y,25*Time.deltaTime),0);
		if(myUiLabel.alpha<=0)
		{
			Destroy(gameObject);
		}
	}
	
}
