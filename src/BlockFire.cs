/*
 * Sets a block on fire by wrapping the block it replaces. Every shape, texture and solidity query
 * is passed to the wrapped block; the fire adds only a flame prefab and timers. Each fire joins
 * the static FireList when constructed, and OnUpdate walks that list with the elapsed time. Each
 * fire ignites its neighbours once a second and, after three seconds, replaces its cell with water
 * or air. Update relies on the chunk and world position recorded by the first BlockData call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BlockFire : Block
{
	public static List<BlockFire> FireList = new List<BlockFire>();

	[NonSerialized]
	private GameObject fireObject;

	[NonSerialized]
	private static GameObject firePrefab;

	private Block overrideBlock;

	[NonSerialized]
	private WorldPos worldPos;

	[NonSerialized]
	private AVVoxel.Chunk chunk;

	[NonSerialized]
	private float destroyCount;

	[NonSerialized]
	private float igniteCount;

	private const float timeTillDestroyed = 3f;

	private const float timeTillIgnite = 1f;

	private int yRot;

	public BlockFire(Block overrideBlock)
	{
		isFire = true;
		this.overrideBlock = overrideBlock;
		// The player's yaw is snapped to the nearest 90 degrees and then reduced by 90; yaw 200
		// rounds to 180 and gives 90.
		halfVoxSizeX = 0.51f;
		float y = AVFirstPersonController.Instance.transform.localRotation.eulerAngles.y;
		y = Mathf.Round(y / 90f) * 90f;
		yRot = (int)(y - 90f);
		FireList.Add(this);
	}

	public override bool IsSolid(Direction a)
	{
		return overrideBlock.IsSolid(a);
	}

	public override bool IsWater()
	{
		return overrideBlock.IsWater();
	}

	public override bool IsTransparent()
	{
		return overrideBlock.IsTransparent();
	}

	public override bool ShouldCollide()
	{
		return overrideBlock.ShouldCollide();
	}

	public override bool IsGrass()
	{
		return overrideBlock.IsGrass();
	}

	public override bool IsFlammable()
	{
		// Returns false regardless of what the wrapped block reports.
		return false;
	}

	public override Tile TexturePosition(Direction a)
	{
		return overrideBlock.TexturePosition(a);
	}

	public override MeshData FaceDataUp(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return overrideBlock.FaceDataUp(chunk, x, y, z, meshData);
	}

	public static void OnUpdate(float time)
	{
		if (FireList != null)
		{
			for (int i = 0; i < FireList.Count; i++)
			{
				// When a fire burns out, its OnDestroy removes it from FireList, which shifts the
				// later entries down. Stepping i back avoids skipping the next fire.
				if (FireList[i].Update(time))
				{
					i--;
				}
			}
		}
	}

	public bool Update(float time)
	{
		// Both timers advance together. With calls of 0.25 s, neighbours ignite on calls 4, 8 and
		// 12. On call 12 the destroy timer also reaches 3, so the last ignition happens just
		// before the cell is replaced.
		igniteCount += time;
		destroyCount += time;
		if (igniteCount >= timeTillIgnite)
		{
			igniteCount = 0f;
			Terrain.IgniteNeighbours(worldPos, chunk);
		}
		if (destroyCount >= timeTillDestroyed)
		{
			// Cells at or below TerrainGen.waterHeight become water instead of air.
			if (worldPos.y <= TerrainGen.waterHeight)
			{
				Terrain.SetBlockFromUser(worldPos, chunk, new BlockWater(), false);
			}
			else
			{
				Terrain.SetBlockFromUser(worldPos, chunk, new BlockAir(), false);
			}
			destroyCount = 0f;
			// true tells OnUpdate this fire has finished and left the list.
			return true;
		}
		return false;
	}

	private void AddFireObject(AVVoxel.Chunk chunk, int x, int y, int z)
	{
		if (fireObject == null)
		{
			if (firePrefab == null)
			{
				firePrefab = (GameObject)Resources.Load("Objects/Fire");
			}
			this.chunk = chunk;
			fireObject = new GameObject();
			GameObject gameObject = UnityEngine.Object.Instantiate(firePrefab);
			gameObject.transform.parent = fireObject.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, yRot, 0f));
			fireObject.transform.parent = chunk.transform;
			fireObject.transform.localPosition = new Vector3(x, y, z);
			fireObject.name = "FIRE";
			// worldPos is read from the flame object's world position after it is parented to the
			// chunk. It and chunk stay unset until this first runs.
			worldPos = Terrain.GetBlockPos(fireObject.transform.position);
		}
	}

	public override void OnDestroy()
	{
		FireList.Remove(this);
		UnityEngine.Object.Destroy(fireObject);
		// The wrapped block is torn down with the fire and the reference is cleared. No delegating
		// member may be called after this, since each one dereferences overrideBlock.
		overrideBlock.OnDestroy();
		overrideBlock = null;
		base.OnDestroy();
	}

	public override MeshData FaceDataDown(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return overrideBlock.FaceDataDown(chunk, x, y, z, meshData);
	}

	public override MeshData FaceDataNorth(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return overrideBlock.FaceDataNorth(chunk, x, y, z, meshData);
	}

	public override MeshData FaceDataEast(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return overrideBlock.FaceDataEast(chunk, x, y, z, meshData);
	}

	public override MeshData FaceDataSouth(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return overrideBlock.FaceDataSouth(chunk, x, y, z, meshData);
	}

	public override MeshData FaceDataWest(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return overrideBlock.FaceDataWest(chunk, x, y, z, meshData);
	}

	public override MeshData BlockData(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		AddFireObject(chunk, x, y, z);
		// The flame is spawned on the first mesh build; all geometry comes from the wrapped block.
		return overrideBlock.BlockData(chunk, x, y, z, meshData);
	}

	public override MeshData CloudData(AVVoxel.Cloud chunk, int x, int y, int z, MeshData meshData)
	{
		return overrideBlock.CloudData(chunk, x, y, z, meshData);
	}

	public override Vector2[] FaceUVs(Direction direction)
	{
		return overrideBlock.FaceUVs(direction);
	}
}
