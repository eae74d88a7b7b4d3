/*
 * Tests the creature manager: spawning saved dragons at start, placing and spawning dragons,
 * saving their positions, finding one by type, rendering a menu icon, falling to the ground, and
 * the player's mouse turning. Dragons is the manager's live list of active AI controllers, and the
 * tests index it in spawn order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreatureTests : GameTest {
    List<AVAIController> Dragons {
        get { return scene.creatureManager.ActiveAIControllers; }
    }

    [Fact]
    public void StartSpawnsTheSavedDragonsAndUnlocksTheirTypes() {
        NewScene("loaded", false);
        // Saved before the first frame, so that frame's Start loads both dragons.
        Serialization.SaveCreatures(new List<Creature> {
            new Creature { Type = Creature.CreatureType.AquaDragon, worldPos = new WorldPos(3, 20, -4) },
            new Creature { Type = Creature.CreatureType.RedDragon, worldPos = new WorldPos(0, 12, 5) }
        }, scene.world);

        Engine.Frame(Scene.frameTime);

        // Saved cell (3, 20, -4) spawns at (3, 20.5, -4), half a unit above the cell.
        Assert.Equal(new Vector3(3f, 20.5f, -4f), Dragons[0].transform.position);
        Assert.Equal(Creature.CreatureType.RedDragon, Dragons[1].creature.Type);
        Assert.Equal(1, PlayerPrefs.GetInt("RedDragonUnlocked"));
        // Two dragon types were saved, and the count reflects both of them.
        Assert.Equal(2, PlayerPrefs.GetInt("NumberCreaturesUnlocked"));
    }

    [Fact]
    public void PlaceCreatureSpawnsAboveThePlayerOrMovesEveryDragonOfThatType() {
        NewScene("placed", false);
        Transform player = scene.player.transform;
        player.position = new Vector3(0f, 20f, 0f);

        scene.creatureManager.PlaceCreature(player, Creature.CreatureType.AquaDragon);
        // With no Aqua dragon present, placing one spawns it named "Aqua" 10 units above the
        // player, at y 20 + 10 = 30.
        Assert.Equal("Aqua", Assert.Single(Dragons).creature.CreatureName);
        Assert.Equal(30f, Dragons[0].transform.position.y);

        scene.creatureManager.SpawnCreature(Vector3.zero, new Creature { Type = Creature.CreatureType.AquaDragon });
        scene.creatureManager.SpawnCreature(Vector3.zero, new Creature { Type = Creature.CreatureType.BlueDragon });
        // Now there are two Aqua dragons, and placing Aqua moves both of them to the player plus
        // (0, 0, 5), which is (0, 20, 5); the Blue dragon stays at the origin.
        scene.creatureManager.PlaceCreature(player, Creature.CreatureType.AquaDragon);

        Assert.All(Dragons.Take(2), d => Assert.Equal(new Vector3(0f, 20f, 5f), d.transform.position));
        Assert.Equal(Vector3.zero, Dragons[2].transform.position);
    }

    [Fact]
    public void SavedDragonsKeepTheirCellsTruncatedTowardZero() {
        NewScene("saved", false);
        // The cell is truncated toward zero: x -1.7 gives -1, not the -2 that flooring would give,
        // and 20.9 gives 20 and 2.9 gives 2. Engine.Quit writes the save.
        scene.creatureManager.SpawnCreature(new Vector3(-1.7f, 20.9f, 2.9f), new Creature { Type = Creature.CreatureType.LimeDragon });
        Engine.Quit();

        Assert.Equal(new WorldPos(-1, 20, 2), Serialization.LoadCreatures(scene.world)[0].worldPos);
        // The scene is rebuilt without deleting saves, so its first frame respawns the dragon at
        // (-1, 20.5, 2).
        scene = Scene.Build("saved");
        Engine.Frame(Scene.frameTime);
        Assert.Equal(new Vector3(-1f, 20.5f, 2f), Assert.Single(Dragons).transform.position);
    }

    [Fact]
    public void GetCreatureFindsADragonOfThatTypeOrNone() {
        NewScene("found", false);
        scene.creatureManager.SpawnCreature(Vector3.zero, new Creature { Type = Creature.CreatureType.AquaDragon });
        scene.creatureManager.SpawnCreature(Vector3.zero, new Creature { Type = Creature.CreatureType.BlueDragon });

        // The exact Blue instance is returned, and null is returned when no dragon has that type.
        Assert.Same(Dragons[1], scene.creatureManager.GetCreature(Creature.CreatureType.BlueDragon));
        Assert.Null(scene.creatureManager.GetCreature(Creature.CreatureType.RedDragon));
    }

    [Fact]
    public void AMenuIconGetsA256SquareTextureAndLeavesNoDragon() {
        NewScene("icon", false);
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        RawImage item = new GameObject("Item").AddComponent<RawImage>();
        // The object count is taken before the call, to show that the dragon used for the icon is
        // removed afterwards.
        int objects = Engine.objects.Count;

        scene.creatureManager.CreateMenuIcon(camera, item, new Creature { Type = Creature.CreatureType.PinkDragon });

        Assert.Same(camera.targetTexture, item.texture);
        Assert.Equal(256, item.texture.width);
        Assert.Equal(256, item.texture.height);
        Assert.Equal(objects, Engine.objects.Count);
    }

    [Fact]
    public void ADroppedDragonComesToRestOnTheGround() {
        NewScene("dropped");
        scene.creatureManager.PlaceCreature(scene.player.transform, Creature.CreatureType.GreenDragon);
        // With walking stopped, only falling moves the dragon.
        Dragons[0].walkSpeed = 0f;

        scene.Run(4f);

        Vector3 feet = Dragons[0].transform.position;
        // For feet at y 25.5, for example, the fraction is 0.5, and block (x, 25, z) must be solid
        // on its upper side.
        Assert.Equal(0.5f, feet.y - Mathf.FloorToInt(feet.y));
        Assert.True(scene.world.GetBlock(Mathf.RoundToInt(feet.x), Mathf.FloorToInt(feet.y), Mathf.RoundToInt(feet.z)).IsSolid(Direction.up));
    }

    [Fact]
    public void ThePlayerTurnsOnlyWhileItsControlsAreOn() {
        NewScene("player", false);
        // A mouse X input of 90 should turn the player 90 degrees in one frame, but only while
        // controls are on.
        Input.axes["Mouse X"] = 90f;

        scene.player.controlsEnabled = false;
        Engine.Frame(Scene.frameTime);
        Assert.Equal(0f, scene.player.transform.rotation.eulerAngles.y);

        scene.player.controlsEnabled = true;
        Engine.Frame(Scene.frameTime);
        // Compared to 3 decimal places, since the angle comes back through a quaternion.
        Assert.Equal(90f, scene.player.transform.rotation.eulerAngles.y, 3);
    }
}
