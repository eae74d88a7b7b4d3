/*
 * Sand: a plain solid block whose tiles sit on atlas row 3.
 */
using System;

[Serializable]
public class BlockSand : Block
{
	public override Tile TexturePosition(Direction a)
	{
		return RowTile(3, a);
	}
}
