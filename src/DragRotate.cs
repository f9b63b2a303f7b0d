/*
 * Turns left-mouse input into either panning of a shared center transform or rotation of the
 * current cube, run from Update each frame. In the select state a drag moves BoxBase.Ac.MyCenter
 * along one world axis, and releasing the button snaps it toward a grid target that ReCameraPos
 * eases to before raycasting for the SceneBoundsControl under it, whose bounds and flags then
 * replace this component's own. Outside the select state the drag spins BoxBase.Ac.NowMegecCube
 * instead. axisX/axisY are written by MouseDrag after the movement code has read them, so each
 * frame moves by the previous frame's drag delta.
 */
using System.Collections;
using UnityEngine;

public class DragRotate : MonoBehaviour
{
    private bool onDrag = false;
    private float tempSpeed;
    public float speed = 6;
    public bool isMove = true;
    // 控制鼠标拖拽操作转动的方向
    private float axisX = 0;
    private float axisY = 0;
    private float cXY = 0;
    public float cameraTargetX = 0;
    public float cameraPosX = 0;
    public bool cameraMoveON = false;
    public float Velocity = 0;
    /// <summary>
    /// Pan limits in MyCenter local units; these defaults last only until ReCameraPos copies the
    /// limits of the SceneBoundsControl it lands on.
    /// </summary>
    private int up = 350;
    private int down = -2750;
    private int left = -1150;
    private int right = 1150;
    private bool isLrMove = true;
    private bool isUdMove = true;
    /// <summary>
    /// Taps counted inside the top-left viewport rectangle; each tap starts waitTouch, which zeroes
    /// the count 0.3 s later.
    /// </summary>
    private int touchvalue = 0;
    private Vector3 target;
    private Vector3 velocity = Vector3.zero;

    private IEnumerator waitTouch()
    {
        yield return new WaitForSeconds(0.3f);

        touchvalue = 0;
    }

    public void MouseDown()
    {
        axisX = 0;
        axisY = 0;
    }

    private void MouseDrag()
    {
        onDrag = true;
        axisX = -Input.GetAxis("Mouse X");
        axisY = Input.GetAxis("Mouse Y");
        if (!BoxBase.Ac.Cameries[0].IsMainCamera)
        {
            axisY = -axisY;
        }
        cXY = Mathf.Sqrt(axisX * axisX + axisY * axisY);
        // A zero length becomes 1, so a still mouse never leaves cXY at zero.
        if (cXY == 0)
        {
            cXY = 1;
        }
    }

    private float Rigid()
    {
        if (onDrag)
        {
            tempSpeed = speed;
        }
        else
        {
            if (tempSpeed > 0)
            {
                tempSpeed = 0;
            }
            else
            {
                tempSpeed = 0;
            }
        }
        return tempSpeed;
    }
    void Update()
    {
        if (!isMove)
        {
            return;
        }

        if (BoxBase.isShowWindow)
        {
            return;
        }
        if (BoxBase.Ac.selectState == AnimationControl.SelectState.Selelct)
        {
            if (BoxBase.isLfMove)
            {
                if (isLrMove)
                {
                    BoxBase.Ac.MyCenter.Translate(new Vector3(axisX, 0f, 0f) * 0.1f, Space.World);
                }
            }
            else
            {
                if (isUdMove)
                {
                    BoxBase.Ac.MyCenter.Translate(new Vector3(0f, -axisY * 1.5f, 0f) * 0.1f, Space.World);
                }
            }
            // On release the drag deltas are cleared and the ceiled center position is passed,
            // with step 800 or 1200 and the current bounds, to BoxBase.TheNearestint to choose the
            // snap target.
            if (Input.GetMouseButtonUp(0))
            {
                MouseDown();
                Vector3 centerPos = BoxBase.Ac.MyCenter.localPosition;
                int nearestX = BoxBase.TheNearestint(Mathf.CeilToInt(centerPos.x), 800, 0, left, right);
                int nearestY = BoxBase.TheNearestint(Mathf.CeilToInt(centerPos.y), 1200, 0, down, up);
                target = new Vector3(nearestX, nearestY, 0);
                cameraMoveON = true;
            }
        }
        else
        {
            if (BoxBase.Ac.NowMegecCube != null)
            {
                // Rigid returns speed only while the button is held, so the cube stops turning on
                // release.
                BoxBase.Ac.NowMegecCube.transform.Rotate(new Vector3(axisY, axisX, 0) * Rigid(), Space.World);
            }
        }
        if (Input.GetMouseButton(0))
        {
            if (!BoxBase.allGT.RotateLock.value)
            {
                MouseDrag();
            }
        }
        else
        {
            onDrag = false;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (BoxBase.GuiIsMoving)
            {
                return;
            }
            if (BoxBase.Ac.selectState == AnimationControl.SelectState.Selelct)
            {

                // Viewport region x 0–0.3, y 0.78–0.99 of the GUI camera, i.e. the top-left corner
                // of the screen.
                Rect rect = new Rect(0f, 0.78f, 0.3f, 0.21f);
                Vector2 mousePos = Input.mousePosition;
                Camera cam = BoxBase.Ac.GuiCamera;
                Vector2 viewportPoint = cam.ScreenToViewportPoint(mousePos);
                if (rect.Contains(viewportPoint))
                {
                    touchvalue++;
                    StartCoroutine(waitTouch());
                    // A second tap before the first tap's 0.3 s reset makes the count 2 and swaps
                    // every camera's main flag; the return also skips MouseDown and ReCameraPos
                    // for this frame.
                    if (touchvalue > 1)
                    {
                        foreach (var cameraControl in BoxBase.Ac.Cameries)
                        {
                            cameraControl.IsMainCamera = !cameraControl.isMainCamera;
                        }
                        return;
                    }
                }
            }
            MouseDown();
        }
        if (cameraMoveON)
        {
            ReCameraPos();
        }
    }

    #region 函数名        :ReCameraPos()
    /// <summary>
    /// 摄像机归正
    /// </summary>
    private void ReCameraPos()
    {
        // SmoothDamp with a 0.1 s smoothing time eases the center; once within 10 units it is set
        // exactly to target so the easing ends.
        BoxBase.Ac.MyCenter.localPosition = Vector3.SmoothDamp(BoxBase.Ac.MyCenter.localPosition, target, ref velocity, 0.1f);
        if (Vector3.Distance(BoxBase.Ac.MyCenter.localPosition, target) <= 10)
        {
            BoxBase.Ac.MyCenter.localPosition = target;
            Vector3 pos = BoxBase.Ac.MyCenter.position;
            // The ray starts at z = -5 on the center's world x/y and points along +z to find the
            // piece now in front of it.
            Ray ray = new Ray(new Vector3(pos.x, pos.y, -5), Vector3.forward);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                SceneBoundsControl sbc = hit.transform.GetComponentInParent<SceneBoundsControl>();
                inscube incube = hit.transform.GetComponentInParent<inscube>();
                if (incube != null)
                {
                    if (sbc != null)
                    {
                        sbc.isHandle = true;
                    }
                    BoxBase.Ac.NowInscube = incube;
                }
                // The hit's SceneBoundsControl supplies the new pan limits, allowed axes, name and
                // description texts, and becomes the current cube whose icon alone is enabled.
                if (sbc != null)
                {
                    up = sbc.Up;
                    down = sbc.Down;
                    left = sbc.Left;
                    right = sbc.Right;
                    isLrMove = sbc.isLrMove;
                    isUdMove = sbc.isUdMove;
                    BoxBase.allGT.UL_CublName.text = BoxBase.NowCubeName = sbc.CubeName;
                    BoxBase.allGT.UL_demoText.text = sbc.ex;
                    BoxBase.Ac.NowMegecCube = sbc;
                    foreach (var icon in BoxBase.Ac.IconArray)
                    {
                        icon.SetEnable(false);
                    }
                    sbc.myIcon.SetEnable(true);            
                }
            }
            
            // Cleared only after the target is reached, so Update keeps calling ReCameraPos until
            // then.
            cameraMoveON = false;
        }
    }
    #endregion
}
