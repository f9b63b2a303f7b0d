using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class youmidemo : MonoBehaviour {

	// Use this for initialization
	void Awake ()
    {
	}
}
