/*
 * Water is not solid and is transparent, so faces beside it still draw; it reports no collision
 * and takes its tiles from atlas row 11.
 */
using System;

[Serializable]
public class BlockWater : Block
{
	public override bool IsSolid(Direction a)
	{
		return false;
	}

	public override bool IsTransparent()
	{
		return true;
	}

	public override bool IsWater()
	{
		return true;
	}

	public override bool ShouldCollide()
	{
		return false;
	}

	public override Tile TexturePosition(Direction a)
	{
		return RowTile(11, a);
	}
}
