// Replacement of the voxel engine asset's ChunkDataFiles: run-length string form of a chunk's voxels (used on the
// network and on disk) and the world's chunk files under Application.persistentDataPath/Worlds/<Engine.WorldName>.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

public static class ChunkDataFiles
{
    /// <summary>The chunk's voxels as pairs of chars: block id, then how many cells in a row hold it.</summary>
    public static string CompressData(Chunk chunk)
    {
        ushort[] data = chunk.VoxelData;
        StringBuilder sb = new StringBuilder();
        int i = 0;
        while (i < data.Length)
        {
            ushort value = data[i];
            int run = 1;
            while (i + run < data.Length && data[i + run] == value && run < ushort.MaxValue)
                run++;
            sb.Append((char)value).Append((char)run);
            i += run;
        }
        return sb.ToString();
    }

    /// <summary>Replaces the chunk's voxels with those of a CompressData string.</summary>
    public static void DecompressData(Chunk chunk, string data)
    {
        ushort[] voxels = chunk.VoxelData;
        int i = 0;
        for (int p = 0; p + 1 < data.Length; p += 2)
            for (int n = data[p + 1]; n > 0 && i < voxels.Length; n--)
                voxels[i++] = data[p];
        Array.Clear(voxels, i, voxels.Length - i);
        chunk.DataChanged();
    }

    internal static string WorldPath
    {
        get { return Path.Combine(Application.persistentDataPath, "Worlds", Engine.WorldName); }
    }

    static string SeedPath
    {
        get { return Path.Combine(WorldPath, "seed"); }
    }

    /// <summary>The saved world's seed, or the given one when the world has not been saved.</summary>
    internal static int LoadSeed(int seedIfNew)
    {
        int seed;
        return File.Exists(SeedPath) && int.TryParse(File.ReadAllText(SeedPath), out seed) ? seed : seedIfNew;
    }

    static string ChunkPath(Index index)
    {
        return Path.Combine(WorldPath, index.x + "_" + index.y + "_" + index.z + ".chunk");
    }

    /// <summary>Loads the chunk's saved voxels; false when the world has no file for it.</summary>
    public static bool LoadData(Chunk chunk)
    {
        string path = ChunkPath(chunk.ChunkIndex);
        if (!File.Exists(path))
            return false;
        DecompressData(chunk, new string(MemoryMarshal.Cast<byte, char>(File.ReadAllBytes(path))));
        return true;
    }

    /// <summary>Writes the chunk's voxels to its file (the chars' raw UTF-16 bytes, as they go on the network).</summary>
    public static void SaveData(Chunk chunk)
    {
        Directory.CreateDirectory(WorldPath);
        if (!File.Exists(SeedPath))
            File.WriteAllText(SeedPath, Engine.WorldSeed.ToString());
        File.WriteAllBytes(ChunkPath(chunk.ChunkIndex), MemoryMarshal.AsBytes(CompressData(chunk).AsSpan()).ToArray());
        chunk.Edited = false;
    }
}
