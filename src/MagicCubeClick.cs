/*
 * Passes clicks to the child BoxesControl, but only while AnimationControl is in the Selelct
 * state.
 */
using UnityEngine;

public class MagicCubeClick : MonoBehaviour
{

    BoxesControl Bc;

    void Awake()
    {
        Bc = transform.GetComponentInChildren<BoxesControl>();
    }

    void OnClick()
    {
        if (BoxBase.Ac.selectState != AnimationControl.SelectState.Selelct)
        {
            return;
        }
        Bc.Click();
    }

}
