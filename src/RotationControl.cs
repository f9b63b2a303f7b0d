/*
 * Spins this cube about the y axis while the auto-rotate toggle is on. Each frame Update checks
 * isWait. Any wait condition pushes resumeTime two seconds of real time ahead, so spinning
 * restarts only after two seconds free of them. Entering the Selelct state switches both the
 * toggle and the rotate lock off.
 */
using UnityEngine;

public class RotationControl : MonoBehaviour
{
    float resumeTime;
    float spinSpeed;

    void Update()
    {
        //编辑模式关闭
        if (BoxBase.Ac.selectState == AnimationControl.SelectState.Selelct)
        {
            BoxBase.allGT.UI_Cb_r.value = false;
            BoxBase.allGT.RotateLock.value = false;
        }
        if (!BoxBase.allGT.UI_Cb_r.value) return;

        if (isWait())
        {
            // realtimeSinceStartup ignores timeScale, so the pause lasts two real seconds however
            // time is scaled.
            resumeTime = Time.realtimeSinceStartup + 2;
        }
        else
        {
            if (Time.realtimeSinceStartup < resumeTime)
            {
                return;
            }
            //转动自转动画前，去掉其他动画
            BoxBase.allGT.UL_StepName.text = string.Empty;
            //开始自转
            Vector3 euler = transform.localEulerAngles;
            // Maps the slider's 0 to 1 range onto 30 to 180 degrees per second; a value of 0.5
            // gives 105.
            spinSpeed = Mathf.Lerp(30, 180, BoxBase.allGT.Ui_Sd_speed.value);
            float yangle = euler.y + Time.deltaTime * spinSpeed;
            transform.rotation = Quaternion.Euler(new Vector3(euler.x, yangle, euler.z));
        }
    }

    bool isWait()
    {
        //进入编辑模式不转
        if (BoxBase.Ac.selectState == AnimationControl.SelectState.Selelct)
        {
            return true;
        }
        //自转没开不转
        if (!BoxBase.allGT.UI_Cb_r.value)
        {
            return true;
        }
        //滑动Cube时不转
        if (Input.GetMouseButton(0))
        {
            // A held primary mouse button counts as the player dragging.
            return true;
        }
        //不是当前Cube，不转
        if (BoxBase.Ac.NowMegecCube.transform.name != transform.name)
        {
            return true;
        }
        // Handled cubes wait while NowInscube is in the select, demo or reStart state. Other cubes
        // wait during a demo or in any game state except Init and Normal.
        if (BoxBase.Ac.NowMegecCube.isHandle)
        {
             //玩家打乱状态
            if(BoxBase.Ac.NowInscube.boxStatu== inscube.BoxStatu.select)
            {
                return true;
            }
            //玩家演示状态
            if (BoxBase.Ac.NowInscube.boxStatu == inscube.BoxStatu.demo)
            {
                return true;
            }
            //玩家已经复原
            if (BoxBase.Ac.NowInscube.boxStatu == inscube.BoxStatu.reStart)
            {
                return true;
            }
        }
        else
        {
             //游戏打乱状态
            if (BoxBase.Bc.isDemoPlay)
            {
                return true;
            }
            //游戏已经复原
            if (BoxBase.Bc.gameState != BoxesControl.GameState.Init && BoxBase.Bc.gameState != BoxesControl.GameState.Normal)
            {
                return true;
            }
        }
        return false;
    }

}
