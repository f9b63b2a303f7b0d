using UnityEngine;

/// <summary>
/// On start, places a marker sphere named "Loc" at this position under the grandparent.
/// </summary>
public class BoxInfo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Transform obj = GameObject.Instantiate(BoxBase.Ac.Prefabs_topCenter_Sphere) as Transform;
        obj.transform.parent = transform.parent.parent;
        obj.position = transform.position;
        obj.localRotation = Quaternion.identity;
        obj.localScale = Vector3.one;
        obj.name = "Loc";
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
