/*
 * Maps mouse-button codes on a targeted voxel to destroy, change or place actions, and reacts to
 * look, place, destroy and enter events from the voxel engine. OnMouseDown and the static
 * MouseDown have the same button branches. Only the instance version also keeps voxel 78, and only
 * it destroys ids 100 to 112 on button 2. Placing a block draws from the Inventory singleton.
 * OnLook moves the SelectedBlockInst object to follow a ray from the screen centre.
 */
using UnityEngine;

public class DefaultVoxelEventsOld : VoxelEvents {

    public DefaultVoxelEventsOld()
    {
    }

	/// <summary>
	/// Each button code runs one branch, and codes without a branch do nothing. Within a branch the
	/// current voxel id is read once, and the first test that matches decides the action.
	/// </summary>
	public override void OnMouseDown(int mouseButton, VoxelInfo voxelInfo)
    {
        // Button 2 destroys only ids 100 to 112. Ids 38, 33 and 28, and every other id outside
        // that range, are left unchanged.
        if (mouseButton == 2)
        { 
            ushort voxel = voxelInfo.GetVoxel();

            if (voxel == 38 || voxel == 33 || voxel == 28)
                return;

            if (voxel >= 100 && voxel <= 112)
            {
                Voxel.DestroyBlock(voxelInfo);
                return;
            }
         }
        else if (mouseButton == 5)
        {
            // Button 5 destroys any voxel except 38 and 78, which are kept.
            ushort voxel = voxelInfo.GetVoxel();
            if (voxel == 38 || voxel == 78)
                return;
 
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (mouseButton == 6)
        {
            // Buttons 6 and 8 share this rule: 28 becomes 32, 33 becomes 37, 38 and 78 stay, and
            // anything else is destroyed. Button 7 treats 28 and 33 differently.
            ushort voxel = voxelInfo.GetVoxel();
            if (voxel == 28)
                Voxel.ChangeBlock(voxelInfo, 32);
            else if (voxel == 33)
                Voxel.ChangeBlock(voxelInfo, 37);
            else if (voxel == 38 || voxel == 78)
                return;
            else
                Voxel.DestroyBlock(voxelInfo);
        }
        else if (mouseButton == 7)
        {
            // Button 7 steps a voxel along a fixed chain and destroys it at the end. For example,
            // 11 turns into 12, then 13, then 14, and a press on 14 destroys it, so four presses
            // remove the block. The same pattern starts at 16, 23, 28, 33, 41, 46, 51, 56, 63, 68
            // and 73. Ids 1, 6, 21, 39, 61, 62 and 100 to 112 are destroyed at once, 38 and 78 are
            // kept, and any unlisted id falls through to the default destroy.
            ushort voxel = voxelInfo.GetVoxel();

            if (voxel == 1)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 6)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 11)
                Voxel.ChangeBlock(voxelInfo, 12);
            else if (voxel == 12)
                Voxel.ChangeBlock(voxelInfo, 13);
            else if (voxel == 13)
                Voxel.ChangeBlock(voxelInfo, 14);
            else if (voxel == 14)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 16)
                Voxel.ChangeBlock(voxelInfo, 17);
            else if (voxel == 17)
                Voxel.ChangeBlock(voxelInfo, 18);
            else if (voxel == 18)
                Voxel.ChangeBlock(voxelInfo, 19);
            else if (voxel == 19)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 21)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 23)
                Voxel.ChangeBlock(voxelInfo, 24);
            else if (voxel == 24)
                Voxel.ChangeBlock(voxelInfo, 25);
            else if (voxel == 25)
                Voxel.ChangeBlock(voxelInfo, 26);
            else if (voxel == 26)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 28)
                Voxel.ChangeBlock(voxelInfo, 29);
            else if (voxel == 29)
                Voxel.ChangeBlock(voxelInfo, 30);
            else if (voxel == 30)
                Voxel.ChangeBlock(voxelInfo, 31);
            else if (voxel == 31)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 33)
                Voxel.ChangeBlock(voxelInfo, 34);
            else if (voxel == 34)
                Voxel.ChangeBlock(voxelInfo, 35);
            else if (voxel == 35)
                Voxel.ChangeBlock(voxelInfo, 36);
            else if (voxel == 36)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 38 || voxel == 78)
            {//keep block
            }
            else if (voxel == 39)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 41)
                Voxel.ChangeBlock(voxelInfo, 42);
            else if (voxel == 42)
                Voxel.ChangeBlock(voxelInfo, 43);
            else if (voxel == 43)
                Voxel.ChangeBlock(voxelInfo, 44);
            else if (voxel == 44)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 46)
                Voxel.ChangeBlock(voxelInfo, 47);
            else if (voxel == 47)
                Voxel.ChangeBlock(voxelInfo, 48);
            else if (voxel == 48)
                Voxel.ChangeBlock(voxelInfo, 49);
            else if (voxel == 49)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 51)
                Voxel.ChangeBlock(voxelInfo, 52);
            else if (voxel == 52)
                Voxel.ChangeBlock(voxelInfo, 53);
            else if (voxel == 53)
                Voxel.ChangeBlock(voxelInfo, 54);
            else if (voxel == 54)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 56)
                Voxel.ChangeBlock(voxelInfo, 57);
            else if (voxel == 57)
                Voxel.ChangeBlock(voxelInfo, 58);
            else if (voxel == 58)
                Voxel.ChangeBlock(voxelInfo, 59);
            else if (voxel == 59)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 61)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 62)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 63)
                Voxel.ChangeBlock(voxelInfo, 64);
            else if (voxel == 64)
                Voxel.ChangeBlock(voxelInfo, 65);
            else if (voxel == 65)
                Voxel.ChangeBlock(voxelInfo, 66);
            else if (voxel == 66)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 68)
                Voxel.ChangeBlock(voxelInfo, 69);
            else if (voxel == 69)
                Voxel.ChangeBlock(voxelInfo, 70);
            else if (voxel == 70)
                Voxel.ChangeBlock(voxelInfo, 71);
            else if (voxel == 71)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 73)
                Voxel.ChangeBlock(voxelInfo, 74);
            else if (voxel == 74)
                Voxel.ChangeBlock(voxelInfo, 75);
            else if (voxel == 75)
                Voxel.ChangeBlock(voxelInfo, 76);
            else if (voxel == 76)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel >= 100 && voxel <= 112)
                Voxel.DestroyBlock(voxelInfo);
            else
                Voxel.DestroyBlock(voxelInfo);//default destroy

            // Logs the id read before any change, so the log shows the old voxel rather than its
            // new id. Keeping 38 or 78 does not return in this branch, so the log runs on every
            // button 7 press.
            Debug.Log("Get voxel: " + voxel);
        }
        else if (mouseButton == 8)
        {
            // Same mapping as button 6.
            ushort voxel = voxelInfo.GetVoxel();
            if (voxel == 28)
                Voxel.ChangeBlock(voxelInfo, 32);
            else if (voxel == 33)
                Voxel.ChangeBlock(voxelInfo, 37);
            else if (voxel == 38 || voxel == 78)
                return;
            else
                Voxel.DestroyBlock(voxelInfo);
        }
        else if (mouseButton == 1)//put block
        { 
            // Button 1 places a block only when the selected item is 28 or 33 and
            // ReduceInventoryItem reports success. The new voxel goes into the neighbouring cell
            // at adjacentIndex in the same chunk, not into the clicked cell.
            GameObject go = Inventory.Instance.gameObject;

            if (go.GetComponent<Inventory>().SelectedItem == 28 ||
                go.GetComponent<Inventory>().SelectedItem == 33)
            {
                // The id is copied before ReduceInventoryItem runs, so the block placed is the one
                // that passed the check above.
                ushort voxelToPut = go.GetComponent<Inventory>().SelectedItem;//store local
                if (go.GetComponent<Inventory>().ReduceInventoryItem(
                        go.GetComponent<Inventory>().SelectedItem, 1))
                {
                    VoxelInfo vInfo = new VoxelInfo(voxelInfo.adjacentIndex, voxelInfo.chunk);
                    Voxel.PlaceBlock(vInfo, voxelToPut);
                }
            }
        }//end if MouseButton
	}

    /// <summary>
    /// Static counterpart of OnMouseDown with the same branches. Here buttons 5, 6, 7 and 8 keep
    /// only 38, so 78 is handled like any other id, and button 2 never changes a block.
    /// </summary>
    public static void MouseDown(int mouseButton, VoxelInfo voxelInfo)
    {
        if (mouseButton == 2)
        {
            ushort voxel = voxelInfo.GetVoxel();

            if (voxel == 38 || voxel == 33 || voxel == 28)
                return;
         }
        else if (mouseButton == 5)
        {
            ushort voxel = voxelInfo.GetVoxel();
            if (voxel == 38)
                return;
 
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (mouseButton == 6)
        {
            ushort voxel = voxelInfo.GetVoxel();
            if (voxel == 28)
                Voxel.ChangeBlock(voxelInfo, 32);
            else if (voxel == 33)
                Voxel.ChangeBlock(voxelInfo, 37);
            else if (voxel == 38)
                return;
            else
                Voxel.DestroyBlock(voxelInfo);
        }
        else if (mouseButton == 7)
        {
            ushort voxel = voxelInfo.GetVoxel();
            
            if (voxel == 1)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 6)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 11)
                Voxel.ChangeBlock(voxelInfo, 12);
            else if (voxel == 12)
                Voxel.ChangeBlock(voxelInfo, 13);
            else if (voxel == 13)
                Voxel.ChangeBlock(voxelInfo, 14);
            else if (voxel == 14)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 16)
                Voxel.ChangeBlock(voxelInfo, 17);
            else if (voxel == 17)
                Voxel.ChangeBlock(voxelInfo, 18);
            else if (voxel == 18)
                Voxel.ChangeBlock(voxelInfo, 19);
            else if (voxel == 19)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 21)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 23)
                Voxel.ChangeBlock(voxelInfo, 24);
            else if (voxel == 24)
                Voxel.ChangeBlock(voxelInfo, 25);
            else if (voxel == 25)
                Voxel.ChangeBlock(voxelInfo, 26);
            else if (voxel == 26)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 28)
                Voxel.ChangeBlock(voxelInfo, 29);
            else if (voxel == 29)
                Voxel.ChangeBlock(voxelInfo, 30);
            else if (voxel == 30)
                Voxel.ChangeBlock(voxelInfo, 31);
            else if (voxel == 31)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 33)
                Voxel.ChangeBlock(voxelInfo, 34);
            else if (voxel == 34)
                Voxel.ChangeBlock(voxelInfo, 35);
            else if (voxel == 35)
                Voxel.ChangeBlock(voxelInfo, 36);
            else if (voxel == 36)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 38)
            {//keep block
            }
            else if (voxel == 39)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 41)
                Voxel.ChangeBlock(voxelInfo, 42);
            else if (voxel == 42)
                Voxel.ChangeBlock(voxelInfo, 43);
            else if (voxel == 43)
                Voxel.ChangeBlock(voxelInfo, 44);
            else if (voxel == 44)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 46)
                Voxel.ChangeBlock(voxelInfo, 47);
            else if (voxel == 47)
                Voxel.ChangeBlock(voxelInfo, 48);
            else if (voxel == 48)
                Voxel.ChangeBlock(voxelInfo, 49);
            else if (voxel == 49)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 51)
                Voxel.ChangeBlock(voxelInfo, 52);
            else if (voxel == 52)
                Voxel.ChangeBlock(voxelInfo, 53);
            else if (voxel == 53)
                Voxel.ChangeBlock(voxelInfo, 54);
            else if (voxel == 54)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 56)
                Voxel.ChangeBlock(voxelInfo, 57);
            else if (voxel == 57)
                Voxel.ChangeBlock(voxelInfo, 58);
            else if (voxel == 58)
                Voxel.ChangeBlock(voxelInfo, 59);
            else if (voxel == 59)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 61)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 62)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 63)
                Voxel.ChangeBlock(voxelInfo, 64);
            else if (voxel == 64)
                Voxel.ChangeBlock(voxelInfo, 65);
            else if (voxel == 65)
                Voxel.ChangeBlock(voxelInfo, 66);
            else if (voxel == 66)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 68)
                Voxel.ChangeBlock(voxelInfo, 69);
            else if (voxel == 69)
                Voxel.ChangeBlock(voxelInfo, 70);
            else if (voxel == 70)
                Voxel.ChangeBlock(voxelInfo, 71);
            else if (voxel == 71)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel == 73)
                Voxel.ChangeBlock(voxelInfo, 74);
            else if (voxel == 74)
                Voxel.ChangeBlock(voxelInfo, 75);
            else if (voxel == 75)
                Voxel.ChangeBlock(voxelInfo, 76);
            else if (voxel == 76)
                Voxel.DestroyBlock(voxelInfo);
            else if (voxel >= 100 && voxel <= 112)
                Voxel.DestroyBlock(voxelInfo);
            else
                Voxel.DestroyBlock(voxelInfo);//default destroy

            Debug.Log("Get voxel: " + voxel);
        }
        else if (mouseButton == 8)
        {
            // Same mapping as button 6, except that 78 is destroyed instead of kept.
            ushort voxel = voxelInfo.GetVoxel();
            if (voxel == 28)
                Voxel.ChangeBlock(voxelInfo, 32);
            else if (voxel == 33)
                Voxel.ChangeBlock(voxelInfo, 37);
            else if (voxel == 38)
                return;
            else
                Voxel.DestroyBlock(voxelInfo);

        }
        else if (mouseButton == 1)
        { //put block
            GameObject go = Inventory.Instance.gameObject;

            // The Inventory is fetched once and reused for the check, the reduction and the id.
            Inventory inv = go.GetComponent<Inventory>();
            if (inv.SelectedItem == 28 ||
                inv.SelectedItem == 33)
            {
                ushort voxelToPut = (inv.SelectedItem);//store local
                if (inv.ReduceInventoryItem(
                        inv.SelectedItem, 1))
                {
                    VoxelInfo vInfo = new VoxelInfo(voxelInfo.adjacentIndex, voxelInfo.chunk);
                    Voxel.PlaceBlock(vInfo, voxelToPut);
                }
            }
        }//end if MouseButton
	}

    /// <summary>
    /// Acts only while the empty-hand object is active and SelectedBlockInst has a game object. It
    /// positions and shows that object and copies the chunk's rotation onto it.
    /// </summary>
    public override void OnLook(VoxelInfo voxelInfo)
    {
        if (PlayerAnimation.Instance.EmptyHandGO.activeSelf)
        {
            GameObject goSelBlock = SelectedBlockInst.Instance.gameObject;
            if (goSelBlock != null)
            {
                Ray ray;
                float PhysicsRaycastDist = 0;

                // The ray starts from the centre of the screen, not from the mouse position.
                ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));
                PhysicsRaycastDist = 5;

                // The voxel raycast reaches 2000 units but the physics raycast below only 5. A
                // voxel farther away than 5 units is found, yet the marker is not placed on it.
                VoxelInfo info = Engine.VoxelRaycast(ray, 2000f, false);
                RaycastHit hit;
                // On a physics hit, the marker goes to the position of the raycast voxel's index,
                // converted through the looked-at voxel's chunk and offset by the hit normal. For
                // example, a hit on a top face with normal (0,1,0) puts the marker one unit above
                // that voxel.
                if (Physics.Raycast(ray, out hit, PhysicsRaycastDist))
                {
                    //set position
                    goSelBlock.transform.position = voxelInfo.chunk.VoxelIndexToPosition(info.index) + hit.normal;
                }
                else
                { 
                    // With no hit, the marker sits one unit in front of the camera along the ray,
                    // because ScreenPointToRay returns a normalised direction.
                    goSelBlock.transform.position = ray.origin + ray.direction; 
                }

                goSelBlock.GetComponent<Renderer>().enabled = true;
                goSelBlock.transform.rotation = voxelInfo.chunk.transform.rotation;
            }
        }
    }
	
	/// <summary>
	/// Left empty, so hitting a block has no effect through this handler.
	/// </summary>
	public override void OnBlockHit(VoxelInfo voxelInfo)
	{
    }
	
	/// <summary>
	/// Moves any object with a CharacterController out of the newly placed block to one unit above
	/// the block's position.
	/// </summary>
	public override void OnBlockPlace(VoxelInfo voxelInfo)
	{
        Debug.Log("OnBlockPlace!");
		
		//position of the block
		Vector3 blockPos = voxelInfo.chunk.VoxelIndexToPosition(voxelInfo.index);
		
		//get all colliders in the block
		foreach (Collider col in Physics.OverlapBox(blockPos, new Vector3(0.5f, 0.5f, 0.5f)))
		{
			// The overlap box has half-extents of 0.5, making a cube 1 unit on each side centred
			// on the block. Colliders without a CharacterController are ignored.
			if (col.GetComponent<CharacterController>())
			{
				Debug.Log ("Player in voxel detected!");
				//move player 1 block up
                col.transform.position = blockPos + Vector3.up;
			}
		}
	}
	
	/// <summary>
	/// When a block is removed, the voxel directly above it (same x and z, y plus one) is cleared
	/// to 0 if it holds id 8. For example, destroying (4,2,7) checks (4,3,7); any other id above is
	/// left alone.
	/// </summary>
	public override void OnBlockDestroy(VoxelInfo voxelInfo)
    {
        Index indexToSet = new Index(voxelInfo.index.x, voxelInfo.index.y + 1, voxelInfo.index.z);

        if (voxelInfo.chunk.GetVoxel(indexToSet) == 8)
        {
            voxelInfo.chunk.SetVoxel(indexToSet, 0, true);
        }
    }
	
	/// <summary>
	/// Logs the chunk and voxel, then lifts an entering object that has a CharacterController to
	/// one unit above the voxel's position. Other objects are only logged.
	/// </summary>
	public override void OnBlockEnter(GameObject enteringObject, VoxelInfo voxelInfo)
	{
		Debug.Log("OnBlockEnter at " + voxelInfo.chunk.ChunkIndex + " / " + voxelInfo.index);
	
		//put the entering character on top of the block
		CharacterController controller = enteringObject.GetComponent<CharacterController>();
		if (controller != null)
		{
			Vector3 pos = voxelInfo.chunk.VoxelIndexToPosition(voxelInfo.index);
			
			// Both debug lines stay visible for 10 seconds: the red one runs from the controller's
			// old position to the voxel, and the yellow one marks the one-unit lift.
			Debug.DrawLine(controller.transform.position, pos, Color.red, 10);
			Debug.DrawLine(pos, pos + Vector3.up, Color.yellow, 10);
            controller.transform.position = (pos + Vector3.up);
        }
	}
}
