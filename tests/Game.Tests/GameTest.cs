using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps static lists, so each test starts them empty and builds its own scene.
/// </summary>
public abstract class GameTest {
    protected Scene scene;

    protected GameTest() {
        BlockFire.FireList.Clear();
        BlockFence.fenceList.Clear();
        Input.axes.Clear();
        Engine.Clear();
    }

    /// <summary>
    /// A scene whose world has no saves; generated and meshed unless asked not to.
    /// </summary>
    protected Scene NewScene(string worldName, bool generate = true) {
        if (Directory.Exists(Path.Combine("saves", worldName))) {
            Directory.Delete(Path.Combine("saves", worldName), true);
        }
        scene = Scene.Build(worldName);
        if (generate) {
            scene.Start();
        }
        return scene;
    }

    protected AVVoxel.Chunk Middle {
        get { return scene.world.chunks[new WorldPos(0, 0, 0)]; }
    }

    protected Mesh MiddleMesh {
        get { return Middle.GetComponent<MeshFilter>().mesh; }
    }

    /// <summary>
    /// Sets a block as the player does and runs the frame that remeshes it.
    /// </summary>
    protected void Place(int x, int y, int z, Block block) {
        Terrain.SetBlockFromUser(new WorldPos(x, y, z), scene.world.GetChunk(x, y, z), block, true);
        scene.Run(0f);
    }

    protected Transform[] ChildrenNamed(string name) {
        return Enumerable.Range(0, Middle.transform.childCount).Select(Middle.transform.GetChild).Where(c => c.name == name).ToArray();
    }
}
