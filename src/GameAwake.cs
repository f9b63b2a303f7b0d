using UnityEngine;

/// <summary>
/// Both callbacks are empty, so this has no behaviour.
/// </summary>
public class GameAwake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
