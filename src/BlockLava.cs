/*
 * A plain solid block whose face tiles come from atlas row 8.
 */
using System;

[Serializable]
public class BlockLava : Block
{
	public override Tile TexturePosition(Direction a)
	{
		return RowTile(8, a);
	}
}
