using UnityEngine;

namespace AVVoxel {
    /// <summary>
    /// A 16 x 64 x 16 block part of the world, placed in the scene at its worldPos. When update or
    /// updateFromUser is set, it rebuilds its mesh and collider from its blocks on its next Update.
    /// </summary>
    public class Chunk : MonoBehaviour {
        public const int chunkSizeX = 16;
        public const int chunkSizeY = 64;
        public const int chunkSizeZ = 16;

        protected static readonly Block air = new BlockAir();

        public Block[,,] blocks = new Block[chunkSizeX, chunkSizeY, chunkSizeZ];
        public int[,] BlockHeights = new int[chunkSizeX, chunkSizeZ];
        public int maxHeight;
        public WorldPos worldPos;
        public World world;
        public bool update;
        public bool updateFromUser;

        public static bool InRangeX(int x) {
            return x >= 0 && x < chunkSizeX;
        }

        public static bool InRangeY(int y) {
            return y >= 0 && y < chunkSizeY;
        }

        public static bool InRangeZ(int z) {
            return z >= 0 && z < chunkSizeZ;
        }

        /// <summary>
        /// Takes chunk-local coordinates: an empty cell reads as air, and a cell outside the chunk
        /// is asked of the world.
        /// </summary>
        public virtual Block GetBlock(int x, int y, int z) {
            if (InRangeX(x) && InRangeY(y) && InRangeZ(z)) {
                return blocks[x, y, z] ?? air;
            }

            return world.GetBlock(worldPos.x + x, worldPos.y + y, worldPos.z + z);
        }

        public void SetBlock(int x, int y, int z, Block block, bool modified) {
            blocks[x, y, z] = block;
            block.modified = modified;
        }

        public void SetBlocksUnmodified() {
            foreach (Block block in blocks) {
                if (block != null) {
                    block.modified = false;
                }
            }
        }

        void Update() {
            if (!update && !updateFromUser) {
                return;
            }

            update = false;
            updateFromUser = false;
            MeshData meshData = new MeshData();

            for (int x = 0; x < chunkSizeX; x++) {
                for (int y = 0; y < chunkSizeY; y++) {
                    for (int z = 0; z < chunkSizeZ; z++) {
                        if (blocks[x, y, z] != null) {
                            meshData = AddBlockData(blocks[x, y, z], x, y, z, meshData);
                        }
                    }
                }
            }

            GetComponent<MeshFilter>().mesh = new Mesh { vertices = meshData.vertices.ToArray(), triangles = meshData.triangles.ToArray(), uv = meshData.uv.ToArray() };
            GetComponent<MeshCollider>().sharedMesh = new Mesh { vertices = meshData.colVertices.ToArray(), triangles = meshData.colTriangles.ToArray() };
        }

        protected virtual MeshData AddBlockData(Block block, int x, int y, int z, MeshData meshData) {
            return block.BlockData(this, x, y, z, meshData);
        }
    }
}
