/*
 * A transparent, non-solid block whose faces take Tile x 0 for up, 1 for down and 2 to 5 for
 * north, east, south and west, all at Y 1.
 */
using System;

[Serializable]
public class BlockGlass : Block
{
	public BlockGlass()
	{
	}

	public override Tile TexturePosition(Direction a)
	{
		Tile result = default(Tile);
		switch (a)
		{
		case Direction.north:
			result.x = 2;
			result.Y = 1;
			break;
		case Direction.east:
			result.x = 3;
			result.Y = 1;
			break;
		case Direction.south:
			result.x = 4;
			result.Y = 1;
			break;
		case Direction.west:
			result.x = 5;
			result.Y = 1;
			break;
		case Direction.up:
			result.x = 0;
			result.Y = 1;
			break;
		case Direction.down:
			result.x = 1;
			result.Y = 1;
			break;
		}
		return result;
	}

	public override bool IsTransparent()
	{
		return true;
	}

	public override bool IsSolid(Direction a)
	{
		return false;
	}
}
