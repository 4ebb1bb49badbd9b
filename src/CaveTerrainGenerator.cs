/*
 * Fills a chunk with hills from two layers of 2D Perlin noise, sampled at each voxel's world x and
 * z shifted by seed. A voxel becomes solid when the large noise is above both its world height and
 * that height plus the small noise. Its first type depends on the chunk's world y: 21 at 30 or
 * more, 16 at 0 or less, 6 otherwise. A second test, one voxel higher, overwrites voxels whose
 * next height still passes.
 */
using UnityEngine;

public class CaveTerrainGenerator : TerrainGenerator
{
    public override void GenerateVoxelData()
    {
        int cy = chunk.ChunkIndex.y;
        int chunkSideLength = Engine.ChunkSideLength;
        int rand = UnityEngine.Random.Range(0, 50);

        //Basic loop to loop through the 3 axes
        for (int x = 0; x < chunkSideLength; x++)
        {
            for (int y = 0; y < chunkSideLength; y++)
            {
                for (int z = 0; z < chunkSideLength; z++)
                {
                    int rand2 = UnityEngine.Random.Range(0, 500);

                    Vector3 p = chunk.VoxelIndexToPosition(x, y, z);
                    p = new Vector3(p.x + seed, p.y, p.z + seed);

                    //Achieving hills easily with 2d noise
                    float noiseValBig = Mathf.PerlinNoise(p.x * 0.01f, p.z * 0.01f) * 70.1f;
                    float noiseValSmall = Mathf.PerlinNoise(p.x * 0.085f, p.z * 0.085f) * 9.1f;
                    // World height of this voxel is the chunk's y index times the side length,
                    // plus the local y.
                    int topOfTerrain = y + chunkSideLength * cy;
                    if (noiseValBig > topOfTerrain && noiseValBig > noiseValSmall + topOfTerrain)
                    {
                        if (chunk.transform.position.y >= 30)
                        {
                            chunk.SetVoxelSimple(x, y, z, 21);
                        }
                       else if (chunk.transform.position.y <= 0)
                        {
                            chunk.SetVoxelSimple(x, y, z, 16);
                        }
                        else
                        {
                            if (chunk.Empty)
                            {
                                chunk.SetVoxelSimple(x, y, z, 6);

                            }
                            else
                            {
                                chunk.SetVoxelSimple(x, y, z, 6);
                            }
                            
                        }
                      

                    }

                   

                    topOfTerrain++;

                    // Example with big noise 40 and small noise 5. At height 30 both tests pass,
                    // and the voxel ends as 1, or 16 when the chunk is at or below 0. At height 34
                    // the second test fails, since 40 > 40 is false, so the first type stays.
                    if (noiseValBig > topOfTerrain && noiseValBig > noiseValSmall + topOfTerrain)
                    {
                        if (chunk.transform.position.y <= 0)
                        {
                            chunk.SetVoxelSimple(x, y, z, 16);
                        }
                        else
                        {
                            chunk.SetVoxelSimple(x, y, z, 1);
                        }
                    }

                    if (rand2 == 1)
                    {
                    }
                }
            }
        }
    }
}
