using System;
using UnityEngine;

/// <summary>
/// The plain earth block. Every other block derives from it and overrides what differs: a block
/// draws each face whose neighbour is not solid, with its tiles from the 64 x 64 texture atlas.
/// </summary>
[Serializable]
public class Block
{
	public const float tileSize = 1f / 64f;

	/// <summary>
	/// Half the block's extent along x, and along z as well.
	/// </summary>
	public float halfVoxSizeX = 0.5f;

	public float halfVoxSizeY = 0.5f;

	public bool isFire;

	/// <summary>
	/// Set on the blocks the user changed, which are the ones that are saved.
	/// </summary>
	public bool modified;

	public virtual bool IsSolid(Direction a)
	{
		return true;
	}

	public virtual bool ShouldCollide()
	{
		return true;
	}

	public virtual bool IsTransparent()
	{
		return false;
	}

	public virtual bool IsGrass()
	{
		return false;
	}

	public virtual bool IsFlammable()
	{
		return false;
	}

	public virtual bool IsWater()
	{
		return false;
	}

	public virtual Tile TexturePosition(Direction a)
	{
		return RowTile(0, a);
	}

	/// <summary>
	/// A face's tile on an atlas row of the block's own: up at column 0, down at 1 and north to
	/// west at 2 to 5.
	/// </summary>
	protected static Tile RowTile(int row, Direction a)
	{
		Tile result = default(Tile);
		result.x = a == Direction.up ? 0 : a == Direction.down ? 1 : (int)a + 2;
		result.Y = row;
		return result;
	}

	public virtual Vector2[] FaceUVs(Direction direction)
	{
		Tile tile = TexturePosition(direction);
		float left = tileSize * tile.x;
		float bottom = tileSize * tile.Y;
		return new Vector2[]
		{
			new Vector2(left + tileSize, bottom),
			new Vector2(left + tileSize, bottom + tileSize),
			new Vector2(left, bottom + tileSize),
			new Vector2(left, bottom)
		};
	}

	public virtual MeshData BlockData(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		meshData.useRenderDataForCol = ShouldCollide();
		if (!chunk.GetBlock(x, y + 1, z).IsSolid(Direction.down))
		{
			meshData = FaceDataUp(chunk, x, y, z, meshData);
		}
		if (!chunk.GetBlock(x, y - 1, z).IsSolid(Direction.up))
		{
			meshData = FaceDataDown(chunk, x, y, z, meshData);
		}
		if (!chunk.GetBlock(x, y, z + 1).IsSolid(Direction.south))
		{
			meshData = FaceDataNorth(chunk, x, y, z, meshData);
		}
		if (!chunk.GetBlock(x + 1, y, z).IsSolid(Direction.west))
		{
			meshData = FaceDataEast(chunk, x, y, z, meshData);
		}
		if (!chunk.GetBlock(x, y, z - 1).IsSolid(Direction.north))
		{
			meshData = FaceDataSouth(chunk, x, y, z, meshData);
		}
		if (!chunk.GetBlock(x - 1, y, z).IsSolid(Direction.east))
		{
			meshData = FaceDataWest(chunk, x, y, z, meshData);
		}
		return meshData;
	}

	/// <summary>
	/// A cloud answers air outside itself, so its faces are chosen as in a chunk.
	/// </summary>
	public virtual MeshData CloudData(AVVoxel.Cloud chunk, int x, int y, int z, MeshData meshData)
	{
		return BlockData(chunk, x, y, z, meshData);
	}

	public virtual MeshData FaceDataUp(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return Face(meshData, Direction.up, new Vector3(x - halfVoxSizeX, y + halfVoxSizeY, z + halfVoxSizeX), new Vector3(x + halfVoxSizeX, y + halfVoxSizeY, z + halfVoxSizeX), new Vector3(x + halfVoxSizeX, y + halfVoxSizeY, z - halfVoxSizeX), new Vector3(x - halfVoxSizeX, y + halfVoxSizeY, z - halfVoxSizeX));
	}

	public virtual MeshData FaceDataDown(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return Face(meshData, Direction.down, new Vector3(x - halfVoxSizeX, y - halfVoxSizeY, z - halfVoxSizeX), new Vector3(x + halfVoxSizeX, y - halfVoxSizeY, z - halfVoxSizeX), new Vector3(x + halfVoxSizeX, y - halfVoxSizeY, z + halfVoxSizeX), new Vector3(x - halfVoxSizeX, y - halfVoxSizeY, z + halfVoxSizeX));
	}

	public virtual MeshData FaceDataNorth(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return Face(meshData, Direction.north, new Vector3(x + halfVoxSizeX, y - halfVoxSizeY, z + halfVoxSizeX), new Vector3(x + halfVoxSizeX, y + halfVoxSizeY, z + halfVoxSizeX), new Vector3(x - halfVoxSizeX, y + halfVoxSizeY, z + halfVoxSizeX), new Vector3(x - halfVoxSizeX, y - halfVoxSizeY, z + halfVoxSizeX));
	}

	public virtual MeshData FaceDataEast(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return Face(meshData, Direction.east, new Vector3(x + halfVoxSizeX, y - halfVoxSizeY, z - halfVoxSizeX), new Vector3(x + halfVoxSizeX, y + halfVoxSizeY, z - halfVoxSizeX), new Vector3(x + halfVoxSizeX, y + halfVoxSizeY, z + halfVoxSizeX), new Vector3(x + halfVoxSizeX, y - halfVoxSizeY, z + halfVoxSizeX));
	}

	public virtual MeshData FaceDataSouth(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return Face(meshData, Direction.south, new Vector3(x - halfVoxSizeX, y - halfVoxSizeY, z - halfVoxSizeX), new Vector3(x - halfVoxSizeX, y + halfVoxSizeY, z - halfVoxSizeX), new Vector3(x + halfVoxSizeX, y + halfVoxSizeY, z - halfVoxSizeX), new Vector3(x + halfVoxSizeX, y - halfVoxSizeY, z - halfVoxSizeX));
	}

	public virtual MeshData FaceDataWest(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return Face(meshData, Direction.west, new Vector3(x - halfVoxSizeX, y - halfVoxSizeY, z + halfVoxSizeX), new Vector3(x - halfVoxSizeX, y + halfVoxSizeY, z + halfVoxSizeX), new Vector3(x - halfVoxSizeX, y + halfVoxSizeY, z - halfVoxSizeX), new Vector3(x - halfVoxSizeX, y - halfVoxSizeY, z - halfVoxSizeX));
	}

	/// <summary>
	/// One quad of four corners, wound clockwise as seen from outside, with its face's tile.
	/// </summary>
	private MeshData Face(MeshData meshData, Direction direction, params Vector3[] corners)
	{
		foreach (Vector3 corner in corners)
		{
			meshData.AddVertex(corner);
		}
		meshData.AddQuadTriangles();
		meshData.uv.AddRange(FaceUVs(direction));
		return meshData;
	}

	/// <summary>
	/// Puts a copy of the prefab at path in the chunk at the cell's local position, named after
	/// the prefab in capitals; the block keeps it and destroys it in its OnDestroy.
	/// </summary>
	protected static GameObject PlaceObject(AVVoxel.Chunk chunk, string path, Vector3 localPosition)
	{
		GameObject placed = UnityEngine.Object.Instantiate((GameObject)Resources.Load(path));
		placed.transform.SetParent(chunk.transform, false);
		placed.transform.localPosition = localPosition;
		placed.name = System.IO.Path.GetFileName(path).ToUpper();
		return placed;
	}

	/// <summary>
	/// Called when the block is replaced, for blocks that own scene objects or list entries.
	/// </summary>
	public virtual void OnDestroy()
	{
	}
}
