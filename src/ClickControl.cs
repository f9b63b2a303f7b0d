/*
 * Dispatches each tap to one branch chosen by the id set on the button, acting on shared state
 * reached through BoxBase. Branches close or open windows by moving them far away or to the center
 * and setting BoxBase.isShowWindow. Other branches hand purchases to WapsUnitySDK.ShowBuy, or
 * restart or replay the current inscube. Branch 0 spends one stored step credit, then resets the
 * board. In that reset, rePos blanks the textures, cubes and color buttons before load restores
 * saved colors.
 */
using UnityEngine;

public class ClickControl : MonoBehaviour {
    public int id;
    private AllGuiTran AG;
    private BoxesControl Bc;
    private _Variables Vb;
    public  Transform p;
    private void OnClick()
    {
        AG = BoxBase.allGT;
        Bc = BoxBase.Bc;
        Vb = BoxBase.Vb;

        inscube cube0 = BoxBase.Ac.NowInscube;
        switch (id)
        {
            #region 这是Menu的Button
            case 0:
                #region 这是第一个去除步数的button

                BoxBase.allGT.MenuBuyWindow.localPosition = new Vector3(0, 5000, 0);
                BoxBase.isShowWindow = false;

                // GetInt yields 0 for a missing key. A player with no stored credits leaves here
                // with the window already closed and nothing reset.
                int BuyedStepnum = PlayerPrefs.GetInt("BuyedStepNum");

                if (BuyedStepnum<=0)
                {
                    return;
                }
                else
                {
                    BuyedStepnum--;
                    PlayerPrefs.SetInt("BuyedStepNum",BuyedStepnum);
                }

                AG.UI_cb_super.transform.localPosition = new Vector3(25, -1000, 0);
                Bc.TempgameState = Bc.gameState = BoxesControl.GameState.Learn;
                Bc.AiReState();
                Vb.AllSc.Clear();
                Bc.ReMaterial(true);
                AG.UL_Prompt.text = string.Empty;
                // rePos must run before load. rePos writes MaterialEdit, InitColor -1 and a
                // reserve of 8, and load then overwrites these with any saved colors.
                rePos();
                load();
                BoxBase.SetTransVisible(BoxBase.VisibleTran, true);
                BoxBase.VisibleTran = AG.StartTran;
                BoxBase.SetTransVisible(AG.StartTran, false);
                BoxBase.SetTransVisible(AG.StopTran, false);
                AG.RePosButton.gameObject.SetActive(false);
                BoxBase.allGT.UL_stepPan.alpha = 0;
                Bc.SetStepvisible(true);
                BoxBase.Ac.ReStartStep();
                #endregion
                break;
            case 1:
                BoxBase.isShowWindow = false;
                BoxBase.allGT.MenuBuyWindow.localPosition = new Vector3(0, 5000, 0);
                #region 这是第二个Easy的button
                WapsUnitySDK.ShowBuy(new int[]{30,0});
                #endregion
                break;
            case 2:
                BoxBase.isShowWindow = false;
                BoxBase.allGT.MenuBuyWindow.localPosition = new Vector3(0, 5000, 0);
                #region 这是第三个Super的窗口
                WapsUnitySDK.ShowBuy(new int[]{5,1});
                #endregion
                break;

            #endregion
            case 3:
                AG.RWC.QuitWindow();
                break;
            case 4:
                if (BoxBase.Ac.NowInscube!=null)
                {
                    string name = BoxBase.Ac.NowInscube.myBox.name;
                    // Rand and QuitWindow run only if steps were saved under the box name plus
                    // STEPS; otherwise the window stays open.
                    string Steps = PlayerPrefs.GetString(name + "STEPS");
                    if (Steps.Length == 0) return;
                    AG.RWC.Rand();
                    AG.RWC.QuitWindow();
                }
                break;
            case 5:
                BoxBase.isShowWindow = false;
                AG.RankWC.Close();
                break;
            case 6:
                #region  replay
                // cube0 is read at the top of OnClick. Replay is refused while the cube is in demo
                // or reStart status or still rotating.
                if (cube0.boxStatu == inscube.BoxStatu.demo) return;
                if(cube0.boxStatu == inscube.BoxStatu.reStart) return;
                if (cube0.isStartRotate) return;
                BoxBase.Ac.NowInscube.RestRenderer();
                BoxBase.Ac.NowInscube.delectArrow();
                BoxBase.isShowWindow = true;

                AG.UL_Prompt.text = string.Empty;
                AG.RankWC.ShowEnable();
                AG.RankWC.transform.localPosition = new Vector3(0, 35, 0);
                #endregion
                break;
            case 7:
                WapsUnitySDK.showMoreAction();
                break;
            case 8:
                BoxBase.isShowWindow = false;
                AG.Hwindow.localPosition = new Vector3(0, 5000, 0);
                break;
            case 9:
                BoxBase.isShowWindow = true;
                AG.Hwindow.localPosition = Vector3.zero;
                break;
            case 10:
                AG.HRW.RestWindow();
                break;
            case 11:
                AG.HRW.QuitWindow();
                break;
            case 12:
                AG.HRW.Rand();
                AG.HRW.QuitWindow();
                break;
            case 13:
                BoxBase.isShowWindow = false;
                AG.HRWC.Close();
                break;
            case 14:
                if (Bc.gameState == BoxesControl.GameState.Select) return;
                // While all steps are playing, this tap acts on the stop button instead of opening
                // the HRWC window.
                if (Vb.StartAllStep)
                {
                    AG.StopTran.GetComponent<CubeGui>().OnClick();
                    BoxBase.isShowWindow = false;
                    return;
                }
                BoxBase.isShowWindow = true;
                AG.UL_Prompt.text = string.Empty;
                AG.HRWC.ShowEnable();
                AG.HRWC.transform.localPosition = new Vector3(0, 35, 0);
                break;
            case 15:
                BoxBase.Ac.NowInscube.reStart();
                // Scaling to zero hides this button after the restart.
                gameObject.transform.localScale = Vector3.zero;
                BoxBase.allGT.Ex_reStart.text=string.Empty;
                break;

                #region 火
            case 16:
                BoxBase.allGT.BuyMWindow.localPosition=new Vector3(-5000,0,0);
                BoxBase.isShowWindow = false;
                break;
            case 17:
                BoxBase.allGT.BuyMWindow.localPosition = new Vector3(-5000, 0, 0);
                BoxBase.isShowWindow = false;
                WapsUnitySDK.ShowBuy(new int[] { 10, BoxBase.Ac.NowInscube.Order });
                break;
            #endregion

            #region 清除所有material
            case 20:
                var temps = p.transform.GetComponentsInChildren<textureBase>();
                int count = temps.Length;
                // Walks the array from the end and destroys only entries flagged isDestroy.
                while (count>0)
                {
                    count--;
                    if (temps[count].isDestroy)
                    {
                        Destroy(temps[count].gameObject);
                    }
                }
                break;
                #endregion
        }
    }

    private void rePos()
    {
        Bc.ReSetHash(true);
        Bc.ArrivalRest();
        // Textures whose id ends in 4 keep their material and InitColor. All others return to the
        // edit material with InitColor -1.
        foreach (var tc in Vb.AllTexture)
        {
            if (tc.TextureId % 10 != 4)
            {
                tc.MyRenderer.material = Bc.MaterialEdit;
                tc.InitColor = -1;
            }
        }

        foreach (var eb in Vb.AllEb)
        {
            if (eb.myCubeRender != null)
                eb.myCubeRender.material = Bc.MaterialBlack;
        }

        foreach (var colorButton in AG.AllCB)
        {
            colorButton.ReSet(8);
        }

        // Each step label child is destroyed, starting from the last index.
        int count = AG.StepLabels.childCount;
        while (count > 0)
        {
            count--;
            Destroy(AG.StepLabels.GetChild(count).gameObject);
        }
    }

    private void load()
    {
        // An unset TcInitColor0 reads as 0 here, which skips the whole restore and leaves the
        // blank state from rePos.
        if (PlayerPrefs.GetInt("TcInitColor0") == 0) return;
        foreach (var tc in Vb.AllTexture)
        {
            // Stored values are one-based, so 0 is subtracted to -1.
            int colorId = PlayerPrefs.GetInt("TcInitColor" + tc.InitId) - 1;
            tc.InitColor = PlayerPrefs.GetInt("TcInitColor" + tc.InitId) - 1;
            // colorId indexes Bc.Materials directly: a stored 3 becomes 2 and picks Materials[2].
            Material ma = Bc.Materials[colorId];
            tc.MyRenderer.material = ma;
        }
        foreach (ColorButton colorButton in AG.AllCB)
        {
            // After a restore each color button shows 0 reserves with a red label, and its OnClick
            // then ignores taps.
            colorButton.ReSet(0);
        }
    }
}
