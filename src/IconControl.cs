/*
 * Turns the top, right and before renderers on or off together with one call.
 */
using UnityEngine;

public class IconControl : MonoBehaviour {

    public Renderer top;

    public Renderer right;

    public Renderer before;
    public void SetEnable(bool isEnable) {
        before.enabled = right.enabled = top.enabled = isEnable;
    }
}
