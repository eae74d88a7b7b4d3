/*
 * Places a purple door in a voxel chunk. The block itself is non-solid, transparent and has no
 * collision; the visible door is a prefab instance created the first time the chunk asks for the
 * block's top face. The prefab is loaded once into a static field shared by all purple doors. Each
 * block owns its own wrapper object, which OnDestroy removes.
 */
using System;
using UnityEngine;

[Serializable]
public class BlockDoorPurple : Block
{
	[NonSerialized]
	private GameObject doorObject;

	[NonSerialized]
	private static GameObject doorPrefab;

	private int yRot;

	public BlockDoorPurple()
	{
		halfVoxSizeX = 0.5f;
		// Snaps the player's yaw to the nearest multiple of 90 and subtracts 90. For example, yaw
		// 130 rounds to 90 and gives yRot 0; yaw 350 rounds to 360 and gives 270.
		float y = AVFirstPersonController.Instance.transform.localRotation.eulerAngles.y;
		y = Mathf.Round(y / 90f) * 90f;
		yRot = (int)(y - 90f);
	}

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

	public override Tile TexturePosition(Direction a)
	{
		Tile result = default(Tile);
		switch (a)
		{
		case Direction.north:
			result.x = 44;
			result.Y = 19;
			break;
		case Direction.east:
			result.x = 45;
			result.Y = 19;
			break;
		case Direction.south:
			result.x = 46;
			result.Y = 19;
			break;
		case Direction.west:
			result.x = 47;
			result.Y = 19;
			break;
		case Direction.up:
			result.x = 42;
			result.Y = 19;
			break;
		case Direction.down:
			result.x = 43;
			result.Y = 19;
			break;
		}
		return result;
	}

	public override MeshData FaceDataUp(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		// The wrapper sits at y + halfVoxSizeY in chunk space, and the prefab child is rotated
		// inside it. Destroying the wrapper in OnDestroy therefore removes both.
		if (doorObject == null)
		{
			if (doorPrefab == null)
			{
				doorPrefab = (GameObject)Resources.Load("Objects/DoorPurple");
			}
			doorObject = new GameObject();
			GameObject gameObject = UnityEngine.Object.Instantiate(doorPrefab);
			gameObject.transform.parent = doorObject.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, yRot, 0f));
			doorObject.transform.parent = chunk.transform;
			doorObject.transform.localPosition = new Vector3(x, y + halfVoxSizeY, z);
			doorObject.name = "DOOR";
		}
		return base.FaceDataUp(chunk, x, y, z, meshData);
	}

	public override void OnDestroy()
	{
		UnityEngine.Object.Destroy(doorObject);
		base.OnDestroy();
	}
}
