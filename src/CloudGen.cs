/*
 * Fills a cloud volume with sand columns whose heights come from 2D Perlin noise. ChunkGen walks
 * each x,z column of a chunk-sized footprint, and CloudColumnGen stacks blocks from the cloud's
 * base up to a noise-derived height. The static helpers convert world coordinates to local ones
 * and write blocks into a cloud or chunk under different overwrite and bounds rules.
 */
using UnityEngine;
using AVVoxel;

public class CloudGen
{
    int seed = 1337;
    float frequency = 0.1f;
    bool SPHERICAL = true;

    public Cloud ChunkGen(Cloud cloud)
    {
        for (int x = cloud.worldPos.x; x < cloud.worldPos.x + Chunk.chunkSizeX; x++)
        {
            for (int z = cloud.worldPos.z; z < cloud.worldPos.z + Chunk.chunkSizeZ; z++)
            {
                cloud = CloudColumnGen(cloud, x, z);
            }
        }

        return cloud;
    }

    public Cloud CloudColumnGen(Cloud cloud, int x, int z)
    {
        // Perlin output, mostly 0 to 1, is scaled by 16 and floored. For example, 0.4 gives 6, so
        // the column fills base y to base+6 inclusive, which is seven blocks.
        int stone = GetNoise(x, z, this.seed, this.frequency, 16f);

        for (int y = cloud.worldPos.y; y <= cloud.worldPos.y + (stone); y++)
        {
            SetBlock(x, y, z, new BlockSand(), cloud, true);

        }

        return cloud;
    }

    public static int GetNoise(int x, int z, int seed, float frequency, float amplitude)
    {

        return Mathf.FloorToInt(Mathf.PerlinNoise((seed + x) * frequency, (seed + z) * frequency) * amplitude);
    }

    public static float GetNoiseFloat(int x, int z, int seed, float frequency, float amplitude)
    {

        return Mathf.PerlinNoise((seed + x) * frequency, (seed + z) * frequency) * amplitude;
    }

    public static void SetBlock(int x, int y, int z, Block block, Cloud cloud, bool replaceBlocks = false)
    {
        x -= cloud.worldPos.x;
        y -= cloud.worldPos.y;
        z -= cloud.worldPos.z;

        // Blocks outside the cloud's local range are dropped silently, so a column taller than the
        // cloud is clipped.
        if (!Cloud.InRangeX(x) || !Cloud.InRangeY(y) || !Cloud.InRangeZ(z))
            return;

        if (replaceBlocks || cloud.blocks[x, y, z] == null)
        {
            cloud.SetBlock(x, y, z, block, false);
        }

    }

    public static void SetBlockIfNull(int x, int y, int z, Block block, Chunk chunk, bool replaceBlocks = false)
    {
        x -= chunk.worldPos.x;
        y -= chunk.worldPos.y;
        z -= chunk.worldPos.z;

        if (!Chunk.InRangeX(x) || !Chunk.InRangeY(y) || !Chunk.InRangeZ(z))
            return;

        if (chunk.blocks[x, y, z] == null)
        {
            chunk.SetBlock(x, y, z, block, true);
        }
    }

    public static void SetBlockNoCheck(int x, int y, int z, Block block, Chunk chunk, bool replaceBlocks = false)
    {
        x -= chunk.worldPos.x;
        y -= chunk.worldPos.y;
        z -= chunk.worldPos.z;

        // Only y is range-checked here, so callers must pass x and z that already lie inside the
        // chunk.
        if (!Chunk.InRangeY(y))
            return;

        if (chunk.blocks[x, y, z] == null)
        {
            chunk.SetBlock(x, y, z, block, false);
        }

    }
}
