using UnityEngine;

/// <summary>
/// Holds only a texture reference and runs no logic of its own.
/// </summary>
public class centerBoundControl : MonoBehaviour {
    public textureBase myTb;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
