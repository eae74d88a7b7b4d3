using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shape TerrainGen stamps into chunks: width x height x depth voxels, null where empty.
/// </summary>
public class Structure {
    /// <summary>
    /// One letter per BlockObj.BlockType, in its order.
    /// </summary>
    const string letters = "LBGFSHKY";

    public int width;
    public int height;
    public int depth;
    public BlockObj[] voxels;

    public int CalcIndex(int x, int y, int z) {
        return x + width * (z + depth * y);
    }

    /// <summary>
    /// Reads Resources/Structures/name.txt: structures apart by a line "---", each its layers from
    /// the bottom up apart by a blank line, a layer depth rows of width letters, '.' for empty.
    /// </summary>
    public static Structure[] Load(string name) {
        string text = ((TextAsset)Resources.Load("Structures/" + name)).text.Replace("\r", "");
        List<Structure> structures = new List<Structure>();

        foreach (string part in text.Split("---")) {
            string[] layers = part.Trim('\n').Split("\n\n");
            string[] rows = layers[0].Split('\n');
            Structure structure = new Structure { width = rows[0].Length, height = layers.Length, depth = rows.Length };
            structure.voxels = new BlockObj[structure.width * structure.height * structure.depth];

            for (int y = 0; y < structure.height; y++) {
                rows = layers[y].Split('\n');

                for (int z = 0; z < structure.depth; z++) {
                    for (int x = 0; x < structure.width; x++) {
                        int type = letters.IndexOf(rows[z][x]);

                        if (type >= 0) {
                            structure.voxels[structure.CalcIndex(x, y, z)] = new BlockObj { type = (BlockObj.BlockType)type };
                        }
                    }
                }
            }

            structures.Add(structure);
        }

        return structures.ToArray();
    }
}
