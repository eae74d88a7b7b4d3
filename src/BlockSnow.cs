/*
 * Snow: a plain solid block whose tiles sit on atlas row 4.
 */
using System;

[Serializable]
public class BlockSnow : Block
{
	public override Tile TexturePosition(Direction a)
	{
		return RowTile(4, a);
	}
}
