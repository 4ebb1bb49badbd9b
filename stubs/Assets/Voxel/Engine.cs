// Replacement of the voxel engine asset's Engine: the world's settings, the block type table, the voxel grid maths
// (world position <-> chunk index <-> voxel index), the voxel raycast and the world's save.
using System.Collections;
using UnityEngine;

public class Engine : MonoBehaviour
{
    public static Engine Instance;

    public static int ChunkSideLength = 16;
    /// <summary>Size of one texture atlas tile in UV units.</summary>
    public static float TextureUnit = 0.125f;
    public static bool SendCameraLookEvents = true;
    public static bool SendCursorEvents = false;
    /// <summary>Chunks are spawned this many chunks around the Engine's position (x and z) ...</summary>
    public static int ChunkSpawnDistance = 2;
    /// <summary>... and on the chunk layers -HeightRange..HeightRange.</summary>
    public static int HeightRange = 1;
    /// <summary>The saved world's folder name under persistentDataPath/Worlds.</summary>
    public static string WorldName = "World";
    /// <summary>Seed of the terrain generators; kept with the saved world so unsaved chunks come back the same.</summary>
    public static int WorldSeed;
    /// <summary>Chunk files written per frame by SaveWorld.</summary>
    public static int MaxChunkSaves = 10;

    /// <summary>Block prefabs indexed by block id; each carries a Voxel and a VoxelEvents.</summary>
    public GameObject[] lBlocks;
    /// <summary>The chunk prefab: a Chunk, a TerrainGenerator, tag and layer "Chunk".</summary>
    public GameObject lChunkObject;
    /// <summary>Set when the world is spawned; the match clears it when the map counts as loaded.</summary>
    public bool MapIsLoading;

    // Block ids the game's rules name run up to 112 (GlobalVoxelEvents, ids 100-112).
    const int PlaceholderBlocks = 113;
    static GameObject[] placeholderBlocks;
    bool saving;

    void Awake()
    {
        Instance = this;
        ChunkManager.DestroyChunks();
        ChunkManager.DataReceivedCount = 0;
        if (lBlocks == null || lBlocks.Length == 0)
        {
            // The block prefabs are art assets: stand in blank ones. The old event sender (CameraEventsSenderOld)
            // sends its fire types to the block's VoxelEvents, which are the rules of DefaultVoxelEventsOld.
            if (placeholderBlocks == null || placeholderBlocks[0] == null)
            {
                placeholderBlocks = new GameObject[PlaceholderBlocks];
                for (int id = 0; id < PlaceholderBlocks; id++)
                {
                    placeholderBlocks[id] = EngineHost.Prefab("block_" + id);
                    placeholderBlocks[id].AddComponent<Voxel>();
                    placeholderBlocks[id].AddComponent<DefaultVoxelEventsOld>();
                }
            }
            lBlocks = placeholderBlocks;
        }
    }

    void Start()
    {
        if (!RemoteWorld)
            WorldSeed = ChunkDataFiles.LoadSeed(WorldSeed != 0 ? WorldSeed : Random.Range(1, 100000));
        SpawnWorld();
    }

    void SpawnWorld()
    {
        MapIsLoading = true;
        ChunkManager.SpawnChunks(transform.position);
    }

    /// <summary>Throws the spawned chunks away (unsaved edits with them) and spawns the world again from its saved
    /// files and the terrain generator.</summary>
    public void WipeWorld()
    {
        ChunkManager.DestroyChunks();
        SpawnWorld();
    }

    /// <summary>In a room the world is the master's; other players only receive it.</summary>
    internal static bool RemoteWorld
    {
        get { return PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient && PhotonServer.Instance != null; }
    }

    public static GameObject GetVoxelGameObject(ushort id)
    {
        if (Instance == null || Instance.lBlocks == null || id >= Instance.lBlocks.Length)
            return null;
        return Instance.lBlocks[id];
    }

    /// <summary>The block type of an id, or null when the table has none.</summary>
    public static Voxel GetVoxelType(ushort id)
    {
        GameObject block = GetVoxelGameObject(id);
        return block == null ? null : block.GetComponent<Voxel>();
    }

    /// <summary>The cell that holds a world position, or null when no chunk is spawned there.</summary>
    public static VoxelInfo PositionToVoxelInfo(Vector3 position)
    {
        int side = ChunkSideLength;
        int x = Mathf.FloorToInt(position.x + 0.5f), y = Mathf.FloorToInt(position.y + 0.5f), z = Mathf.FloorToInt(position.z + 0.5f);
        Index chunkIndex = new Index(Mathf.FloorToInt((float)x / side), Mathf.FloorToInt((float)y / side), Mathf.FloorToInt((float)z / side));
        Chunk chunk = ChunkManager.GetChunkComponent(chunkIndex);
        if (chunk == null)
            return null;
        return new VoxelInfo(new Index(x - chunkIndex.x * side, y - chunkIndex.y * side, z - chunkIndex.z * side), chunk);
    }

    /// <summary>World position of the cell's centre.</summary>
    public static Vector3 VoxelInfoToPosition(VoxelInfo voxelInfo)
    {
        return voxelInfo.chunk.VoxelIndexToPosition(voxelInfo.index);
    }

    /// <summary>The same cell with its index inside the chunk that owns it (an adjacentIndex may lie one past its
    /// chunk's edge); null for null or when that chunk is not spawned.</summary>
    internal static VoxelInfo Resolve(VoxelInfo voxelInfo)
    {
        if (voxelInfo == null || voxelInfo.chunk == null || voxelInfo.index == null)
            return null;
        return PositionToVoxelInfo(VoxelInfoToPosition(voxelInfo));
    }

    public static VoxelInfo VoxelRaycast(Ray ray, float range, bool ignoreTransparent = false)
    {
        return VoxelRaycast(ray.origin, ray.direction, range, ignoreTransparent);
    }

    /// <summary>Walks the ray cell by cell through the grid; returns the first cell holding a block (passing through
    /// transparent ones when ignoreTransparent), with adjacentIndex the cell the ray came from, or null.</summary>
    public static VoxelInfo VoxelRaycast(Vector3 origin, Vector3 direction, float range, bool ignoreTransparent)
    {
        if (direction == Vector3.zero)
            return null;
        direction = direction.normalized;
        float[] o = { origin.x + 0.5f, origin.y + 0.5f, origin.z + 0.5f };
        float[] dir = { direction.x, direction.y, direction.z };
        int[] cell = new int[3], step = new int[3];
        float[] tMax = new float[3], tDelta = new float[3];
        for (int a = 0; a < 3; a++)
        {
            cell[a] = Mathf.FloorToInt(o[a]);
            step[a] = dir[a] > 0 ? 1 : dir[a] < 0 ? -1 : 0;
            tDelta[a] = step[a] == 0 ? float.PositiveInfinity : 1f / Mathf.Abs(dir[a]);
            float frac = o[a] - cell[a];
            tMax[a] = step[a] > 0 ? (1 - frac) * tDelta[a] : step[a] < 0 ? frac * tDelta[a] : float.PositiveInfinity;
        }
        Vector3 previous = new Vector3(cell[0], cell[1], cell[2]);
        for (float t = 0; t <= range; )
        {
            Vector3 current = new Vector3(cell[0], cell[1], cell[2]);
            VoxelInfo info = PositionToVoxelInfo(current);
            if (info != null)
            {
                ushort id = info.GetVoxel();
                Voxel type = GetVoxelType(id);
                if (id != 0 && !(ignoreTransparent && type != null && type.VTransparency != Voxel.Transparency.solid))
                {
                    Vector3 adjacent = previous - info.chunk.transform.position;
                    info.adjacentIndex = new Index(Mathf.RoundToInt(adjacent.x), Mathf.RoundToInt(adjacent.y), Mathf.RoundToInt(adjacent.z));
                    return info;
                }
            }
            previous = current;
            int axis = tMax[0] < tMax[1] ? (tMax[0] < tMax[2] ? 0 : 2) : (tMax[1] < tMax[2] ? 1 : 2);
            t = tMax[axis];
            cell[axis] += step[axis];
            tMax[axis] += tDelta[axis];
        }
        return null;
    }

    /// <summary>Saves the edited chunks over the next frames, MaxChunkSaves a frame.</summary>
    public static void SaveWorld()
    {
        if (Instance != null && !RemoteWorld && !Instance.saving)
            Instance.StartCoroutine(Instance.SaveChunks(MaxChunkSaves));
    }

    /// <summary>Saves the edited chunks now.</summary>
    public static void SaveWorldInstant()
    {
        if (Instance != null && !RemoteWorld)
        {
            IEnumerator all = Instance.SaveChunks(int.MaxValue);
            while (all.MoveNext()) { }
        }
    }

    IEnumerator SaveChunks(int perFrame)
    {
        saving = true;
        int saved = 0;
        foreach (Chunk chunk in ChunkManager.SpawnedChunks())
        {
            if (chunk == null || !chunk.Edited)
                continue;
            ChunkDataFiles.SaveData(chunk);
            if (++saved % perFrame == 0)
                yield return null;
        }
        saving = false;
        Debug.Log("World saved: " + saved + " chunks");
    }
}
