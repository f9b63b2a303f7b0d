/*
 * Places the shared RePosButton by the state of the second UIToggle under this object's parent:
 * checked puts it at y -175, unchecked at y -1000.
 */
using UnityEngine;

public class CheckBoxClick : MonoBehaviour { 
    UIToggle[] checkboxes;

    private void OnActivate(bool ischecked)
    {
        if (!ischecked)
        {
            // Only the unchecked case reaches this point, so this always picks y -1000.
            Vector3 resetPos = ischecked
                ? new Vector3(0, -175, 0)
                : new Vector3(0, -1000, 0);

            BoxBase.allGT.RePosButton.localPosition=resetPos;
        }
    }

    private void OnClick()
    {
        if (BoxBase.GuiIsMoving)    return;
        bool ischecked = checkboxes[1].value ? true : false;
        Vector3 resetPos = ischecked
        ? new Vector3(0, -175, 0)
        : new Vector3(0, -1000, 0);

        BoxBase.allGT.RePosButton.localPosition = resetPos;
    }

    private void Start()
    {
        checkboxes = transform.parent.GetComponentsInChildren<UIToggle>();
    }
}
