using AVVoxel;
using UnityEngine;

/// <summary>
/// Finds the cell of a point and makes the user's and the fire's changes to blocks.
/// </summary>
public static class Terrain {
    static readonly WorldPos[] neighbours = {
        new WorldPos(1, 0, 0), new WorldPos(-1, 0, 0), new WorldPos(0, 1, 0),
        new WorldPos(0, -1, 0), new WorldPos(0, 0, 1), new WorldPos(0, 0, -1)
    };

    /// <summary>
    /// A block's cell is centred on whole numbers, so a point rounds to its cell.
    /// </summary>
    public static WorldPos GetBlockPos(Vector3 pos) {
        return new WorldPos(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
    }

    /// <summary>
    /// Replaces the block at pos in chunk: the old block's OnDestroy removes what it owns, and
    /// the chunk remeshes.
    /// </summary>
    public static void SetBlockFromUser(WorldPos pos, Chunk chunk, Block block, bool modified) {
        int x = pos.x - chunk.worldPos.x;
        int y = pos.y - chunk.worldPos.y;
        int z = pos.z - chunk.worldPos.z;

        chunk.GetBlock(x, y, z).OnDestroy();
        chunk.SetBlock(x, y, z, block, modified);
        chunk.updateFromUser = true;
    }

    /// <summary>
    /// Sets fire to each flammable neighbour of pos, in whichever chunk it lies. The burning block
    /// is wrapped, not destroyed: the fire destroys it when it burns out.
    /// </summary>
    public static void IgniteNeighbours(WorldPos pos, Chunk chunk) {
        foreach (WorldPos offset in neighbours) {
            WorldPos cell = new WorldPos(pos.x + offset.x, pos.y + offset.y, pos.z + offset.z);
            Chunk owner = chunk.world.GetChunk(cell.x, cell.y, cell.z);

            if (owner == null) {
                continue;
            }

            int x = cell.x - owner.worldPos.x;
            int y = cell.y - owner.worldPos.y;
            int z = cell.z - owner.worldPos.z;
            Block block = owner.GetBlock(x, y, z);

            if (block.IsFlammable()) {
                owner.SetBlock(x, y, z, new BlockFire(block), false);
                owner.update = true;
            }
        }
    }
}
