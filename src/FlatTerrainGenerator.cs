/*
 * Generates a flat world: each voxel whose world height, y plus side length times chunk index, is
 * below 8 gets block id 38.
 */
using UnityEngine;

public class FlatTerrainGenerator: TerrainGenerator
{
	public override void GenerateVoxelData()
	{
		int cy = chunk.ChunkIndex.y;
		int chunkSideLength = Engine.ChunkSideLength;
		for(int x = 0; x < chunkSideLength; x++)
		{
			for(int y = 0; y < chunkSideLength; y++)
			{
				for(int z = 0; z < chunkSideLength; z++)
				{
					int worldVoxelPosition_Y = y + chunkSideLength * cy;
					
					if(worldVoxelPosition_Y < 8)
					{
						chunk.SetVoxelSimple(x, y, z, 38);
					}
				}
			}
		}
	}
}
