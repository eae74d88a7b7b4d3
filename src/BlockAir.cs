using System;

/// <summary>
/// An empty cell: not solid, and it draws nothing.
/// </summary>
[Serializable]
public class BlockAir : Block
{
	public override bool IsSolid(Direction a)
	{
		return false;
	}

	public override bool IsTransparent()
	{
		return true;
	}

	public override bool ShouldCollide()
	{
		return false;
	}

	public override MeshData BlockData(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return meshData;
	}
}
