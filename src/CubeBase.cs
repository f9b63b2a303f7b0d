/*
 * Defines a MonoBehaviour whose Start and Update bodies are empty, so it does nothing each frame.
 */
using UnityEngine;

public class CubeBase : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

}
