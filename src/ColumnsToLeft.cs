/*
 * Moves a column left each frame while both ToLeftON and LeftON are set, and destroys itself once
 * it has no children.
 */
using UnityEngine;

public class ColumnsToLeft : MonoBehaviour {

	public bool ToLeftON=false;
	public bool LeftON=false;
	public Transform LeftBoxList;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(LeftBoxList!=null)
		{
			if(LeftBoxList.childCount==0)
			{
				ToLeftON=true;
				Destroy(LeftBoxList.gameObject);
			}
		}
		if(ToLeftON && LeftON)
		{
			ToLeft();
		}
		if(transform.childCount==0)
		{
			Destroy(gameObject);
		}
	}

	void ToLeft()
	{
		// Moves 50 local units per second, independent of frame rate.
		transform.localPosition-=transform.right*50*Time.deltaTime;
	}
}
