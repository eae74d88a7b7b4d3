/*
 * A plain solid block whose face tiles come from atlas row 5.
 */
using System;

[Serializable]
public class BlockSnowGrass : Block
{
	public override Tile TexturePosition(Direction a)
	{
		return RowTile(5, a);
	}
}
