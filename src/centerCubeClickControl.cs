/*
 * Pulses the first child's scale between 0.6 and 0.8 over time.
 */
using UnityEngine;

public class centerCubeClickControl : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
        float speedX = Mathf.PingPong(Time.time*0.4f,0.2f);
        
        this.transform.GetChild(0).localScale = Vector3.one * (speedX+0.6f);
        
	}
}
