/*
 * Plays steps one at a time. When UI_Cb is on and stepIsOnce is set, Update plays
 * AllSc[nowPlayId], springs the panel toward that button, advances the index and clears the flag.
 * The next step waits until stepIsOnce is true again.
 */
using UnityEngine;

public class StepsPlay : MonoBehaviour
{    
    UIPanel myUiP;
    public int nowPlayId;

    void Start()
    {
        myUiP = transform.parent.GetComponent<UIPanel>();
    }


    void Update()
    {
        if(BoxBase.allGT.UI_Cb.value&&nowPlayId<BoxBase.Vb.AllSc.Count&&BoxBase.stepIsOnce)
        {
            BoxBase.Vb.AllSc[nowPlayId].StepPlay();
            // Targets the button's negated x, with y fixed at 80.
            SpringPanel.Begin(myUiP.gameObject, new Vector3(-BoxBase.Vb.AllSc[nowPlayId].transform.localPosition.x, 80f, 0), 13f);
            nowPlayId++;
            BoxBase.stepIsOnce = false;
        }
    }
    /// <summary>
    /// Sets both the toggle and the flag, so passing true starts playback on the next frame.
    /// </summary>
    public void ReSet(bool on)
    {
        BoxBase.allGT.UI_Cb.value = on;
        BoxBase.stepIsOnce = on;
    }
}
