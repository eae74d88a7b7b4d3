/*
 * A non-solid, transparent, flammable plant block that counts as grass. It is drawn as two
 * vertical quads crossing at the block centre and carries a fairy particle effect. The particle
 * wrapper is built once, the first time FaceDataUp runs, from a prefab loaded into a static field
 * shared by all such blocks. OnDestroy removes the wrapper along with the block.
 */
using System;
using UnityEngine;

[Serializable]
public class BlockFairyFlower : Block
{
	[NonSerialized]
	private GameObject fairyParticles;

	[NonSerialized]
	private static GameObject fairyPrefab;

	public BlockFairyFlower()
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
		// fairyParticles is NonSerialized, so a reloaded block starts with null here and spawns
		// its effect again on the next mesh build.
		if (fairyParticles == null)
		{
			if (fairyPrefab == null)
			{
				fairyPrefab = (GameObject)Resources.Load("Particles/Fairy");
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(fairyPrefab);
			fairyParticles = new GameObject();
			fairyParticles.transform.parent = chunk.transform;
			gameObject.transform.parent = fairyParticles.transform;
			gameObject.transform.localPosition = Vector3.zero;
			// The effect sits 0.1 above y + halfVoxSizeY in chunk space. This method adds no top
			// face and returns meshData unchanged.
			fairyParticles.transform.localPosition = new Vector3(x, y + halfVoxSizeY + 0.1f, z);
			fairyParticles.name = "FAIRY";
		}
		return meshData;
	}

	public override MeshData FaceDataDown(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		// No bottom face either; only the four side methods add geometry.
		return meshData;
	}

	public override MeshData FaceDataNorth(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		// North and south share the plane z through the block centre with opposite vertex order,
		// so the quad shows from both sides; east and west likewise share the plane x.
		// halfVoxSizeX sets both width and height. For example, at (3,5,2) this quad spans x
		// 3-h..3+h and y 5-h..5+h at z 2.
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
		// Lies in the vertical plane through x, crossing the north/south quad at right angles.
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

	public override void OnDestroy()
	{
		UnityEngine.Object.Destroy(fairyParticles);
		base.OnDestroy();
	}
}
