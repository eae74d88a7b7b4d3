using System;
using UnityEngine;

/// <summary>
/// A crossed-quad plant under water that does not burn. A variant names the prefab of the
/// creature that lives in it, which it shows as the flower shows its fairy.
/// </summary>
[Serializable]
public class BlockSeaweed : BlockFlower
{
	[NonSerialized]
	private GameObject creatureObject;

	protected virtual string CreaturePath
	{
		get { return null; }
	}

	public override bool IsFlammable()
	{
		return false;
	}

	public override Tile TexturePosition(Direction a)
	{
		return RowTile(15, a);
	}

	public override MeshData FaceDataUp(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		if (CreaturePath != null && creatureObject == null)
		{
			creatureObject = PlaceObject(chunk, CreaturePath, new Vector3(x, y, z));
		}
		return base.FaceDataUp(chunk, x, y, z, meshData);
	}

	public override void OnDestroy()
	{
		UnityEngine.Object.Destroy(creatureObject);
		base.OnDestroy();
	}
}
