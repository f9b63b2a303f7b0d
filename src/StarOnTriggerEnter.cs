/*
 * Tracks what lies under a box through this child trigger: on entry it stores the touched parent
 * as BottomBox, clears ONoff and sets the neighbour's TopBox, and on exit it sets ONoff again.
 * Resting on the object named "Bound" sets LeftON on the column.
 */
using UnityEngine;

public class StarOnTriggerEnter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		tempT = transform.parent.GetComponent<TObottom> ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter (Collider other)
	{
		tempT.ONoff = false;
		tempT.BottomBox = other.transform.parent;
		if ((tempT.BottomBox.transform).name == "Bound") {
			tempT.transform.parent.GetComponent<ColumnsToLeft>().LeftON = true;
				}
		TObottom fuckNeighbour = other.transform.parent.GetComponent<TObottom> ();
		if (fuckNeighbour != null) {
			fuckNeighbour.TopBox = transform.parent;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if ((tempT.BottomBox.transform).name == "Bound") {
			tempT.transform.parent.GetComponent<ColumnsToLeft>().LeftON = false;
		}
		tempT.ONoff = true;
	}

	/// <summary>
	/// When removed, it clears the column's LeftON and sets ONoff on the box above.
	/// </summary>
	void OnDestroy()
	{
		if (tempT.BottomBox != null) {	
			if ((tempT.BottomBox.transform).name == "Bound") {
				tempT.transform.parent.GetComponent<ColumnsToLeft> ().LeftON = false;
			}
		}
		if (tempT.TopBox != null) {
			tempT.TopBox.GetComponent<TObottom> ().ONoff = true;
		}
	}
	TObottom tempT;
}
