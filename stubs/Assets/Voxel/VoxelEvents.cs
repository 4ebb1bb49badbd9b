// Replacement of the voxel engine asset's VoxelEvents: the per-block-type event component on the block prefabs
// (Engine.lBlocks); the game's DefaultVoxelEvents(Old) override these. The base does nothing.
using UnityEngine;

public class VoxelEvents : MonoBehaviour
{
    public virtual void OnMouseDown(int mouseButton, VoxelInfo voxelInfo) { }
    public virtual void OnMouseUp(int mouseButton, VoxelInfo voxelInfo) { }
    public virtual void OnMouseHold(int mouseButton, VoxelInfo voxelInfo) { }
    public virtual void OnLook(VoxelInfo voxelInfo) { }
    public virtual void OnBlockHit(VoxelInfo voxelInfo) { }
    /// <summary>Raised by Voxel.PlaceBlock on the placed block's type.</summary>
    public virtual void OnBlockPlace(VoxelInfo voxelInfo) { }
    /// <summary>Raised by Voxel.DestroyBlock on the removed block's type, before the cell is cleared.</summary>
    public virtual void OnBlockDestroy(VoxelInfo voxelInfo) { }
    /// <summary>Raised when a character moved by CharacterMotor or vp_FPController gets inside a block.</summary>
    public virtual void OnBlockEnter(GameObject enteringObject, VoxelInfo voxelInfo) { }
}
