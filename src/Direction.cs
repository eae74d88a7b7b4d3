/// <summary>
/// Six face directions; north is +z and east is +x in Block's face geometry.
/// </summary>
public enum Direction {
    north,
    east,
    south,
    west,
    up,
    down
}
