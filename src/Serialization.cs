using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using AVVoxel;
using UnityEngine;

/// <summary>
/// Saves what the player made under saves/worldName/: one file per chunk with the blocks marked
/// modified, and the dragons; which dragons are unlocked goes into PlayerPrefs.
/// </summary>
public static class Serialization {
    public static string SaveFolder(World world) {
        return Path.Combine("saves", world.worldName);
    }

    static string ChunkFile(Chunk chunk) {
        return Path.Combine(SaveFolder(chunk.world), chunk.worldPos.x + "," + chunk.worldPos.y + "," + chunk.worldPos.z + ".bin");
    }

    static string CreaturesFile(World world) {
        return Path.Combine(SaveFolder(world), "creatures.bin");
    }

    public static void SaveChunk(Chunk chunk) {
        Dictionary<WorldPos, Block> blocks = new Dictionary<WorldPos, Block>();

        for (int x = 0; x < Chunk.chunkSizeX; x++) {
            for (int y = 0; y < Chunk.chunkSizeY; y++) {
                for (int z = 0; z < Chunk.chunkSizeZ; z++) {
                    if (chunk.blocks[x, y, z] != null && chunk.blocks[x, y, z].modified) {
                        blocks.Add(new WorldPos(x, y, z), chunk.blocks[x, y, z]);
                    }
                }
            }
        }

        Write(ChunkFile(chunk), blocks);
    }

    /// <summary>
    /// Puts the chunk's saved blocks back over the generated ones; they stay marked modified, so
    /// they are saved again.
    /// </summary>
    public static void Load(Chunk chunk) {
        Dictionary<WorldPos, Block> blocks = (Dictionary<WorldPos, Block>)Read(ChunkFile(chunk));

        if (blocks != null) {
            foreach (KeyValuePair<WorldPos, Block> pair in blocks) {
                chunk.blocks[pair.Key.x, pair.Key.y, pair.Key.z] = pair.Value;
            }
        }
    }

    public static void SaveCreatures(List<Creature> creatures, World world) {
        Write(CreaturesFile(world), creatures);
    }

    /// <summary>
    /// Null when no dragon was saved.
    /// </summary>
    public static List<Creature> LoadCreatures(World world) {
        return (List<Creature>)Read(CreaturesFile(world));
    }

    public static void SetCreatureUnlocked(Creature.CreatureType type, bool unlocked) {
        PlayerPrefs.SetInt(type + "Unlocked", unlocked ? 1 : 0);
    }

    public static void SetNumberCreaturedUnlocked(int number) {
        PlayerPrefs.SetInt("NumberCreaturesUnlocked", number);
    }

    static void Write(string path, object graph) {
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        using (FileStream stream = File.Create(path)) {
            new BinaryFormatter().Serialize(stream, graph);
        }
    }

    static object Read(string path) {
        if (!File.Exists(path)) {
            return null;
        }

        using (FileStream stream = File.OpenRead(path)) {
            return new BinaryFormatter().Deserialize(stream);
        }
    }
}
