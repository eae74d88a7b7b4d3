/*
 * A flammable solid block whose face tiles come from atlas row 9.
 */
using System;

[Serializable]
public class BlockBark : Block
{
	public override bool IsFlammable()
	{
		return true;
	}

	public override Tile TexturePosition(Direction a)
	{
		return RowTile(9, a);
	}
}
