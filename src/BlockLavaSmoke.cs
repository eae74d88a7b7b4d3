using System;
using UnityEngine;

/// <summary>
/// Lava that gives off smoke, made once on the first meshing pass and removed with the block.
/// </summary>
[Serializable]
public class BlockLavaSmoke : BlockLava
{
	[NonSerialized]
	private GameObject smokeParticles;

	public override MeshData FaceDataUp(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		if (smokeParticles == null)
		{
			smokeParticles = PlaceObject(chunk, "Particles/Smoke", new Vector3(x, y + halfVoxSizeY, z));
		}
		return base.FaceDataUp(chunk, x, y, z, meshData);
	}

	public override void OnDestroy()
	{
		UnityEngine.Object.Destroy(smokeParticles);
		base.OnDestroy();
	}
}
