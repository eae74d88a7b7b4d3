/*
 * A serializable record of one dragon: its type, its given name, its happiness and its world
 * position. The enum lists the 21 dragon types; Scene builds one dragon object per value and names
 * it after the value without "Dragon".
 */
using System;

/// <summary>
/// What is saved of a dragon.
/// </summary>
[Serializable]
public class Creature
{
    public enum CreatureType
    {
        SpyroDragon,
        AquaDragon,
        BananaDragon,
        BlueDragon,
        BlueOrangeDragon,
        DarkPurpleDragon,
        DarkRedDragon,
        GreenDragon,
        LightBlueDragon,
        LightPinkDragon,
        LimeDragon,
        OrangeDragon,
        PeachDragon,
        PinkDragon,
        PurpleDragon,
        RainbowDragon,
        RedDragon,
        RedBlackDragon,
        VioletDragon,
        WhiteDragon,
        YellowDragon
    }

    public CreatureType Type;
    public string CreatureName;
    public float Happiness;
    public WorldPos worldPos;
}
