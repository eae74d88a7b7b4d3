/*
 * Places a yellow door: a non-solid, transparent block with no collision. Its visible form is a
 * prefab instance created the first time the chunk requests the block's top face. The prefab loads
 * once into a static field shared by all yellow doors. Each block keeps its own wrapper, which is
 * parented to the chunk and destroyed in OnDestroy.
 */
using System;
using UnityEngine;

[Serializable]
public class BlockDoorYellow : Block
{
	[NonSerialized]
	private GameObject doorObject;

	[NonSerialized]
	private static GameObject doorPrefab;

	private int yRot;

	public BlockDoorYellow()
	{
		halfVoxSizeX = 0.5f;
		// Facing is fixed at creation from the player's yaw, snapped to 90 degrees and shifted by
		// -90. Yaw 44 rounds to 0 and gives -90; yaw 260 rounds to 270 and gives 180.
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
		// doorObject is NonSerialized, so a reloaded block rebuilds its door here. yRot is not
		// marked NonSerialized, so it keeps the facing.
		if (doorObject == null)
		{
			if (doorPrefab == null)
			{
				doorPrefab = (GameObject)Resources.Load("Objects/DoorYellow");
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
