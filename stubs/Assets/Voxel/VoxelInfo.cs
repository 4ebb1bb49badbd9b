// Replacement of the voxel engine asset's VoxelInfo: one voxel cell (its index in a chunk), the chunk, and the empty cell on the face a ray entered by.
public class VoxelInfo
{
    public Index index;
    public Index adjacentIndex;
    public Chunk chunk;

    public VoxelInfo(Index index, Chunk chunk)
    {
        this.index = index;
        this.chunk = chunk;
    }

    public VoxelInfo(Index index, Index adjacentIndex, Chunk chunk)
    {
        this.index = index;
        this.adjacentIndex = adjacentIndex;
        this.chunk = chunk;
    }

    /// <summary>The block id in the cell; 0 is air.</summary>
    public ushort GetVoxel()
    {
        return chunk.GetVoxel(index);
    }

    /// <summary>True when one of the six neighbouring cells holds a block; its index (relative to this chunk) is returned.</summary>
    public bool FindAdjacent(out Index adjacent)
    {
        int[] d = { 1, 0, 0, -1, 0, 0, 0, 1, 0, 0, -1, 0, 0, 0, 1, 0, 0, -1 };
        for (int i = 0; i < d.Length; i += 3)
        {
            Index n = new Index(index.x + d[i], index.y + d[i + 1], index.z + d[i + 2]);
            if (chunk.GetVoxel(n) != 0)
            {
                adjacent = n;
                return true;
            }
        }
        adjacent = null;
        return false;
    }
}
