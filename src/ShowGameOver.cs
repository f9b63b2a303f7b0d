/*
 * Grows the object's scale toward 100 while spinning it about z, and stops once the scale arrives.
 */
using UnityEngine;

public class ShowGameOver : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (ShowOn) {
			// Both axes are derived from the x scale, so y always matches x.
			transform.localScale=new Vector3(Mathf.MoveTowards(transform.localScale.x,100,80*Time.deltaTime),Mathf.MoveTowards(transform.localScale.x,100,80*Time.deltaTime),1);
			angle=Mathf.MoveTowards(angle,360,360*Time.deltaTime);
			transform.eulerAngles=new Vector3(0,0,angle);
			if(transform.localScale==new Vector3(100,100,1))
			{
				ShowOn=false;
			}
		}
	}
	public bool ShowOn=true;
	float angle=0;
}
