/// <summary>
/// A tile of the texture atlas by column (x) and row (Y).
/// </summary>
public struct Tile {
    public int x;
    public int Y;
}
