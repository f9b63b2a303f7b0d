/*
 * Turns the current cube to the fixed orientation targetV when clicked. OnClick zeroes the
 * BoxesControl rotation and starts an eased animation, which Update advances each frame.
 * BoxBase.GuiIsMoving stays true until the animation ends.
 */
using UnityEngine;

public class LocatorOnClick : MonoBehaviour
{
    public Vector3 targetV;
    Vector3 nowV;
    AnimationControl Ac;
    bool AnimationOn;
    public float Smooth=0.2f;
    Vector3 velocityV = Vector3.zero;


    void Start()
    {
        Ac = BoxBase.Ac;
    }


    void OnClick()
    {
        // Ignored while another GUI animation runs or while rotation is locked.
        if (BoxBase.GuiIsMoving)
        {
            return;
        }
        if (BoxBase.allGT.RotateLock.value)
        {
            return;
        }
        nowV = BoxBase.Ac.NowMegecCube.transform.localEulerAngles;
        BoxBase.Bc.transform.localEulerAngles = Vector3.zero;
        AnimationOn = true;
        BoxBase.GuiIsMoving = true;
    }

    void Update()
    {
        if (AnimationOn)
        {
            // Euler angles are eased component by component. Once within one unit of the target,
            // the value is set exactly and the flags are cleared.
            nowV = Vector3.SmoothDamp(nowV, targetV, ref velocityV, Smooth);
            if (Vector3.Distance(nowV, targetV) > 1f)
            {
                BoxBase.Ac.NowMegecCube.transform.localEulerAngles = nowV;
            }
            else
            {
                BoxBase.GuiIsMoving = false;
                BoxBase.Ac.NowMegecCube.transform.localEulerAngles = targetV;
                AnimationOn = false;
            }
        }
    }

}
