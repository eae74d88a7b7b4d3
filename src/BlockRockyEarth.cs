/*
 * A plain solid block whose face tiles come from atlas row 6.
 */
using System;

[Serializable]
public class BlockRockyEarth : Block
{
	public override Tile TexturePosition(Direction a)
	{
		return RowTile(6, a);
	}
}
