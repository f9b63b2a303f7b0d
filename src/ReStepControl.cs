/*
 * Each frame passes SetTransVisible true only when BoxBase.Bc.ReBps is non-empty and the game
 * state is not Init.
 */
using UnityEngine;

public class ReStepControl : MonoBehaviour {

    private void Update()
    {
        BoxBase.SetTransVisible(transform,isEnagle());
    }

    private bool isEnagle()
    {
        if (BoxBase.Bc.ReBps.Count==0)
        {
            return false;
        }
        if (BoxBase.Bc.gameState == BoxesControl.GameState.Init)
        {
            return false;
        }
        return true;
    }
}
