using UnityEngine;

public static class BlocksScene
{
    public static GameObject Build()
    {
        return new GameObject("Blocks");
    }
}
