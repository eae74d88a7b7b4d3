/*
 * Draws a thin fence post and, when another post stands close enough at the same height, a panel
 * stretched from this post to it. Each fence adds itself to the static fenceList on its first
 * west-face build, and later posts search that list for a partner. A post links to at most one
 * target. OnDestroy unlinks any post targeting this one and drops it from the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BlockFence : Block
{
	[NonSerialized]
	public bool hasFence;

	[NonSerialized]
	public static List<BlockFence> fenceList = new List<BlockFence>();

	[NonSerialized]
	private bool added;

	private BlockFence targetFence;

	private BlockFence previousFence;

	[NonSerialized]
	private BlockFence targetFence2;

	private float fencePanelHeight = 0.1f;

	public WorldPos pos;

	[NonSerialized]
	public AVVoxel.Chunk chunk;

	public BlockFence()
	{
		halfVoxSizeX = 0.1f;
		if (fenceList == null)
		{
			fenceList = new List<BlockFence>();
		}
	}

	public override bool IsSolid(Direction a)
	{
		return false;
	}

	public override bool IsTransparent()
	{
		return true;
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
			result.x = 4;
			result.Y = 14;
			break;
		case Direction.east:
			result.x = 4;
			result.Y = 14;
			break;
		case Direction.south:
			result.x = 4;
			result.Y = 14;
			break;
		case Direction.west:
			result.x = 2;
			result.Y = 14;
			break;
		case Direction.up:
			result.x = 4;
			result.Y = 14;
			break;
		case Direction.down:
			result.x = 4;
			result.Y = 14;
			break;
		}
		return result;
	}

	public override MeshData FaceDataUp(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		return base.FaceDataUp(chunk, x, y, z, meshData);
	}

	public override MeshData BlockData(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		// Emits all six faces without neighbour checks, after setting useRenderDataForCol on the
		// mesh data.
		meshData.useRenderDataForCol = true;
		meshData = FaceDataUp(chunk, x, y, z, meshData);
		meshData = FaceDataDown(chunk, x, y, z, meshData);
		meshData = FaceDataNorth(chunk, x, y, z, meshData);
		meshData = FaceDataEast(chunk, x, y, z, meshData);
		meshData = FaceDataSouth(chunk, x, y, z, meshData);
		meshData = FaceDataWest(chunk, x, y, z, meshData);
		return meshData;
	}

	public override MeshData FaceDataWest(AVVoxel.Chunk chunk, int x, int y, int z, MeshData meshData)
	{
		// Registration happens here because the chunk and coordinates arrive only now. added is
		// NonSerialized, so a reloaded fence registers again. pos is chunk.worldPos plus the local
		// position; for example, chunk x 16 and local x 3 give 19.
		if (!added)
		{
			this.chunk = chunk;
			fenceList.Add(this);
			pos = new WorldPos(x + chunk.worldPos.x, y + chunk.worldPos.y, z + chunk.worldPos.z);
			added = true;
		}
		float closestDistance = 0f;
		Vector3 targetLocalPos = Vector3.zero;
		if (targetFence == null)
		{
			// Keeps the nearest other fence under 5 units away on the same y. It skips a fence at
			// this very position, one already targeting this fence, and one whose target sits
			// here, to avoid a pair linking both ways. For example, with candidates 3 then 2 units
			// away, 3 is taken and then 2 replaces it; a fence exactly 5 away is rejected.
			foreach (BlockFence fence in fenceList)
			{
				if (fence == this || pos.Equals(fence.pos))
				{
					continue;
				}
				float distance = Vector3.Distance(new Vector3(pos.x, pos.y, pos.z), new Vector3(fence.pos.x, fence.pos.y, fence.pos.z));
				// A closestDistance of 0 means no candidate has been accepted yet, so the first match is
				// taken whatever its distance.
				if (!(distance < 5f) || pos.y != fence.pos.y || (!(closestDistance == 0f) && !(distance < closestDistance)))
				{
					continue;
				}
				if (fence.targetFence == this)
				{
					continue;
				}
				if (fence.targetFence != null && pos.Equals(fence.targetFence.pos))
				{
					continue;
				}
				closestDistance = distance;
				targetLocalPos = new Vector3(fence.pos.x - chunk.worldPos.x, fence.pos.y - chunk.worldPos.y, fence.pos.z - chunk.worldPos.z);
				targetFence = fence;
			}
			if (targetFence != null && targetFence.chunk != null)
			{
				targetFence.chunk.updateFromUser = true;
			}
		}
		if (targetFence != null)
		{
			// Recomputed because a link found on an earlier build leaves targetLocalPos at zero.
			// Subtracting this chunk's worldPos handles a partner in another chunk; for example,
			// partner x 20 with chunk x 16 gives local x 4.
			targetLocalPos = new Vector3(targetFence.pos.x - chunk.worldPos.x, targetFence.pos.y - chunk.worldPos.y, targetFence.pos.z - chunk.worldPos.z);
			// The panel runs from the partner's centre to x - halfVoxSizeX/2, z - halfVoxSizeX at
			// this post. It spans y ± (halfVoxSizeY - fencePanelHeight), which makes it 0.2
			// shorter than the post.
			meshData.AddVertex(new Vector3(targetLocalPos.x, y - (halfVoxSizeY - fencePanelHeight), targetLocalPos.z));
			meshData.AddVertex(new Vector3(targetLocalPos.x, y + (halfVoxSizeY - fencePanelHeight), targetLocalPos.z));
			meshData.AddVertex(new Vector3(x - halfVoxSizeX / 2f, y + (halfVoxSizeY - fencePanelHeight), z - halfVoxSizeX));
			meshData.AddVertex(new Vector3(x - halfVoxSizeX / 2f, y - (halfVoxSizeY - fencePanelHeight), z - halfVoxSizeX));
			meshData.AddQuadTriangles();
			meshData.uv.AddRange(FaceUVs(Direction.west));
			// The same corners in reverse order form the back face, so the panel shows from both
			// sides.
			meshData.AddVertex(new Vector3(x - halfVoxSizeX / 2f, y - (halfVoxSizeY - fencePanelHeight), z - halfVoxSizeX));
			meshData.AddVertex(new Vector3(x - halfVoxSizeX / 2f, y + (halfVoxSizeY - fencePanelHeight), z - halfVoxSizeX));
			meshData.AddVertex(new Vector3(targetLocalPos.x, y + (halfVoxSizeY - fencePanelHeight), targetLocalPos.z));
			meshData.AddVertex(new Vector3(targetLocalPos.x, y - (halfVoxSizeY - fencePanelHeight), targetLocalPos.z));
			meshData.AddQuadTriangles();
			meshData.uv.AddRange(FaceUVs(Direction.west));
		}
		// The post's own west side, textured with the up tile.
		meshData.AddVertex(new Vector3(x - halfVoxSizeX, y - halfVoxSizeY, z + halfVoxSizeX));
		meshData.AddVertex(new Vector3(x - halfVoxSizeX, y + halfVoxSizeY, z + halfVoxSizeX));
		meshData.AddVertex(new Vector3(x - halfVoxSizeX, y + halfVoxSizeY, z - halfVoxSizeX));
		meshData.AddVertex(new Vector3(x - halfVoxSizeX, y - halfVoxSizeY, z - halfVoxSizeX));
		meshData.AddQuadTriangles();
		meshData.uv.AddRange(FaceUVs(Direction.up));
		return meshData;
	}

	public override void OnDestroy()
	{
		// The search runs only while targetFence is null, so clearing these links lets those
		// fences find a new partner on their next build.
		foreach (BlockFence fence in fenceList)
		{
			if (fence != this && fence.targetFence == this)
			{
				fence.targetFence = null;
			}
		}
		fenceList.Remove(this);
		base.OnDestroy();
	}
}
