using System;

/// <summary>
/// A crossed-quad plant like the flower, with tiles of its own.
/// </summary>
[Serializable]
public class BlockCrabGrass : BlockFlower
{
	public override Tile TexturePosition(Direction a)
	{
		return RowTile(12, a);
	}
}
