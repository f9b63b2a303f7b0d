/*
 * When this trigger touches another object, it links the two as left and right neighbours and has
 * the column wait on the touched one's column.
 */
using UnityEngine;

public class LeftOnTriggerEnter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Expects TObottom on the parent and ColumnsToLeft on the grandparent.
		tempT = transform.parent.GetComponent<TObottom> ();
		ColumsTempT = transform.parent.parent.GetComponent<ColumnsToLeft> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerExit (Collider other)
	{
	}

	void OnTriggerEnter (Collider other)
	{
		ColumsTempT.LeftBoxList = other.transform.parent.parent;
		ColumsTempT.ToLeftON = false;
		tempT.LeftOnoff = false;
		tempT.LeftBox = other.transform.parent;
		TObottom fuckNeighbour = other.transform.parent.GetComponent<TObottom> ();
		if (fuckNeighbour != null) {
			fuckNeighbour.RightBox = transform.parent;
		}
	}

	TObottom tempT;
	ColumnsToLeft ColumsTempT;
}
