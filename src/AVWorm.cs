using UnityEngine;

/// <summary>
/// The path of a cave TerrainGen carves.
/// </summary>
public static class AVWorm {
    /// <summary>
    /// One random step of -1, 0 or 1 on each axis.
    /// </summary>
    public static Vector3 RandomNextPos(Vector3 pos) {
        return pos + new Vector3(Random.Range(-1, 2), Random.Range(-1, 2), Random.Range(-1, 2));
    }
}
