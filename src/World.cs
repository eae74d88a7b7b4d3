using System.Collections;
using System.Collections.Generic;
using AVVoxel;
using UnityEngine;

/// <summary>
/// The 3 x 3 chunks around the origin and one cloud above them. Each chunk is generated over
/// frames and meshed when that ends; on quit each chunk's edits are saved under
/// saves/worldName/.
/// </summary>
public class World : MonoBehaviour {
    public const int cloudHeight = 80;

    public string worldName = "world";
    public Dictionary<WorldPos, Chunk> chunks = new Dictionary<WorldPos, Chunk>();
    public Cloud cloud;

    TerrainGen terrainGen = new TerrainGen();

    void Start() {
        terrainGen.Trees = Structure.Load("Trees");
        terrainGen.PineTrees = Structure.Load("PineTrees");
        terrainGen.Grass = Structure.Load("Grass");
        terrainGen.Seaweed = Structure.Load("Seaweed");

        for (int x = -1; x <= 1; x++) {
            for (int z = -1; z <= 1; z++) {
                Chunk chunk = CreateChunk<Chunk>(new WorldPos(x * Chunk.chunkSizeX, 0, z * Chunk.chunkSizeZ));
                chunks.Add(chunk.worldPos, chunk);
                StartCoroutine(Generate(chunk));
            }
        }

        cloud = new CloudGen().ChunkGen(CreateChunk<Cloud>(new WorldPos(-Chunk.chunkSizeX / 2, cloudHeight, -Chunk.chunkSizeZ / 2)));
        cloud.update = true;
    }

    T CreateChunk<T>(WorldPos pos) where T : Chunk {
        GameObject chunkObject = new GameObject("Chunk " + pos);
        chunkObject.transform.SetParent(transform, false);
        chunkObject.transform.position = new Vector3(pos.x, pos.y, pos.z);
        chunkObject.AddComponent<MeshFilter>();
        chunkObject.AddComponent<MeshCollider>();
        T chunk = chunkObject.AddComponent<T>();
        chunk.worldPos = pos;
        chunk.world = this;
        return chunk;
    }

    IEnumerator Generate(Chunk chunk) {
        IEnumerator routine = terrainGen.ChunkGenRoutine(chunk, this);

        while (routine.MoveNext()) {
            yield return routine.Current;
        }

        chunk.update = true;
    }

    /// <summary>
    /// The chunk that holds the world position, or null outside the world.
    /// </summary>
    public Chunk GetChunk(int x, int y, int z) {
        Chunk chunk;
        chunks.TryGetValue(new WorldPos(Floor(x, Chunk.chunkSizeX), Floor(y, Chunk.chunkSizeY), Floor(z, Chunk.chunkSizeZ)), out chunk);
        return chunk;
    }

    static int Floor(int value, int size) {
        return Mathf.FloorToInt(value / (float)size) * size;
    }

    /// <summary>
    /// The block at the world position; air outside the world.
    /// </summary>
    public Block GetBlock(int x, int y, int z) {
        Chunk chunk = GetChunk(x, y, z);
        return chunk == null ? new BlockAir() : chunk.GetBlock(x - chunk.worldPos.x, y - chunk.worldPos.y, z - chunk.worldPos.z);
    }

    void OnApplicationQuit() {
        foreach (Chunk chunk in chunks.Values) {
            Serialization.SaveChunk(chunk);
        }
    }
}
