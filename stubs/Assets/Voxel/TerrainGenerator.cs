// Replacement of the voxel engine asset's TerrainGenerator: base of the game's generators, which sit on the chunk prefab
// and fill a new chunk's voxels in GenerateVoxelData.
using UnityEngine;

public abstract class TerrainGenerator : MonoBehaviour
{
    protected Chunk chunk;
    /// <summary>The world's seed (Engine.WorldSeed), an offset the noise generators add to x and z.</summary>
    protected int seed;

    /// <summary>Called by ChunkManager once for each new chunk that has no saved data.</summary>
    public void InitializeGenerator()
    {
        chunk = GetComponent<Chunk>();
        seed = Engine.WorldSeed;
        GenerateVoxelData();
    }

    public abstract void GenerateVoxelData();
}
