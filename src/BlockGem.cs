/*
 * A transparent, non-solid block whose six texture tiles sit side by side in one row, starting at
 * the position given to the constructor. One class therefore serves any such tile set.
 */
using System;

[Serializable]
public class BlockGem : Block
{
	private int startX;

	private int startY;

	public BlockGem(int startX, int startY)
	{
		this.startX = startX;
		this.startY = startY;
	}

	public override bool IsTransparent()
	{
		return true;
	}

	public override bool IsSolid(Direction a)
	{
		return false;
	}

	public override Tile TexturePosition(Direction a)
	{
		Tile result = default(Tile);
		switch (a)
		{
		case Direction.north:
			// Up, down, north, east, south and west take x offsets 0 to 5. For example, startX 6
			// and startY 10 give up (6,10) and west (11,10).
			result.x = startX + 2;
			result.Y = startY;
			break;
		case Direction.east:
			result.x = startX + 3;
			result.Y = startY;
			break;
		case Direction.south:
			result.x = startX + 4;
			result.Y = startY;
			break;
		case Direction.west:
			result.x = startX + 5;
			result.Y = startY;
			break;
		case Direction.up:
			result.x = startX;
			result.Y = startY;
			break;
		case Direction.down:
			result.x = startX + 1;
			result.Y = startY;
			break;
		}
		return result;
	}
}
