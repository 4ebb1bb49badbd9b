/*
 * Carves a hollow into a chunk across the nine layers from y−8 to y. It clears the inside to type
 * 0 and scatters type 5 along the walls and floor at randomly shifted cells.
 */
using UnityEngine;

public class CaveGenerator : MonoBehaviour
{
    public static void CreateCave(int y, Chunk chunk)
    {
        Debug.Log("Create cave");

        for (int i = y - 8; i <= y; i++)
        {
            // The low bound uses integer division, so for i = 10 the layer runs from −2 to 10,
            // which is 13 cells each way.
            for (int z = -Mathf.Abs(i / 4); z <= Mathf.Abs(i); z++)
            {
                for (int x = -Mathf.Abs(i / 4); x <= Mathf.Abs(i); x++)
                {
                    if (i == (y - 8))
                    {
                        // Random.Range with int bounds excludes the top, so each offset is −1, 0
                        // or +1.
                        chunk.SetVoxel(UnityEngine.Random.Range(z - 1, z + 2), UnityEngine.Random.Range(i, i + 2), UnityEngine.Random.Range(x - 1, x + 2), 5);
                    }
                    else if (z == -Mathf.Abs(i / 4) || z == Mathf.Abs(i) || x == Mathf.Abs(i) || x == -Mathf.Abs(i / 4))
                    {                        
                        chunk.SetVoxel(UnityEngine.Random.Range(z - 1, z + 2), i, UnityEngine.Random.Range(x - 1, x + 2), 5);
                    }
                    else
                    {
                        chunk.SetVoxel(z, i, x, 0);
                    }
                }
            }
        }
    }
}
