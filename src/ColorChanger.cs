/*
 * Tints the whole mesh with one colour that cycles over time, each channel following its own sine
 * speed. A phase taken from the object's distance to the world origin keeps objects at different
 * distances out of step.
 */
using UnityEngine;
//頂点輝度を制御

public class ColorChanger : MonoBehaviour
{

    private Mesh mesh;
    private Color[] meshColors;

    void Start()
    {

        // MeshFilter.mesh gives this renderer its own mesh instance, so colour changes do not
        // touch other objects sharing the asset.
        mesh = GetComponent<MeshFilter>().mesh;

        meshColors = new Color[mesh.vertices.Length];

    }


    void Update()
    {

        // For example, an object 3 units from the origin gets offset 1, shifting all three waves
        // by one radian.
        float offset = transform.position.magnitude / 3;

        // Abs of Sin keeps each channel in 0..1, and the factors 1, 0.45 and 1.2 make the channels
        // drift apart.
        float r = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + offset));

        float g = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 0.45f + offset));

        float b = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f + offset));

        Color col = new Color(r, g, b);

        for (int i = 0; i < meshColors.Length; i++)
        {
            meshColors[i] = col;
        }

        mesh.colors = meshColors;
    }

}
