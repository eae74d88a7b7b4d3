namespace AVVoxel {
    /// <summary>
    /// The chunk CloudGen fills above the world: cells outside it are air, and its blocks mesh
    /// with CloudData.
    /// </summary>
    public class Cloud : Chunk {
        public override Block GetBlock(int x, int y, int z) {
            return InRangeX(x) && InRangeY(y) && InRangeZ(z) ? base.GetBlock(x, y, z) : air;
        }

        protected override MeshData AddBlockData(Block block, int x, int y, int z, MeshData meshData) {
            return block.CloudData(this, x, y, z, meshData);
        }
    }
}
