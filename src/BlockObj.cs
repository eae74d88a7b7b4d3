/// <summary>
/// One voxel of a Structure.
/// </summary>
public class BlockObj {
    public enum BlockType {
        Leaves,
        Bark,
        GrassPlant,
        FlowerPlant,
        Seaweed,
        SeaweedSeahorse,
        SeaweedFish,
        Fairy
    }

    public BlockType type;
}
