using UnityEngine;

public class ExDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes this object half a second after it starts.
		Destroy(gameObject,0.5f);
	}
}
