/*
 * Slides a banner up to y 300 while its two child labels show the level and target score read from
 * the test component on T, then calls RestGame once on arrival.
 */
using UnityEngine;

public class ShowTop : MonoBehaviour {
	public Transform T;
	private test tes;
	// Use this for initialization
	void Start () {
		tes = T.GetComponent<test> ();
		// Only y changes, since the banner keeps its current x.
		targetPos = new Vector3 (transform.localPosition.x, 300, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if(ShowOn)
		{
			transform.GetChild(0).GetComponent<UILabel>().text="Level "+tes.Level.ToString ();
			transform.GetChild(1).GetComponent<UILabel>().text=tes.targetScore.ToString ();
			transform.localPosition=new Vector3(transform.localPosition.x,Mathf.MoveTowards(transform.localPosition.y,targetPos.y,400*Time.deltaTime),0);
			if(transform.localPosition==targetPos)
			{
				tes.RestGame();
				ShowOn=false;
			}
		}
	}
		public bool ShowOn=true;
		Vector3 targetPos;
}
