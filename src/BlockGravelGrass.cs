/*
 * A block whose faces take Tile x 0 for up, 1 for down and 2 to 5 for north, east, south and west,
 * all at Y 13; all other behaviour is inherited.
 */
using System;

[Serializable]
public class BlockGravelGrass : Block
{
	public BlockGravelGrass()
	{
	}

	public override Tile TexturePosition(Direction a)
	{
		Tile result = default(Tile);
		switch (a)
		{
		case Direction.north:
			result.x = 2;
			result.Y = 13;
			break;
		case Direction.east:
			result.x = 3;
			result.Y = 13;
			break;
		case Direction.south:
			result.x = 4;
			result.Y = 13;
			break;
		case Direction.west:
			result.x = 5;
			result.Y = 13;
			break;
		case Direction.up:
			result.x = 0;
			result.Y = 13;
			break;
		case Direction.down:
			result.x = 1;
			result.Y = 13;
			break;
		}
		return result;
	}
}
