/*
 * On NGUI click, destroys this object and clears BoxBase.NowSelectPhoneTran.
 */
using UnityEngine;

public class HelpClick : MonoBehaviour {
    void OnClick()
    {
        Destroy(gameObject);
        BoxBase.NowSelectPhoneTran = null;
    }
}
