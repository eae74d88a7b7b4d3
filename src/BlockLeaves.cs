/*
 * Leaves are not solid and are transparent, so neighbouring faces still draw; they burn and use
 * atlas row 10.
 */
using System;

[Serializable]
public class BlockLeaves : Block
{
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
		return RowTile(10, a);
	}
}
