using UnityEngine;

public class Flash : MonoBehaviour
{

    public bool FlashOn;
    public UISprite[] UIs;
    float pingPong;
	// Use this for initialization
	void Awake () {
        UIs = transform.GetComponentsInChildren<UISprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (FlashOn)
        {
            // Alpha moves between 0 and 1 eight times a second. It stays at its last value when
            // FlashOn is cleared.
            pingPong = Mathf.PingPong(Time.time * 16, 1);
            foreach (UISprite i in UIs)
            {
                i.alpha = pingPong;
            }
        }
	}
}
