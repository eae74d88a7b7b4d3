/*
 * Fills voxel chunks column by column from layered Perlin noise. ChunkColumnGen turns noise into a
 * surface height, writes banded surface and filler blocks plus a water and air pass, and may place
 * a structure from the Trees, PineTrees, Grass or Seaweed arrays through GenerateTree. ChunkGen
 * runs every column at once and may then carve one random worm cave. ChunkGenRoutine spreads the
 * same column work over frames, then marks the blocks unmodified and calls Serialization.Load. The
 * static SetBlock helpers turn world coordinates into chunk-local ones and differ in which
 * existing cells they overwrite. The structure arrays must be assigned before any generation runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerrainGen {
    /// <summary>
    /// Subtracted from waterHeight to get the height above which land is stretched by 1.3 and
    /// checked for lava: 7 with the default waterHeight of 10.
    /// </summary>
    public const int waterHeightAddition = 3;

    /// <summary>
    /// Added to the float height before truncation, so a computed height of 9.4 becomes intHeight
    /// 10.
    /// </summary>
    float perlinFreq = 1f;
    /// <summary>
    /// Used as a height threshold, not a noise frequency. Surface and filler cells below y 9 become
    /// sand, and structure placement uses it as the lower edge of its middle band.
    /// </summary>
    float perlinDesertFreq = 9f;
    /// <summary>
    /// This field and the next three are height band edges for surface and filler blocks. Each edge
    /// is shifted per cell by a random offset from -2 to 1.
    /// </summary>
    float perlinSolidRockFreq = 21f;
    float perlinStoneFreq = 29f;
    float perlinDirtFreq = 35f;
    float perlinGravelFreq = 41f;
    /// <summary>
    /// Land whose scaled height exceeds 32 becomes a flat lava zone at height 20.
    /// </summary>
    float lavaHeightLimit = 32f;

    float perlinCaveFreq = 0.05f;
    float caveAmplitude = 4f;
    float perlinMountainsAmplitude = 100f;
    /// <summary>
    /// Passed as the frequency of the stone height, ground height and shallow height noise samples.
    /// </summary>
    float perlinAmplitude = 0.008f;
    /// <summary>
    /// Frequency and amplitude of the per-column value that decides whether a structure grows and
    /// which one. Its absolute value runs from 0 to about 30.
    /// </summary>
    float structurePerlinFreq = 0.05f;
    float structurePerlinAmplitude = 30f;
    /// <summary>
    /// Frequency of the mountain noise, whose amplitude is derived per column from the stone
    /// height.
    /// </summary>
    float perlinMountainsPerlinFreq = 0.035f;
    float perlinOffset;
    float perlinScale = 1f;
    /// <summary>
    /// Static, so every generator shares it. The water layer sits at exactly this y, and columns
    /// lower than this have their recorded heights raised to it.
    /// </summary>
    public static float waterHeight = 10f;

    /// <summary>
    /// Structure prefabs picked by scaled noise in GenerateTree. Each must be non-empty, and Grass
    /// and Seaweed need at least two entries because their last entries are special picks.
    /// </summary>
    public Structure[] Trees;
    public Structure[] PineTrees;
    public Structure[] Grass;
    public Structure[] Seaweed;

    /// <summary>
    /// Counts every column this instance has generated through the coroutine, across all chunks,
    /// and is compared with columnsBeforeWait.
    /// </summary>
    int columnsLoaded;

    float perlinVolcanoFreq = 0.04f;
    float largestVolcanoAmplitude = 3f;
    /// <summary>
    /// Worm length is drawn with the integer Random.Range, which excludes the upper bound, so
    /// lengths run from 10 to 29 steps.
    /// </summary>
    int minWormLength = 10;
    int maxWormLength = 30;

    /// <summary>
    /// Offsets every noise lookup. The tree gate doubles it to sample a separate field.
    /// </summary>
    int _noiseSeed = 1337;
    /// <summary>
    /// Chance, about 10%, that ChunkGen carves a worm into a chunk whose tallest column reaches
    /// wormSpawnMinHeight.
    /// </summary>
    float wormSpawnChance = 0.1f;
    int wormSpawnMinHeight = 15;

    /// <summary>
    /// Number of columns generated before the coroutine starts yielding each frame; columnsLoaded
    /// is never reset, so after the first 16 or so columns it yields after every column.
    /// </summary>
    int columnsBeforeWait = AVVoxel.Chunk.chunkSizeX;
    bool saveWorld = true;

    public TerrainGen() {}

    /// <summary>
    /// Generates every column synchronously, then may carve a single worm cave. The worm comes last
    /// so it cuts into finished terrain, and the maxHeight test reflects every column.
    /// </summary>
    public AVVoxel.Chunk ChunkGen(AVVoxel.Chunk chunk) {
        for (int x = chunk.worldPos.x; x < chunk.worldPos.x + AVVoxel.Chunk.chunkSizeX; x++) {
            for (int z = chunk.worldPos.z; z < chunk.worldPos.z + AVVoxel.Chunk.chunkSizeZ; z++) {
                chunk = ChunkColumnGen(chunk, x, z);
            }
        }

        if (chunk.maxHeight >= wormSpawnMinHeight && UnityEngine.Random.Range(0f, 1f) <= wormSpawnChance) {
            chunk = GenerateWorm(chunk);
        }

        return chunk;
    }

    /// <summary>
    /// Coroutine form of ChunkGen that spreads work over frames and places no worm caves. Once the
    /// shared column counter reaches columnsBeforeWait, it waits for the end of the frame after
    /// each column.
    /// </summary>
    public IEnumerator ChunkGenRoutine(AVVoxel.Chunk chunk, World world) {
        for (int x = chunk.worldPos.x; x < chunk.worldPos.x + AVVoxel.Chunk.chunkSizeX; x++) {
            for (int z = chunk.worldPos.z; z < chunk.worldPos.z + AVVoxel.Chunk.chunkSizeZ; z++) {
                chunk = ChunkColumnGen(chunk, x, z);

                if (++columnsLoaded >= columnsBeforeWait) {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        // Runs only after every column is written, so all generated blocks are marked unmodified
        // before Serialization.Load is applied to the chunk.
        chunk.SetBlocksUnmodified();
        Serialization.Load(chunk);
    }

    /// <summary>
    /// Builds one world column and returns the same chunk. Height comes from noise and is then
    /// stretched or flattened around the water line. Blocks are written from the chunk's base y up
    /// to the surface, then a second pass fills still-empty cells up to the water line.
    /// </summary>
    public AVVoxel.Chunk ChunkColumnGen(AVVoxel.Chunk chunk, int x, int z) {
        // Stone height is noise scaled to 0–80 and sets the mountain amplitude below.
        int stoneHeight = TerrainGen.GetNoise(x, z, _noiseSeed, perlinAmplitude, 80f);
        bool lava = false;

        float height;

        if (stoneHeight < 0) {
            height = TerrainGen.GetNoise(x, z, _noiseSeed, perlinAmplitude, 16f);
        } else {
            height = GetNoise(x, z, _noiseSeed, perlinAmplitude, 20f);

            // Mountain amplitude is the stone height minus the larger of the ground height and 16.
            // For stone 40 and ground 10, the noise is scaled by 24.
            float perlinMountainsHeight = GetNoise(x, z, _noiseSeed, perlinMountainsPerlinFreq, stoneHeight - Mathf.Max(height, 16f));

            // Trace: ground 10 and mountain 12 give max(8, 6) = 8.
            height = Mathf.Max(height - 2f, perlinMountainsHeight - 6f);
        }

        // Land above 7 is stretched: 8 becomes 8 * 1.3 - 1 = 9.4, which gives intHeight 10 once
        // perlinFreq is added. Any height reaching the else branch is at most 7, so that branch's
        // condition always holds.
        if (height > waterHeight - waterHeightAddition) {
            height *= 1.3f;
            height -= 1f;

            if (height > lavaHeightLimit) {
                height = 20f;
                lava = true;
            }
        } else if (height < waterHeight) {
            // The sea floor is lowered by 3 but kept at 3 or more, so 5 becomes 3 and 7 becomes 4.
            height = Mathf.Max(height - 3f, 3);
        }

        // A lava column's height of 20 becomes intHeight 21 here.
        int intHeight = (int)(height + perlinFreq);

        // Recorded heights never drop below waterHeight: a column with intHeight 4 is stored as
        // 10. Block placement still uses intHeight itself.
        if (intHeight > chunk.maxHeight) {
            chunk.maxHeight = intHeight;

            if (intHeight < waterHeight) {
                chunk.maxHeight = (int)waterHeight;
            }
        }

        if (intHeight > chunk.BlockHeights[x - chunk.worldPos.x, z - chunk.worldPos.z]) {
            chunk.BlockHeights[x - chunk.worldPos.x, z - chunk.worldPos.z] = intHeight;

            if (intHeight < waterHeight) {
                chunk.BlockHeights[x - chunk.worldPos.x, z - chunk.worldPos.z] = (int)waterHeight;
            }
        }

        // Lava columns keep 0 here and never receive structures.
        float structurePerlin = 0f;

        if (!lava) {
            structurePerlin = GetNoise(x, z, _noiseSeed, structurePerlinFreq, structurePerlinAmplitude);
        }

        // The cell equal to intHeight gets the surface block, cells below it get filler, and the
        // cell at waterHeight gets water.
        for (int y = chunk.worldPos.y; y <= chunk.worldPos.y + intHeight; y++) {
            if (y == intHeight) {
                // Integer Random.Range excludes the upper bound, so band edges shift by -2 to 1
                // for each cell.
                int dirtSandOffset = UnityEngine.Random.Range(-2, 2);

                // Sand is tested before lava, but a lava column's surface is 21, so it reaches the
                // lava branch.
                if (y < perlinDesertFreq) {
                    SetBlock(x, y, z, new BlockSand(), chunk, true);
                } else if (lava) {
                    // A match on 9 in Random.Range(0, 30) turns about one lava surface cell in 30
                    // into smoke.
                    if (UnityEngine.Random.Range(0, 30) == 9) {
                        SetBlock(x, y, z, new BlockLavaSmoke(), chunk, true);
                    } else {
                        SetBlock(x, y, z, new BlockLava(), chunk, true);
                    }
                } else if (y < perlinSolidRockFreq + dirtSandOffset) {
                    SetBlock(x, y, z, new BlockGravelGrass(), chunk, true);
                } else if (y < perlinStoneFreq + dirtSandOffset) {
                    SetBlock(x, y, z, new BlockSnowGrass(), chunk, true);
                } else if (y < perlinDirtFreq + dirtSandOffset) {
                    SetBlock(x, y, z, new BlockGrass(), chunk, true);
                } else if (y < perlinGravelFreq + dirtSandOffset) {
                    SetBlock(x, y, z, new BlockSnowGrass(), chunk, true);
                } else {
                    SetBlock(x, y, z, new BlockSnow(), chunk, true);
                }

                float structureMaxWidth = 8f;
                float structureMaxWidthPine = 6f;
                float structureMaxHeight = 2f;

                structurePerlin = Mathf.Abs(structurePerlin);

                if (!lava) {
                    // Between y 9 and 35, noise below 6 calls GenerateTree with its last argument
                    // true, which picks Grass or Seaweed by height. Noise from 6 to 14 may grow a
                    // tree using noise minus 6, so a value of 10 selects width 4 of 8.
                    if (y < perlinDirtFreq && y > perlinDesertFreq) {
                        if (structurePerlin < structureMaxWidthPine) {
                            GenerateTree(x, y + 1, z, chunk, structureMaxWidthPine, structurePerlin, false, true);
                        } else if (structurePerlin <= (structureMaxWidth + structureMaxWidthPine)) {
                            // A second field sampled at frequency 0.9 limits these trees to cells
                            // where its value is at most 0.1.
                            float noise = GetNoiseFloat(x, z, _noiseSeed * 2, 0.90f, 1f);

                            if (noise <= 0.1f) {
                                GenerateTree(x, y + 1, z, chunk, structureMaxWidth, structurePerlin - structureMaxWidthPine);
                            }
                        }
                    } else if (y > perlinGravelFreq) {
                        if (structurePerlin < structureMaxHeight) {
                            GenerateTree(x, y + 1, z, chunk, structureMaxHeight, structurePerlin, true, false);
                        }
                    } else if (y < (waterHeight - 1) && structurePerlin < structureMaxWidthPine) {
                        GenerateTree(x, y + 1, z, chunk, structureMaxWidthPine, structurePerlin, false, true);
                    }
                }
            } else if (y < intHeight) {
                int dirtSandOffset = UnityEngine.Random.Range(-2, 2);

                if (y < perlinDesertFreq) {
                    SetBlock(x, y, z, new BlockSand(), chunk, false);
                } else if (lava) {
                    SetBlock(x, y, z, new BlockLava(), chunk, true);
                } else if (y < perlinSolidRockFreq + dirtSandOffset) {
                    SetBlock(x, y, z, new BlockGravel(), chunk, true);

                    float perlin = UnityEngine.Random.Range(0, 1000);
                } else if (y < perlinStoneFreq + dirtSandOffset) {
                    SetBlock(x, y, z, new BlockRockyEarth(), chunk, true);

                    float perlin = UnityEngine.Random.Range(0, 1000);
                } else if (y < perlinDirtFreq + dirtSandOffset) {
                    SetBlock(x, y, z, new Block(), chunk);
                } else if (y < perlinGravelFreq + dirtSandOffset) {
                    SetBlock(x, y, z, new BlockRockyEarth(), chunk);
                } else {
                    SetBlock(x, y, z, new BlockGravel(), chunk);
                }
            } else if (y == waterHeight) {
                SetBlock(x, y, z, new BlockWater(), chunk);
            } else {
                SetBlock(x, y, z, new BlockAir(), chunk);
            }
        }

        // Starts at world y 0 and fills only cells that are still empty, so it never replaces
        // terrain or structures. Cells up to 9 become air and 10 becomes water, which is how sea
        // appears above low columns.
        for (int y = 0; y <= waterHeight; y++) {
            if (y == waterHeight) {
                SetBlockNoCheck(x, y, z, new BlockWater(), chunk);
            } else {
                SetBlockNoCheck(x, y, z, new BlockAir(), chunk);
            }
        }

        return chunk;
    }

    /// <summary>
    /// Carves one random cave. It starts at a random cell, and each step clears a box before moving
    /// to AVWorm.RandomNextPos. Cells are written with modified true, so they replace existing
    /// blocks, and SetBlock drops any cell outside the chunk.
    /// </summary>
    public AVVoxel.Chunk GenerateWorm(AVVoxel.Chunk chunk) {
        float x = UnityEngine.Random.Range(chunk.worldPos.x, chunk.worldPos.x + AVVoxel.Chunk.chunkSizeX);
        float z = UnityEngine.Random.Range(chunk.worldPos.z, chunk.worldPos.z + AVVoxel.Chunk.chunkSizeZ);
        float y = UnityEngine.Random.Range(chunk.worldPos.y, chunk.worldPos.y + AVVoxel.Chunk.chunkSizeY);

        Vector3 wormPos = new Vector3(Mathf.FloorToInt(x), Mathf.FloorToInt(y), Mathf.FloorToInt(z));

        int wormLength = UnityEngine.Random.Range(minWormLength, maxWormLength);

        for (int i = 0; i < wormLength; i++) {
            // Integer Random.Range excludes 5, so each side of the box is 1 to 4 cells.
            int rBx = UnityEngine.Random.Range(1, 5);
            int rBy = UnityEngine.Random.Range(1, 5);
            int rBz = UnityEngine.Random.Range(1, 5);

            for (int xw = 0; xw < rBx; xw++) {
                for (int yw = 0; yw < rBy; yw++) {
                    for (int zw = 0; zw < rBz; zw++) {
                        // The bark and leaf test reads the cell being carved, so caves leave trees
                        // standing.
                        Block carved = chunk.GetBlock(Mathf.FloorToInt(wormPos.x + xw) - chunk.worldPos.x, Mathf.FloorToInt(wormPos.y + yw) - chunk.worldPos.y, Mathf.FloorToInt(wormPos.z + zw) - chunk.worldPos.z);

                        // Cells at local y 0, or at world y 0 and below, are left intact.
                        if (Mathf.FloorToInt(wormPos.y + yw) - chunk.worldPos.y > 0 
                            && !(carved is BlockBark) 
                            && !(carved is BlockLeaves) 
                            &&  wormPos.y + yw > 0
                        ) {
                            // A carved cell whose local y equals waterHeight becomes water instead
                            // of air.
                            if (Mathf.FloorToInt(wormPos.y + yw) - chunk.worldPos.y == waterHeight) {
                                SetBlock(
                                    Mathf.FloorToInt(wormPos.x + xw), 
                                    Mathf.FloorToInt(wormPos.y + yw), 
                                    Mathf.FloorToInt(wormPos.z + zw), 
                                    new BlockWater(), 
                                    chunk,
                                    true
                                );
                            } else {
                                SetBlock(
                                    Mathf.FloorToInt(wormPos.x + xw), 
                                    Mathf.FloorToInt(wormPos.y + yw), 
                                    Mathf.FloorToInt(wormPos.z + zw), 
                                    new BlockAir(), 
                                    chunk,
                                    true
                                );
                            }
                        }
                    }
                }
            }

            wormPos = AVWorm.RandomNextPos(wormPos);
        }

        return chunk;
    }

    /// <summary>
    /// True when a w by d footprint starting at local x and z lies wholly inside the chunk
    /// horizontally; y is converted but not tested. For a chunk 16 wide and w 5, x may run from 0
    /// to 11.
    /// </summary>
    public bool CheckFits(int w, int d, int x, int y, int z, AVVoxel.Chunk chunk) {
        x -= chunk.worldPos.x;
        y -= chunk.worldPos.y;
        z -= chunk.worldPos.z;

        return ((x >= 0 && x <= AVVoxel.Chunk.chunkSizeX - w) && (z >= 0 && !(z > AVVoxel.Chunk.chunkSizeZ - d)));
    }

    /// <summary>
    /// Picks a structure and stamps it with its base at y. The underwater flag selects Seaweed at
    /// or below waterHeight and Grass above it; otherwise pine chooses between PineTrees and Trees.
    /// The index is width over maxWidth scaled to the array, so width 4 of 8 with five Trees gives
    /// index 2. Leaves, bark and empty cells are shifted back by half the structure size; plant
    /// types are written unshifted. Structures wider than one cell are skipped unless CheckFits
    /// passes.
    /// </summary>
    public void GenerateTree(int x, int y, int z, AVVoxel.Chunk chunk, float maxWidth, float width, bool pine = false, bool underwater = false) {
        Structure structure;
        
        if (underwater) {
            if (y <= waterHeight) {
                int i = 0;
                
                // Only at or below y 7 does a 2 in 200 draw pick one of the last two Seaweed
                // entries; otherwise entry 0 is used.
                if (y <= (waterHeight - 3) && UnityEngine.Random.Range(0, 200) <= 1) {
                    if (UnityEngine.Random.Range(0, 2) == 0) {
                        i = Seaweed.Length - 1;
                    } else {
                        i = Seaweed.Length - 2;
                    }
                }
                
                structure = Seaweed[i];
            } else {
                // Grass scales over all entries but the last, which a 2 in 400 draw picks instead.
                int i = Mathf.RoundToInt((width / maxWidth) * (Grass.Length - 2));
                
                if (UnityEngine.Random.Range(0, 400) <= 1) {
                    i = Grass.Length - 1;
                }
                
                structure = Grass[i];
            }
        } else if (!pine) {
            int i = Mathf.RoundToInt((width / maxWidth) * (Trees.Length - 1));
            structure = Trees[i];
        } else {
            int p = Mathf.RoundToInt((width / maxWidth) * (PineTrees.Length - 1));
            structure = PineTrees[p];
        }

        int structureHalfWidth = structure.width / 2;
        int structureHalfDepth = structure.depth / 2;

        if (structure.width == 1 || CheckFits(structure.width, structure.depth, x - structureHalfWidth, y, z - structureHalfDepth, chunk)) {
            for (int yt = 0; yt < structure.height; yt++) {
                for (int xt = 0; xt < structure.width; xt++) {
                    for (int zt = 0; zt < structure.depth; zt++) {
                        int index = structure.CalcIndex(xt, yt, zt);

                        if (structure.voxels[index] != null) {
                            switch (structure.voxels[index].type) {
                                case BlockObj.BlockType.Leaves:
                                    SetBlock(x + xt - structureHalfWidth, y + yt, z + zt - structureHalfDepth, new BlockLeaves(), chunk, true);
                                    break;
                                case BlockObj.BlockType.Bark:
                                    SetBlock(x + xt - structureHalfWidth, y + yt, z + zt - structureHalfDepth, new BlockBark(), chunk, true);
                                    break;
                                case BlockObj.BlockType.GrassPlant:
                                    SetBlock(x + xt, y + yt, z + zt, new BlockCrabGrass(), chunk, true);
                                    break;
                                case BlockObj.BlockType.FlowerPlant:
                                    SetBlock(x + xt, y + yt, z + zt, new BlockFlower(), chunk, true);
                                    break;
                                case BlockObj.BlockType.Seaweed:
                                    SetBlock(x + xt, y + yt, z + zt, new BlockSeaweed(), chunk, true);
                                    break;
                                case BlockObj.BlockType.SeaweedSeahorse:
                                    SetBlock(x + xt, y + yt, z + zt, new BlockSeaweedSeahorse(), chunk, true);
                                    break;
                                case BlockObj.BlockType.SeaweedFish:
                                    SetBlock(x + xt, y + yt, z + zt, new BlockSeaweedFish(), chunk, true);
                                    break;
                                case BlockObj.BlockType.Fairy:
                                    SetBlock(x + xt, y + yt, z + zt, new BlockFairyFlower(), chunk, true);
                                    break;
                                default:
                                    break;
                            }
                            
                            // Every stamped cell raises maxHeight and the column's recorded
                            // height, so structures count toward the worm spawn test.
                            if (y + yt > chunk.maxHeight) {
                                chunk.maxHeight = y + yt;
                            }

                            if (y + yt > chunk.BlockHeights[x + xt - chunk.worldPos.x - structureHalfWidth, z + zt - chunk.worldPos.z - structureHalfDepth]) {
                               chunk.BlockHeights[x + xt - chunk.worldPos.x - structureHalfWidth, z + zt - chunk.worldPos.z - structureHalfDepth] = y + yt;
                            }
                        } else {
                            // Empty structure cells put air only into null cells, so they never
                            // erase terrain.
                            SetBlockIfNull(x + xt - structureHalfWidth, y + yt, z + zt - structureHalfDepth, new BlockAir(), chunk, true);

                            if (y + yt > chunk.maxHeight) {
                                chunk.maxHeight = y + yt;
                            }

                            if (y + yt > chunk.BlockHeights[x + xt - chunk.worldPos.x - structureHalfWidth, z + zt - chunk.worldPos.z - structureHalfDepth]) {
                                    chunk.BlockHeights[x + xt - chunk.worldPos.x - structureHalfWidth, z + zt - chunk.worldPos.z - structureHalfDepth] = y + yt;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Samples Unity Perlin noise at the seed-offset, frequency-scaled coordinates, multiplies by
    /// amp and floors the result. A sample of 0.5 with amp 20 gives 10.
    /// </summary>
    public static int GetNoise(int x, int z, int seed, float freq, float amp) {
        return Mathf.FloorToInt(Mathf.PerlinNoise((seed + x) * freq, (seed + z) * freq) * amp);
    }

    /// <summary>
    /// Same sample without flooring, for thresholds that need fractions.
    /// </summary>
    public static float GetNoiseFloat(int x, int z, int seed, float freq, float amp) {
        return Mathf.PerlinNoise((seed + x) * freq, (seed + z) * freq) * amp;
    }

    /// <summary>
    /// Converts world coordinates to chunk-local ones and drops cells outside the chunk. It writes
    /// only when modified is true or the cell is still null, so calls with modified false never
    /// overwrite. The chunk write itself always passes false.
    /// </summary>
    public static void SetBlock(int x, int y, int z, Block block, AVVoxel.Chunk chunk, bool modified = false) {
        x -= chunk.worldPos.x;
        y -= chunk.worldPos.y;
        z -= chunk.worldPos.z;

        if (AVVoxel.Chunk.InRangeX(x) && AVVoxel.Chunk.InRangeY(y) && AVVoxel.Chunk.InRangeZ(z)) {
            if (modified || chunk.blocks[x, y, z] == null) {
                chunk.SetBlock(x, y, z, block, false);
            }
        }
    }

    /// <summary>
    /// Targets the cell one below the given y and writes only where a block already exists.
    /// </summary>
    public static void SetBlockIfNotInAir(int x, int y, int z, Block block, AVVoxel.Chunk chunk, bool modified = false) {
        x -= chunk.worldPos.x;
        y -= chunk.worldPos.y;
        y--;
        z -= chunk.worldPos.z;

        if (AVVoxel.Chunk.InRangeX(x) && AVVoxel.Chunk.InRangeY(y) && AVVoxel.Chunk.InRangeZ(z)) {
            Debug.Log("NOT IN AIR 1");
            if (chunk.blocks[x, y, z] != null) {
                Debug.Log("NOT IN AIR 2");
                chunk.SetBlock(x, y, z, block, false);
            }
        }
    }

    /// <summary>
    /// Writes only into a null cell inside the chunk and always passes true to the chunk write.
    /// </summary>
    public static void SetBlockIfNull(int x, int y, int z, Block block, AVVoxel.Chunk chunk, bool modified = false) {
        x -= chunk.worldPos.x;
        y -= chunk.worldPos.y;
        z -= chunk.worldPos.z;

        if (AVVoxel.Chunk.InRangeX(x) && AVVoxel.Chunk.InRangeY(y) && AVVoxel.Chunk.InRangeZ(z) && chunk.blocks[x, y, z] == null) {
            chunk.SetBlock(x, y, z, block, true);
        }
    }

    /// <summary>
    /// Tests only the y range, so callers must pass x and z inside the chunk. Like SetBlockIfNull,
    /// it writes only into null cells.
    /// </summary>
    public static void SetBlockNoCheck(int x, int y, int z, Block block, AVVoxel.Chunk chunk, bool modified = false) {
        x -= chunk.worldPos.x;
        y -= chunk.worldPos.y;
        z -= chunk.worldPos.z;
        
        if (AVVoxel.Chunk.InRangeY(y) && chunk.blocks[x, y, z] == null) {
            chunk.SetBlock(x, y, z, block, false);
        }
    }
}
