// Stand-in for NGUI's UICamera and NGUITools (the kit is not here): a click reaches an object only on a layer that
// an enabled UICamera's eventReceiverMask holds, and arrives as NGUI sends it: OnPress(true), OnPress(false), OnClick.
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
