using UnityEngine;

/// <summary>
/// Default block interaction: left click removes, right click places, looking shows a preview, and
/// entering a block lifts the player.
/// </summary>
public class DefaultVoxelEvents : VoxelEvents
{
    
    public override void OnMouseDown(int mouseButton, VoxelInfo voxelInfo)
    {
        Debug.Log("Pressed " + mouseButton);
        //If the user pressed the left mouse button, delete the block.
        if (mouseButton == 0)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        //If the user pressed the right mouse button, place a block on the block that was pressed.
        else if (mouseButton == 1)
        {
            Inventory inventory = Inventory.Instance.gameObject.GetComponent<Inventory>();
            // Only held items 28 or 33 can be placed. The id is copied before the reduction
            // because the selection may change once the stack is used up.
            if (inventory.SelectedItem == 28 || inventory.SelectedItem == 33)
            {
                ushort item = inventory.SelectedItem;
                // Placement only happens if one unit was actually taken from the inventory.
                if (inventory.ReduceInventoryItem(inventory.SelectedItem, 1) )
                {
                    // The new block goes in the cell next to the face that was clicked, not into
                    // the clicked cell.
                    VoxelInfo adjacent = new VoxelInfo(voxelInfo.adjacentIndex, voxelInfo.chunk);
                    Voxel.PlaceBlock(adjacent, item);
                }
            }
        }
    }
    
    
    
    public override void OnLook(VoxelInfo voxelInfo)
    {
        // The preview is shown only while the hand is empty.
        if (PlayerAnimation.Instance.EmptyHandGO.activeSelf == true)//если рука свободна
        {
            GameObject selectedBlock = SelectedBlockInst.Instance.gameObject;
            if (selectedBlock != null)//если видим блок для постройки
            {
                Ray ray;
                float maxDistance = 0;
                ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));
                maxDistance = 5f;

                // Voxel ray along the screen-centre ray, with a range of 2000. Only its index is
                // used for snapping.
                VoxelInfo raycastInfo = Engine.VoxelRaycast(ray, 2000);

                RaycastHit hit;
                if ((Physics.Raycast(ray, out hit, maxDistance)))//проверяем цель курсора
                {
                   // Within 5 units, the preview snaps to the hit voxel pushed out one unit along
                   // the surface normal, which is the cell a block would be placed in.
                   selectedBlock.transform.position = voxelInfo.chunk.VoxelIndexToPosition(raycastInfo.index) + hit.normal;
                }
                else//если не курсором
                {
                    // With no hit in range, the preview floats one unit in front of the camera.
                    selectedBlock.transform.position = ray.origin + ray.direction;
                }

                    selectedBlock.GetComponent<Renderer>().enabled = true;
                    selectedBlock.transform.rotation = voxelInfo.chunk.transform.rotation;
            }
        }
    }

    

    public override void OnBlockPlace(VoxelInfo voxelInfo)
    {

    }

    public override void OnBlockDestroy(VoxelInfo voxelInfo)
    {
        //By checking the index of the voxel directly above this one, we can know if that voxel is grass or not. If it is grass, we delete it.
        Index aboveIndex = new Index(voxelInfo.index.x, voxelInfo.index.y + 1, voxelInfo.index.z);
        // Voxel 8 above a removed block is cleared so it is not left floating.
        if (voxelInfo.chunk.GetVoxel(aboveIndex) == 8)
        {
            voxelInfo.chunk.SetVoxel(aboveIndex, 0);
        }
    }

    public override void OnBlockEnter(GameObject enteringObject, VoxelInfo voxelInfo)
    {
        Debug.Log("OnBlockEnter");
        //Teleport the avatar to 1 above where he is
        CharacterController controller = enteringObject.GetComponent<CharacterController>();

        if (controller != null)
        {
           Vector3 position = voxelInfo.chunk.VoxelIndexToPosition(voxelInfo.index);
            Debug.DrawLine(controller.transform.position, position, Color.red, 10);
            Debug.DrawLine(position, position + Vector3.up, Color.yellow, 10);
            // Lifting the controller one unit out of the block keeps it from getting stuck inside
            // solid voxels.
            controller.transform.position = position + Vector3.up;
        }
    }
}
