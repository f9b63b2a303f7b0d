/*
 * Colours every vertex of the mesh separately each frame, driving red, green and blue with sine
 * waves at three speeds. Each vertex's phase comes from its local-space distance to the mesh
 * origin, so bands of colour spread out from the centre over time.
 */
using UnityEngine;
//頂点ごとに輝度を制御

public class ColorChangerVertex : MonoBehaviour
{

    private Mesh mesh;
    private Color[] meshColors;

    void Start()
    {

        mesh = GetComponent<MeshFilter>().mesh;

        // Sized once from the vertex count, so later changes to the vertex count are not followed.
        meshColors = new Color[mesh.vertices.Length];

    }


    void Update()
    {

        for (int i = 0; i < meshColors.Length; i++)
        {

            // A vertex 1.5 units from the mesh origin gets offset 1.5 and lags a vertex at the
            // origin by 1.5 radians.
            float offset = mesh.vertices[i].magnitude;

            float r = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + offset));

            float g = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 0.45f + offset));

            float b = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f + offset));

            Color col = new Color(r, g, b);

            meshColors[i] = col;

        }

        mesh.colors = meshColors;
    }

}
