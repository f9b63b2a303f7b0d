// Stand-in for NGUI's UICamera and NGUITools (the kit is not here): a click reaches an object only on a layer that
// an enabled UICamera's eventReceiverMask holds, and arrives as NGUI sends it: OnPress(true), OnPress(false), OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public LayerMask eventReceiverMask = -1;

    // The host's click on an object; false when its collider is off or no UICamera takes events on its layer.
    public static bool Click(GameObject target)
    {
        Collider hit = target.GetComponent<Collider>();
        bool reached = false;
        foreach (GameObject go in Engine.Objects)
        {
            UICamera c = go.GetComponent<UICamera>();
            reached |= c != null && c.enabled && go.activeInHierarchy && (c.eventReceiverMask.value & 1 << target.layer) != 0;
        }
        reached &= hit != null && hit.enabled;
        if (reached)
        {
            target.SendMessage("OnPress", true);
            target.SendMessage("OnPress", false);
            target.SendMessage("OnClick");
        }
        return reached;
    }

    // The host's touch at a screen point: the nearest collider under it, through the deepest UICamera that hits
    // one on its layers, gets the click; null when none does.
    public static GameObject Touch(Vector3 screenPoint)
    {
        List<UICamera> cameras = new List<UICamera>();
        foreach (GameObject go in Engine.Objects)
        {
            UICamera c = go.GetComponent<UICamera>();
            if (c != null && c.enabled && go.activeInHierarchy && go.GetComponent<Camera>() != null)
            {
                cameras.Add(c);
            }
        }
        cameras.Sort((a, b) => b.GetComponent<Camera>().depth.CompareTo(a.GetComponent<Camera>().depth));
        foreach (UICamera c in cameras)
        {
            RaycastHit hit;
            if (Physics.Raycast(c.GetComponent<Camera>().ScreenPointToRay(screenPoint), out hit, float.PositiveInfinity, c.eventReceiverMask))
            {
                Click(hit.collider.gameObject);
                return hit.collider.gameObject;
            }
        }
        return null;
    }
}

public static class NGUITools
{
    public static AudioSource PlaySound(AudioClip clip)
    {
        return PlaySound(clip, 1f, 1f);
    }

    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        return PlaySound(clip, volume, 1f);
    }

    // There is no device to play on.
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        return null;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }
}
