using UnityEngine;

public static class NxNCube
{
    public static inscube Build(int order, Transform area, AnimationControl ac)
    {
        return null;
    }
}
