/*
 * Tests terrain generation and meshing. It covers the layers and water of generated columns, the
 * cloud's fill and face count, which faces glass draws, flower quads with no collision, fence
 * panels, door turning, fairy creation and removal, edits kept through a save, and a worm that
 * leaves bark alone. Most checks use Middle, the chunk at the origin, and Place sets a block as
 * the player does and then remeshes it.
 */
using System.Linq;
using AVVoxel;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest {
    [Fact]
    public void GeneratedColumnsHaveTheirSurfaceLayersAndWater() {
        NewScene("columns");
        Chunk chunk = Middle;

        for (int x = 0; x < Chunk.chunkSizeX; x++) {
            for (int z = 0; z < Chunk.chunkSizeZ; z++) {
                // Scans down from the top, past blocks that are not solid on top and past bark, so
                // tree trunks are not taken for the ground.
                int ground = Chunk.chunkSizeY - 1;
                while (!chunk.GetBlock(x, ground, z).IsSolid(Direction.up) || chunk.GetBlock(x, ground, z) is BlockBark) {
                    ground--;
                }
                for (int y = 0; y <= ground; y++) {
                    Assert.True(chunk.GetBlock(x, y, z).IsSolid(Direction.up));
                    // Every column is sand below y 9, and a column whose ground is below 19 is
                    // gravel above that, with gravel grass on its top block.
                    if (y < 9) {
                        Assert.IsType<BlockSand>(chunk.blocks[x, y, z]);
                    } else if (ground < 19) {
                        Assert.IsType(y == ground ? typeof(BlockGravelGrass) : typeof(BlockGravel), chunk.blocks[x, y, z]);
                    }
                }
                // A column whose ground is below the water height has water at that height.
                if (ground < TerrainGen.waterHeight) {
                    Assert.IsType<BlockWater>(chunk.blocks[x, (int)TerrainGen.waterHeight, z]);
                }
                // The recorded height covers both the ground and the water, and everything above
                // it must be air.
                Assert.True(chunk.BlockHeights[x, z] >= Mathf.Max(ground, TerrainGen.waterHeight));
                for (int y = chunk.BlockHeights[x, z] + 1; y < Chunk.chunkSizeY; y++) {
                    Assert.IsType<BlockAir>(chunk.GetBlock(x, y, z));
                }
            }
        }
        // The chunk's maxHeight is the largest column height.
        Assert.Equal(chunk.BlockHeights.Cast<int>().Max(), chunk.maxHeight);
    }

    [Fact]
    public void TheCloudIsFilledAndMeshedWithAirAroundIt() {
        NewScene("cloud");
        Cloud cloud = scene.world.cloud;
        int faces = 0;

        for (int x = 0; x < Chunk.chunkSizeX; x++) {
            for (int z = 0; z < Chunk.chunkSizeZ; z++) {
                Assert.IsType<BlockSand>(cloud.blocks[x, 0, z]);
                for (int y = 0; y < Chunk.chunkSizeY; y++) {
                    // Null entries are empty cells. Each filled cell adds one face for every
                    // neighbour that is not solid on top.
                    if (cloud.blocks[x, y, z] != null) {
                        faces += new[] { cloud.GetBlock(x + 1, y, z), cloud.GetBlock(x - 1, y, z), cloud.GetBlock(x, y + 1, z), cloud.GetBlock(x, y - 1, z), cloud.GetBlock(x, y, z + 1), cloud.GetBlock(x, y, z - 1) }.Count(b => !b.IsSolid(Direction.up));
                    }
                }
            }
        }
        Assert.True(faces > 0);
        // The mesh has four vertices for each counted face.
        Assert.Equal(faces * 4, cloud.GetComponent<MeshFilter>().mesh.vertices.Length);
    }

    [Fact]
    public void GlassDrawsOnlyItsFacesThatTouchAir() {
        NewScene("glass");
        // The solid block below covers glass's bottom face, so 5 faces of 4 vertices, 20 in all,
        // are added.
        Place(8, 29, 8, new Block());
        int before = MiddleMesh.vertices.Length;

        Place(8, 30, 8, new BlockGlass());

        Assert.Equal(before + 5 * 4, MiddleMesh.vertices.Length);
        Assert.DoesNotContain(new Vector3(7.5f, 29.5f, 8.5f), MiddleMesh.vertices.Skip(before));
    }

    [Fact]
    public void AFlowerIsFourCrossedQuadsWithoutCollision() {
        NewScene("flower");
        int before = MiddleMesh.vertices.Length;
        int collisionBefore = Middle.GetComponent<MeshCollider>().sharedMesh.vertices.Length;

        Place(8, 30, 8, new BlockFlower());

        // Four crossed quads add 16 vertices to the render mesh and none to the collider.
        Assert.Equal(before + 4 * 4, MiddleMesh.vertices.Length);
        Assert.Equal(collisionBefore, Middle.GetComponent<MeshCollider>().sharedMesh.vertices.Length);
    }

    [Fact]
    public void AFenceDrawsAPanelToAFenceWithinReach() {
        NewScene("fence");
        Place(4, 30, 8, new BlockFence());
        Place(7, 30, 8, new BlockFence());
        // One more frame lets the first fence remesh toward the fence placed 3 blocks away.
        scene.Run(0f);

        // The panel vertex sits 0.5 - 0.1 = 0.4 above the fence's centre, at y 30.4.
        Assert.Contains(new Vector3(4f, 30f + (0.5f - 0.1f), 8f), MiddleMesh.vertices);
    }

    [Fact]
    public void ADoorIsTurnedFromThePlayersYaw() {
        NewScene("door");
        // A yaw of 180 gives the door's child a local yaw of 90.
        scene.player.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

        Place(8, 30, 8, new BlockDoorPurple());

        Transform door = Assert.Single(ChildrenNamed("DOOR"));
        Assert.Equal(new Vector3(8f, 30.5f, 8f), door.localPosition);
        Assert.Equal(90f, door.GetChild(0).localRotation.eulerAngles.y, 3);
    }

    [Fact]
    public void AFairyFlowerMakesItsFairyOnceAndRemovesItWhenDestroyed() {
        NewScene("fairy");
        Place(8, 30, 8, new BlockFairyFlower());
        // Forcing another rebuild of the chunk checks that the fairy is not made a second time.
        Middle.update = true;
        scene.Run(0f);
        Assert.Single(ChildrenNamed("FAIRY"));

        Place(8, 30, 8, new BlockAir());
        Assert.Empty(ChildrenNamed("FAIRY"));
    }

    [Fact]
    public void AnEditSurvivesSavingAndANewGeneration() {
        NewScene("save");
        Place(8, 30, 8, new BlockGlass());
        // Quit writes the edit, and Start on the rebuilt scene generates the world again, yet the
        // glass is still there.
        Engine.Quit();

        scene = Scene.Build("save");
        scene.Start();

        Assert.IsType<BlockGlass>(scene.world.GetBlock(8, 30, 8));
    }

    [Fact]
    public void AWormLeavesBarkAlone() {
        NewScene("worm");
        Chunk chunk = Middle;
        for (int x = 0; x < Chunk.chunkSizeX; x++) {
            for (int y = 0; y < Chunk.chunkSizeY; y++) {
                for (int z = 0; z < Chunk.chunkSizeZ; z++) {
                    // A 4 by 4 by 4 corner of plain blocks sits inside a chunk that is otherwise
                    // bark.
                    chunk.blocks[x, y, z] = x < 4 && y < 4 && z < 4 ? new Block() : new BlockBark();
                }
            }
        }

        new TerrainGen().GenerateWorm(chunk);

        // The bark count stays at the total minus the 64 plain blocks, so the worm changed no
        // bark.
        Assert.Equal(chunk.blocks.Length - 4 * 4 * 4, chunk.blocks.Cast<Block>().Count(b => b is BlockBark));
    }
}
