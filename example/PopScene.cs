using UnityEngine;

public static class PopScene
{
    public static GameObject Build()
    {
        return new GameObject("Pop");
    }
}
