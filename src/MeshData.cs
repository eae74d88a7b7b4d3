using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The vertices, triangles and uvs a chunk's blocks add; while useRenderDataForCol is set, the
/// same vertices and triangles go into the collision mesh too.
/// </summary>
public class MeshData {
    public List<Vector3> vertices = new List<Vector3>();
    public List<int> triangles = new List<int>();
    public List<Vector2> uv = new List<Vector2>();
    public List<Vector3> colVertices = new List<Vector3>();
    public List<int> colTriangles = new List<int>();
    public bool useRenderDataForCol;

    public void AddVertex(Vector3 vertex) {
        vertices.Add(vertex);

        if (useRenderDataForCol) {
            colVertices.Add(vertex);
        }
    }

    /// <summary>
    /// Two triangles of the last four vertices.
    /// </summary>
    public void AddQuadTriangles() {
        AddQuad(triangles, vertices.Count);

        if (useRenderDataForCol) {
            AddQuad(colTriangles, colVertices.Count);
        }
    }

    static void AddQuad(List<int> list, int count) {
        list.AddRange(new[] { count - 4, count - 3, count - 2, count - 4, count - 2, count - 1 });
    }
}
