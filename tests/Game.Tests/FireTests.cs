/*
 * Tests burning: a fire spreads to the fence next to it, then burns out to air, or to water for
 * the fire placed at y 8, and two fires that burn out in the same frame are both replaced.
 */
using UnityEngine;
using Xunit;

public class FireTests : GameTest {
    [Fact]
    public void FireSpreadsToAFenceThenBurnsOutToAirOrWater() {
        NewScene("fire");
        Place(8, 30, 8, new BlockFence());
        Place(9, 30, 8, new BlockFire(new Block()));
        Place(9, 8, 8, new BlockFire(new Block()));

        // By 1.1 s the fence at x 8, next to the fire at x 9, has caught.
        scene.Run(1.1f);
        Assert.True(scene.world.GetBlock(8, 30, 8).isFire);

        scene.Run(2f);
        Assert.IsType<BlockAir>(scene.world.GetBlock(9, 30, 8));
        Assert.IsType<BlockWater>(scene.world.GetBlock(9, 8, 8));
        // Only one FIRE child remains, and it sits on the fence's cell.
        Assert.Equal(new Vector3(8f, 30f, 8f), Assert.Single(ChildrenNamed("FIRE")).localPosition);
    }

    [Fact]
    public void TwoFiresBurningOutInOneFrameAreBothReplaced() {
        NewScene("fires");
        Place(4, 30, 4, new BlockFire(new Block()));
        Place(12, 30, 12, new BlockFire(new Block()));

        // Both fires go past their burn time within one 3-second frame.
        Engine.Frame(3f);

        Assert.IsType<BlockAir>(scene.world.GetBlock(4, 30, 4));
        Assert.IsType<BlockAir>(scene.world.GetBlock(12, 30, 12));
    }
}
