using UnityEngine;

/// <summary>
/// On start, places a marker sphere named "Loc" at this position under the grandparent.
/// </summary>
public class BoxInfo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Transform marker = GameObject.Instantiate(BoxBase.Ac.Prefabs_topCenter_Sphere) as Transform;
        marker.transform.parent = transform.parent.parent;
        marker.position = transform.position;
        marker.localRotation = Quaternion.identity;
        marker.localScale = Vector3.one;
        marker.name = "Loc";
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
