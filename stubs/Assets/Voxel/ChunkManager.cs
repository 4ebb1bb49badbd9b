// Replacement of the voxel engine asset's ChunkManager: the registry of spawned chunks, spawning around a point, and the
// chunk data a non-master player asks of the room's master.
using System.Collections.Generic;
using UnityEngine;

public static class ChunkManager
{
    static readonly Dictionary<Index, Chunk> chunks = new Dictionary<Index, Chunk>();

    /// <summary>Chunks whose data has arrived from the master (PhotonClient.ReceiveVoxelData counts them).</summary>
    public static int DataReceivedCount;

    public static GameObject GetChunk(int x, int y, int z)
    {
        Chunk c = GetChunkComponent(new Index(x, y, z));
        return c == null ? null : c.gameObject;
    }

    internal static Chunk GetChunkComponent(Index index)
    {
        Chunk c;
        if (!chunks.TryGetValue(index, out c))
            return null;
        if (c == null)
            chunks.Remove(index);   // destroyed with its scene
        return c;
    }

    /// <summary>Returns the chunk at a chunk index, creating it first: from Engine.lChunkObject (the chunk prefab), its
    /// voxels loaded from the saved world or made by the prefab's TerrainGenerator. A player who is in a room but not
    /// its master asks the master for the data instead (it arrives through ReceiveVoxelData).</summary>
    public static GameObject SpawnChunk(int x, int y, int z)
    {
        GameObject existing = GetChunk(x, y, z);
        if (existing != null)
            return existing;

        Index index = new Index(x, y, z);
        Vector3 position = new Vector3(x, y, z) * Engine.ChunkSideLength;
        GameObject prefab = Engine.Instance != null ? Engine.Instance.lChunkObject : null;
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab, position, Quaternion.identity) : new GameObject();
        go.transform.position = position;
        go.name = "Chunk " + index;
        go.tag = "Chunk";
        go.layer = Mathf.Max(0, LayerMask.NameToLayer("Chunk"));
        go.SetActive(true);
        Chunk chunk = go.GetComponent<Chunk>();
        if (chunk == null)
            chunk = go.AddComponent<Chunk>();
        if (go.GetComponent<ChunkCollider>() == null)
            go.AddComponent<ChunkCollider>();
        chunk.Init(index);
        chunks[index] = chunk;

        if (Engine.RemoteWorld)
        {
            PhotonServer.Instance.GetComponent<PhotonView>().RPC("SendVoxelData", PhotonTargets.MasterClient, PhotonNetwork.player, x, y, z);
            return go;
        }
        if (!ChunkDataFiles.LoadData(chunk))
        {
            TerrainGenerator generator = go.GetComponent<TerrainGenerator>();
            if (generator != null)
                generator.InitializeGenerator();
        }
        chunk.VoxelsDone = true;
        return go;
    }

    /// <summary>Spawns every chunk within Engine.ChunkSpawnDistance (x and z) of a world position, on the chunk
    /// layers -Engine.HeightRange..Engine.HeightRange.</summary>
    public static void SpawnChunks(Vector3 position)
    {
        int side = Engine.ChunkSideLength;
        int cx = Mathf.FloorToInt((position.x + 0.5f) / side);
        int cz = Mathf.FloorToInt((position.z + 0.5f) / side);
        int d = Engine.ChunkSpawnDistance;
        for (int x = cx - d; x <= cx + d; x++)
            for (int z = cz - d; z <= cz + d; z++)
                for (int y = -Engine.HeightRange; y <= Engine.HeightRange; y++)
                    SpawnChunk(x, y, z);
    }

    internal static List<Chunk> SpawnedChunks()
    {
        List<Chunk> list = new List<Chunk>();
        foreach (Chunk c in chunks.Values)
            if (c != null)
                list.Add(c);
        return list;
    }

    /// <summary>Destroys every spawned chunk and forgets them.</summary>
    internal static void DestroyChunks()
    {
        foreach (Chunk c in SpawnedChunks())
            Object.Destroy(c.gameObject);
        chunks.Clear();
    }
}
