// Replacement of the voxel engine asset's Chunk: a cube of Engine.ChunkSideLength^3 voxel ids (ushort); no mesh is built here.
using UnityEngine;

public class Chunk : MonoBehaviour
{
    public Index ChunkIndex;
    public ushort[] VoxelData;
    public int SideLength;
    /// <summary>The voxel data is complete (generated, loaded or received from the master).</summary>
    public bool VoxelsDone;
    /// <summary>Changed by SetVoxel since it was last saved.</summary>
    public bool Edited;

    int solidCount;

    /// <summary>The chunk holds no block.</summary>
    public bool Empty { get { return solidCount == 0; } }

    internal void Init(Index chunkIndex)
    {
        ChunkIndex = chunkIndex;
        SideLength = Engine.ChunkSideLength;
        VoxelData = new ushort[SideLength * SideLength * SideLength];
        solidCount = 0;
        VoxelsDone = false;
        Edited = false;
    }

    bool Inside(int x, int y, int z)
    {
        return x >= 0 && y >= 0 && z >= 0 && x < SideLength && y < SideLength && z < SideLength;
    }

    int Offset(int x, int y, int z)
    {
        return (z * SideLength + y) * SideLength + x;
    }

    /// <summary>Reads a cell; indices outside this chunk read the neighbouring chunk (0 when it is not spawned).</summary>
    public ushort GetVoxel(int x, int y, int z)
    {
        if (Inside(x, y, z))
            return VoxelData[Offset(x, y, z)];
        VoxelInfo info = Engine.PositionToVoxelInfo(VoxelIndexToPosition(x, y, z));
        return info == null ? (ushort)0 : info.GetVoxel();
    }

    public ushort GetVoxel(Index index)
    {
        return GetVoxel(index.x, index.y, index.z);
    }

    /// <summary>Writes a cell and marks the chunk edited; indices outside this chunk write the neighbouring chunk
    /// when it is spawned. updateMesh is accepted for the callers: no mesh exists to rebuild.</summary>
    public void SetVoxel(int x, int y, int z, ushort data, bool updateMesh = false)
    {
        if (!Inside(x, y, z))
        {
            VoxelInfo info = Engine.PositionToVoxelInfo(VoxelIndexToPosition(x, y, z));
            if (info != null)
                info.chunk.SetVoxel(info.index, data, updateMesh);
            return;
        }
        SetVoxelSimple(x, y, z, data);
        Edited = true;
    }

    public void SetVoxel(Index index, ushort data, bool updateMesh = false)
    {
        SetVoxel(index.x, index.y, index.z, data, updateMesh);
    }

    /// <summary>Raw write used by terrain generation: no neighbour forwarding, not marked as an edit.</summary>
    public void SetVoxelSimple(int x, int y, int z, ushort data)
    {
        if (!Inside(x, y, z))
            return;
        int i = Offset(x, y, z);
        if (VoxelData[i] == 0 && data != 0) solidCount++;
        else if (VoxelData[i] != 0 && data == 0) solidCount--;
        VoxelData[i] = data;
    }

    /// <summary>Recounts the blocks after VoxelData was replaced as a whole.</summary>
    internal void DataChanged()
    {
        solidCount = 0;
        foreach (ushort v in VoxelData)
            if (v != 0) solidCount++;
    }

    /// <summary>World position of the centre of a cell (cells are unit cubes centred on integer coordinates).</summary>
    public Vector3 VoxelIndexToPosition(int x, int y, int z)
    {
        return transform.position + new Vector3(x, y, z);
    }

    public Vector3 VoxelIndexToPosition(Index index)
    {
        return VoxelIndexToPosition(index.x, index.y, index.z);
    }
}
