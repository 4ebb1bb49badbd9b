// Replacement of the voxel engine asset's Voxel: the block type component on each block prefab (Engine.lBlocks[id]) and
// the static place/change/destroy API. In a Photon room the edit also goes to every player through PhotonServer.
using UnityEngine;

public class Voxel : MonoBehaviour
{
    public enum Transparency { solid, semiTransparent, transparent }
    public enum ColliderType { cube, mesh, none }

    /// <summary>Atlas tile (column, row) of each face, in units of Engine.TextureUnit.</summary>
    public Vector2[] VTexture = new Vector2[6];
    /// <summary>Transparent blocks are passed through by Engine.VoxelRaycast(..., ignoreTransparent: true).</summary>
    public Transparency VTransparency = Transparency.solid;
    /// <summary>Blocks with no collider do not hold up the characters moved by the first-person kit.</summary>
    public ColliderType VColliderType = ColliderType.cube;

    public static void DestroyBlock(VoxelInfo voxelInfo)
    {
        voxelInfo = Engine.Resolve(voxelInfo);
        if (voxelInfo == null)
            return;
        VoxelEvents events = Events(voxelInfo.GetVoxel());
        if (events != null)
            events.OnBlockDestroy(voxelInfo);
        Write(voxelInfo, 0);
    }

    public static void PlaceBlock(VoxelInfo voxelInfo, ushort data)
    {
        voxelInfo = Engine.Resolve(voxelInfo);
        if (voxelInfo == null)
            return;
        Write(voxelInfo, data);
        VoxelEvents events = Events(data);
        if (events != null)
            events.OnBlockPlace(voxelInfo);
    }

    /// <summary>Swaps the block for another id (a damage stage) without raising place or destroy events.</summary>
    public static void ChangeBlock(VoxelInfo voxelInfo, ushort data)
    {
        voxelInfo = Engine.Resolve(voxelInfo);
        if (voxelInfo != null)
            Write(voxelInfo, data);
    }

    internal static VoxelEvents Events(ushort id)
    {
        GameObject prefab = Engine.GetVoxelGameObject(id);
        return prefab == null ? null : prefab.GetComponent<VoxelEvents>();
    }

    static void Write(VoxelInfo voxelInfo, ushort data)
    {
        voxelInfo.chunk.SetVoxel(voxelInfo.index, data, true);
        if (PhotonNetwork.inRoom && PhotonServer.Instance != null)
        {
            if (data == 0)
                PhotonServer.Instance.DestroyBlock(voxelInfo);
            else
                PhotonServer.Instance.PlaceBlock(voxelInfo, data);
        }
    }
}
