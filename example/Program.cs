// The start: does the host's part. It builds the scene, runs the player loop until the world is
// ready, then takes one user action a line from standard input and prints what it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using AVVoxel;
using UnityEngine;

public static class Program {
    /// <summary>
    /// Set once in Main and read by every action and by Frames.
    /// </summary>
    static Scene scene;
    /// <summary>
    /// Count of chat panels under chatHolder already printed; Frames prints from this index up, so
    /// each panel is printed once as long as panels are only added.
    /// </summary>
    static int chatLinesShown;

    public static void Main() {
        scene = Scene.Build("world");
        scene.Start();
        Console.WriteLine("World ready; the player stands at " + scene.player.transform.position);

        string line;
        // Ends at the end of input, when ReadLine gives null, or on a line that reads quit after
        // trimming.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            // Split with a count of 2 cuts only at the first space, so "say hello there" gives the
            // action say and the rest "hello there".
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            try {
                Act(words[0], rest);
            } catch (Exception e) {
                // Constructors run through Activator.CreateInstance throw wrapped in a
                // TargetInvocationException, so the inner message is printed when there is one;
                // any failure, such as a bad number or enum name, ends only that action.
                Console.WriteLine("Could not " + line.Trim() + ": " + (e.InnerException ?? e).Message);
            }
        }

        Engine.Quit();
        Console.WriteLine("Saved the dragons and the edits to saves/" + scene.world.worldName);
    }

    static void Act(string action, string rest) {
        Transform player = scene.player.transform;
        switch (action) {
            case "wait":
                Frames(float.Parse(rest));
                break;
            case "turn":
                // The player's Update turns by the Mouse X value in degrees each frame, so setting
                // it for exactly one frame (Frames(0f) runs one) and then clearing it makes "turn
                // 90" a 90 degree turn.
                Input.axes["Mouse X"] = float.Parse(rest);
                Frames(0f);
                Input.axes["Mouse X"] = 0f;
                Console.WriteLine("The player faces " + Mathf.RoundToInt(player.rotation.eulerAngles.y) + " degrees");
                break;
            case "walk":
                // Vertical is held at 1 for the whole walk and cleared afterwards, so the player
                // walks forward for round(seconds × 60) frames, e.g. 120 frames for "walk 2".
                Input.axes["Vertical"] = 1f;
                Frames(float.Parse(rest));
                Input.axes["Vertical"] = 0f;
                Console.WriteLine("The player stands at " + player.position);
                break;
            case "place":
                // Empty entries are dropped so double spaces do not reach int.Parse as empty
                // arguments.
                Place(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                break;
            case "dragon":
                // Enum.Parse needs the member name as written, e.g. GreenDragon, and throws
                // otherwise; one frame then runs before the active dragons are listed.
                scene.creatureManager.PlaceCreature(player, Enum.Parse<Creature.CreatureType>(rest));
                Frames(0f);
                foreach (AVAIController dragon in scene.creatureManager.ActiveAIControllers) {
                    Console.WriteLine(dragon.creature.Type + " " + dragon.creature.CreatureName + " at " + dragon.transform.position);
                }
                break;
            case "talk":
                AVAIController target = scene.creatureManager.GetCreature(Enum.Parse<Creature.CreatureType>(rest));
                // GetCreature gives null when no dragon of that type is out.
                if (target == null) {
                    Console.WriteLine("No " + rest + " is out");
                    break;
                }
                // The target is set before the toggle; the reply reads chatScreen.activeSelf to
                // tell which way the toggle went.
                scene.chat.TargetPony = target;
                scene.chat.ToggleChat();
                Console.WriteLine("Chat screen " + (scene.chatScreen.activeSelf ? "open with " + scene.ponyName.text : "closed"));
                break;
            case "say":
                // One frame after the message lets Frames print the chat panels it added.
                scene.chat.ChatReceived(rest);
                Frames(0f);
                break;
            case "name":
                scene.creatureInputField.text = rest;
                scene.chat.ChangeCreatureName();
                Console.WriteLine("The dragon is named " + scene.chat.TargetPony.creature.CreatureName + "; shown: " + scene.ponyName.text);
                break;
            case "map":
                Map();
                break;
            default:
                Console.WriteLine("Actions: wait S, turn D, walk S, place NAME [ARGS], dragon TYPE, talk TYPE, say TEXT, name TEXT, map, quit");
                break;
        }
    }

    /// <summary>
    /// Runs frames and prints each chat line as it appears.
    /// </summary>
    static void Frames(float seconds) {
        // The callback runs after every frame, so chat lines print in the frame and order they
        // were added.
        scene.Run(seconds, () => {
            for (; chatLinesShown < scene.chatHolder.childCount; chatLinesShown++) {
                // Each child of chatHolder is read as a ChatPanel with a Title and a Text.
                ChatPanel panel = scene.chatHolder.GetChild(chatLinesShown).gameObject.GetComponent<ChatPanel>();
                Console.WriteLine(panel.Title.text + ": " + panel.Text.text);
            }
        });
    }

    /// <summary>
    /// Sets a new block of the named class, with whole-number arguments, in the cell in front of
    /// the player; a fire wraps the block that is there.
    /// </summary>
    static void Place(string[] words) {
        Transform player = scene.player.transform;
        // The target cell is one unit ahead of the player along its facing.
        WorldPos pos = Terrain.GetBlockPos(player.position + player.forward);
        Chunk chunk = scene.world.GetChunk(pos.x, pos.y, pos.z);
        // Chunk-local coordinates are the world cell minus the chunk's worldPos, e.g. world x 20
        // in the chunk at x 16 is local 4. Any other name is looked up in Block's assembly,
        // throwing if absent, and built with the remaining words as int constructor arguments, so
        // "place BlockSand" uses the parameterless constructor.
        Block block = words[0] == "BlockFire"
            ? new BlockFire(chunk.GetBlock(pos.x - chunk.worldPos.x, pos.y - chunk.worldPos.y, pos.z - chunk.worldPos.z))
            : (Block)Activator.CreateInstance(typeof(Block).Assembly.GetType(words[0], true), words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
        // The chunk's children before the edit, so the one added while remeshing can be found
        // afterwards; for BlockLavaSmoke, PlaceObject names it SMOKE.
        List<Transform> before = Enumerable.Range(0, chunk.transform.childCount).Select(chunk.transform.GetChild).ToList();
        Terrain.SetBlockFromUser(pos, chunk, block, true);
        // One frame lets the chunk's Update remesh, which is when blocks place their objects.
        Frames(0f);
        Transform made = Enumerable.Range(0, chunk.transform.childCount).Select(chunk.transform.GetChild).FirstOrDefault(t => !before.Contains(t));
        // The block is read back from the world to show what actually sits in the cell.
        Console.WriteLine(scene.world.GetBlock(pos.x, pos.y, pos.z).GetType().Name + " at " + pos + (made != null ? " made " + made.name : ""));
    }

    /// <summary>
    /// The top block of each column of the player's chunk, one letter each, north at the top.
    /// </summary>
    static void Map() {
        Vector3 p = scene.player.transform.position;
        // The chunk holding the player's rounded x and z, asked for at height 0.
        Chunk chunk = scene.world.GetChunk(Mathf.RoundToInt(p.x), 0, Mathf.RoundToInt(p.z));
        // Rows run from the highest z down, and north faces point to +z, so north prints first.
        for (int z = Chunk.chunkSizeZ - 1; z >= 0; z--) {
            char[] row = new char[Chunk.chunkSizeX];
            for (int x = 0; x < Chunk.chunkSizeX; x++) {
                // Scans each column down from the top for the first non-air block; the scan stops
                // at y 0, so a column of only air shows that air, which Letter maps to o.
                int y = Chunk.chunkSizeY - 1;
                while (y > 0 && chunk.GetBlock(x, y, z) is BlockAir) {
                    y--;
                }
                row[x] = Letter(chunk.GetBlock(x, y, z));
            }
            Console.WriteLine(new string(row));
        }
        Console.WriteLine("~ water, s sand, v gravel grass, n snow grass, g grass, w snow, l lava, t tree, p plant, o other");
    }

    static char Letter(Block block) {
        // Water is tested first and the other tests use is, so seaweed, a BlockFlower subclass,
        // maps to p and BlockLavaSmoke maps to l.
        if (block.IsWater()) return '~';
        if (block is BlockLeaves || block is BlockBark) return 't';
        if (block is BlockFlower) return 'p';
        if (block is BlockLava) return 'l';
        // Matches the exact runtime type only, so a subclass of one of these five falls through to
        // o.
        int kind = Array.IndexOf(new[] { typeof(BlockSand), typeof(BlockGravelGrass), typeof(BlockSnowGrass), typeof(BlockGrass), typeof(BlockSnow) }, block.GetType());
        // The index picks the letter, e.g. BlockGrass at index 3 gives g, and -1 gives o.
        return kind >= 0 ? "svngw"[kind] : 'o';
    }
}
