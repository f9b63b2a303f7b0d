/*
 * Requests a 60 frames-per-second target when the object starts.
 */
using UnityEngine;
//60FPSに設定

public class Set60Fps : MonoBehaviour
{

    void Start()
    {
        //ターゲットFPS
        Application.targetFrameRate = 60;
    }

}
