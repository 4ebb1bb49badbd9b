/*
 * A voxel is solid when the large noise, shifted by seed, exceeds its world height and also that
 * height plus the small noise. Solid voxels are first written as type 2. Any voxel whose next
 * height up also passes the same test is overwritten with type 1, so type 2 remains only where the
 * column's surface line falls.
 */
using UnityEngine;

/// <summary>
/// A terrain generator that generates terrain similar to Minecraft's.
/// </summary>
public class ExampleTerrainGenerator : TerrainGenerator
{
    public override void GenerateVoxelData()
    {
        int cy = chunk.ChunkIndex.y;
        int chunkSideLength = Engine.ChunkSideLength;

        int rand = UnityEngine.Random.Range(0, 10);

        //Basic loop to loop through the 3 axes
        for (int x = 0; x < chunkSideLength; x++)
        {
            for (int y = 0; y < chunkSideLength; y++)
            {
                for (int z = 0; z < chunkSideLength; z++)
                {
                    Vector3 p = chunk.VoxelIndexToPosition(x, y, z);
                    p = new Vector3(p.x + seed, p.y, p.z + seed);

                    //Achieving hills easily with 2d noise
                    float noiseValBig = Mathf.PerlinNoise(p.x * 0.01f, p.z * 0.01f) * 70.1f;
                    float noiseValSmall = Mathf.PerlinNoise(p.x * 0.085f, p.z * 0.085f) * 9.1f;
                    // For example, with a side length of 16, chunk y index 2 and local y 5 give a
                    // height of 37.
                    int topOfTerrain = y + chunkSideLength * cy;
                    if (noiseValBig > topOfTerrain && noiseValBig > noiseValSmall + topOfTerrain)
                    {
                        chunk.SetVoxelSimple(x, y, z, 2);
                    }

                    topOfTerrain++;

                    if (noiseValBig > topOfTerrain && noiseValBig > noiseValSmall + topOfTerrain)
                    {
                        chunk.SetVoxelSimple(x, y, z, 1);
                    }

                    if (rand == 1)
                    {
                    }
                }
            }
        }
    }
}
