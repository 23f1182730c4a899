/*
 * Animates a mesh like water. Each vertex's height bounces between zero and its own random limit.
 * Each vertex is colored from red at height 0 to green at height 1 or more, and the whole mesh is
 * rewritten every frame.
 */
using UnityEngine;

public class FacetedWater : MonoBehaviour
{
    #region public fields
    public Vector2 range = new Vector2(0.1f, 1);
    public float speed = 1;
    #endregion

    #region private fields
    float[] randomTimes;
    Mesh mesh;
    #endregion


    #region monobehaviour callbacks
    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        int i = 0;
        randomTimes = new float[mesh.vertices.Length];
        for (i = 0; i < mesh.vertices.Length; i++)
        {
            // Each vertex gets its own bounce limit within range, from x to y. The array length
            // must match the vertex count that Update later uses.
            randomTimes[i] = Random.Range(range.x, range.y);
        }
    }

    void Update()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        var normals = mesh.normals;
        int i = 0;
        for (i = 0; i < vertices.Length; i++)
        {
            // PingPong moves y between 0 and the limit. For example, with speed 1, a limit of 0.5
            // and Time.time 0.7, y is 0.3 on its way back down.
            vertices[i].y = 1 * Mathf.PingPong(Time.time * speed, randomTimes[i]);
        }

        Color[] colors = new Color[vertices.Length];

        for (i = 0; i < vertices.Length; i++)
            colors[i] = Color.Lerp(Color.red, Color.green, vertices[i].y);

        // assigning the array of colors to the Mesh. 
        mesh.vertices = vertices;
        mesh.colors = colors;

    }

    #endregion
}
