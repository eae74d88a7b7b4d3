/*
 * A non-solid, transparent, flammable plant block that counts as grass and has no collision. It is
 * drawn as two vertical quads crossing at the block centre. Top and bottom add nothing. Each side
 * plane is emitted twice, once per paired direction, with opposite winding, so both faces show.
 */
using System;
using UnityEngine;

[Serializable]
public class BlockFlower : Block
{
	public BlockFlower()
	{
	}

	public override bool IsTransparent()
	{
		return true;
	}

	public override bool IsSolid(Direction a)
	{
		return false;
	}

	public override bool IsGrass()
	{
		return true;
	}

	public override bool ShouldCollide()
	{
		return false;
	}

	public override bool IsFlammable()
	{
		return true;
	}

	public override Tile TexturePosition(Direction a)
	{
		// Sides use tile x 1 and top/bottom use tile x 2, all at Y 14. Only the side tiles reach
		// the mesh, because FaceDataUp and FaceDataDown add no quads.
		Tile result = default(Tile);
		switch (a)
		{
		case Direction.north:
			result.x = 1;
			result.Y = 14;
			break;
		case Direction.east:
			result.x = 1;
			result.Y = 14;
			break;
		case Direction.south:
			result.x = 1;
			result.Y = 14;
			break;
		case Direction.west:
			result.x = 1;
			result.Y = 14;
			break;
		case Direction.up:
			result.x = 2;
			result.Y = 14;
			break;
		case Direction.down:
			result.x = 2;
			result.Y = 14;
			break;
		}
		return result;
	}

	public override MeshData FaceDataUp(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		// Returns meshData untouched, so the plant has no top cap.
		return meshData;
	}

	public override MeshData FaceDataDown(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return meshData;
	}

	public override MeshData FaceDataNorth(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		// Lies in the plane z through the centre, from x - halfVoxSizeX to x + halfVoxSizeX and
		// the same range in y, so width equals height. FaceDataSouth lists these corners in
		// reverse.
		meshData.AddVertex(new Vector3(x + halfVoxSizeX, y - halfVoxSizeX, z));
		meshData.AddVertex(new Vector3(x + halfVoxSizeX, y + halfVoxSizeX, z));
		meshData.AddVertex(new Vector3(x - halfVoxSizeX, y + halfVoxSizeX, z));
		meshData.AddVertex(new Vector3(x - halfVoxSizeX, y - halfVoxSizeX, z));
		meshData.AddQuadTriangles();
		meshData.uv.AddRange(FaceUVs(Direction.north));
		return meshData;
	}

	public override MeshData FaceDataEast(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		// Lies in the plane x through the centre, at right angles to the north/south quad;
		// FaceDataWest reverses its corners.
		meshData.AddVertex(new Vector3(x, y - halfVoxSizeX, z - halfVoxSizeX));
		meshData.AddVertex(new Vector3(x, y + halfVoxSizeX, z - halfVoxSizeX));
		meshData.AddVertex(new Vector3(x, y + halfVoxSizeX, z + halfVoxSizeX));
		meshData.AddVertex(new Vector3(x, y - halfVoxSizeX, z + halfVoxSizeX));
		meshData.AddQuadTriangles();
		meshData.uv.AddRange(FaceUVs(Direction.east));
		return meshData;
	}

	public override MeshData FaceDataSouth(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		meshData.AddVertex(new Vector3(x - halfVoxSizeX, y - halfVoxSizeX, z));
		meshData.AddVertex(new Vector3(x - halfVoxSizeX, y + halfVoxSizeX, z));
		meshData.AddVertex(new Vector3(x + halfVoxSizeX, y + halfVoxSizeX, z));
		meshData.AddVertex(new Vector3(x + halfVoxSizeX, y - halfVoxSizeX, z));
		meshData.AddQuadTriangles();
		meshData.uv.AddRange(FaceUVs(Direction.south));
		return meshData;
	}

	public override MeshData FaceDataWest(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		meshData.AddVertex(new Vector3(x, y - halfVoxSizeX, z + halfVoxSizeX));
		meshData.AddVertex(new Vector3(x, y + halfVoxSizeX, z + halfVoxSizeX));
		meshData.AddVertex(new Vector3(x, y + halfVoxSizeX, z - halfVoxSizeX));
		meshData.AddVertex(new Vector3(x, y - halfVoxSizeX, z - halfVoxSizeX));
		meshData.AddQuadTriangles();
		meshData.uv.AddRange(FaceUVs(Direction.west));
		return meshData;
	}
}
