/*
 * Counts a UILabel from StartFloat toward EndFloat, showing the rounded value, and drops to speed
 * 5 once SlowFloat is passed.
 */
using UnityEngine;

public class ShowTargetText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		myLabel=transform.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isOn)
		{
			if(StartFloat>=SlowFloat)
			{
				Speed=5;
			}
			StartFloat=Mathf.MoveTowards(StartFloat,EndFloat,Speed*Time.deltaTime);
			myLabel.text=Mathf.RoundToInt(StartFloat).ToString ();
			// MoveTowards lands exactly on its target, so exact equality ends the count.
			if(StartFloat==EndFloat)
			{
				isOn=false;
			}
		}
	}
	public bool isOn=false;
	public float StartFloat;
	public float EndFloat;
	public float Speed;
	public float SlowFloat;
	UILabel myLabel;
}
