/*
 * Static handlers that turn weapon hits, mouse clicks, drags and gaze into voxel edits. Each one
 * reads the target's block id with GetVoxel and then calls Voxel.DestroyBlock, Voxel.ChangeBlock
 * or Voxel.PlaceBlock. The hit handlers differ only in their id tables: they step a block along
 * runs of consecutive ids until the last one is destroyed, and none of them alters id 78 outside
 * Builder mode. When placing, the input handlers build new VoxelInfo objects from adjacentIndex.
 * They rely on the NewInventory, Brush, PlayerAnimation and SelectedBlockInst singletons being set
 * up before input arrives.
 */
using UnityEngine;

public class GlobalVoxelEvents : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{		
	}

	/// <summary>
	/// Acts only on ids 100 to 112, destroying them. Ids 33 and 28 return early, and every other id
	/// matches no branch and is left unchanged.
	/// </summary>
	public static void OtherWeapoons(VoxelInfo voxelInfo) 
	{
		ushort voxel = voxelInfo.GetVoxel ();
		if (voxel == 33 || voxel == 28) 
		{
			return;
		}
		
		//Bolo Blocks
		else if (voxel >= 100 && voxel <= 112) 
		{
			Voxel.DestroyBlock (voxelInfo);
		}
		
	}

	/// <summary>
	/// Advances a block one step per hit along the runs 11-14, 16-19, 23-26, 28-31, 33-36, 41-44,
	/// 46-49, 51-54 and 56-59, and destroys the last id of each run, so a block at 11 vanishes on
	/// the fourth hit. Ids 1, 6, 21, 39, 61, 62 and 100 to 112 go in one hit, and the pairs from 82
	/// to 97 take two.
	/// </summary>
	public static void  Zombie(VoxelInfo voxelInfo)
	{
		ushort voxel = voxelInfo.GetVoxel ();

		if (voxel == 1) 
		{
			Voxel.DestroyBlock (voxelInfo);
		}
		else if ( voxel == 6) //grass
		{
			Voxel.DestroyBlock ( voxelInfo);
		}

		else if ( voxel == 11) //GRASS GROW
		{
			// Only one branch runs per call, so 11 becomes 12 and stops there; the branch for 12
			// below waits for the next hit.
			Voxel.ChangeBlock (voxelInfo, 12);
		}

		else if ( voxel == 12) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 13); 
		}

		else if ( voxel == 13) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 14); 
		}

		else if( voxel == 14) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}

		else if ( voxel == 16) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 17);
		}

		else if ( voxel == 17) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 18);
		}
		
		else if ( voxel == 18) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 19); 
		}
		
		else if( voxel == 19) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 21) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}

		else if ( voxel == 23) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 24);
		}
		
		else if ( voxel == 24) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 25);
		}
		
		else if ( voxel == 25) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 26); 
		}
		
		else if( voxel == 26) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 28) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 29);
		}
		
		else if ( voxel == 29) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 30);
		}
		
		else if ( voxel == 30) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 31); 
		}
		
		else if( voxel == 31) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 33) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 34);
		}
		
		else if( voxel == 34) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 35);
		}
		
		else if( voxel == 35) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 36);
		}
		
		else if( voxel == 36) // HOUSE BLOCKS
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 78)
		{
			return;
		}

		else if ( voxel == 39) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 41) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 42);
		}
		
		else if ( voxel == 42) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 43); 
		}
		
		else if ( voxel == 43) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 44); 
		}
		
		else if( voxel == 44) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 46) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 47);
		}
		
		else if ( voxel == 47) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 48);
		}
		
		else if ( voxel == 48) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 49); 
		}
		
		else if( voxel == 49) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 51) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 52);
		}
		
		else if ( voxel == 52) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 53);
		}
		
		else if ( voxel == 53) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 54); 
		}
		
		else if( voxel == 54) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}

		else if ( voxel == 56) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 57);
		}
		
		else if ( voxel == 57) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 58);
		}
		
		else if ( voxel == 58) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 59); 
		}
		
		else if( voxel == 59) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 61) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 62) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 82) // GRENADE
		{
			// From 82 to 97, each even id becomes the following odd id, which the next hit
			// destroys.
			Voxel.ChangeBlock (voxelInfo, 83);
		}
		
		else if( voxel == 83) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 84) 
		{
			Voxel.ChangeBlock (voxelInfo, 85);
		}

		else if( voxel == 85) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 86) 
		{
			Voxel.ChangeBlock (voxelInfo, 87);
		}

		else if( voxel == 87) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 88) 
		{
			Voxel.ChangeBlock (voxelInfo, 89);
		}
		
		else if( voxel == 89) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 90) 
		{
			Voxel.ChangeBlock (voxelInfo, 91);
		}
		
		else if( voxel == 91) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 92) 
		{
			Voxel.ChangeBlock (voxelInfo, 93);
		}
		
		else if( voxel == 93) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 94) 
		{
			Voxel.ChangeBlock (voxelInfo, 95);
		}
		
		else if( voxel == 95) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}	

		else if( voxel == 96) 
		{
			Voxel.ChangeBlock (voxelInfo, 97);
		}
		
		else if( voxel == 97) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		//Bolo Blocks
		else if (voxel >= 100 && voxel <= 112) 
		{
			// There is no final else, so ids with no branch, such as 32, 37 or 63, stay unchanged.
			Voxel.DestroyBlock ( voxelInfo);
		}
		
	}
		
	/// <summary>
	/// Destroys the target in one call whatever its id, except 78, which returns untouched.
	/// </summary>
	public static void Grenade ( VoxelInfo voxelInfo)
	{
		ushort voxel = voxelInfo.GetVoxel ();
		//Not for TDM Plus Block
		if( voxel == 78)
		{
			return;
		}
		else
		{
			Voxel.DestroyBlock( voxelInfo);
		}
	}

	/// <summary>
	/// Jumps 28 straight to 31 and 33 straight to 36, so those blocks take two calls instead of
	/// four. Id 78 is kept, and every other id is destroyed at once.
	/// </summary>
	public static void Gob(VoxelInfo voxelInfo)
	{
		ushort voxel = voxelInfo.GetVoxel ();
		//Not for TDM Plus Block
		if( voxel == 78)
		{
			return;
		}
		else if( voxel == 28)
		{
			Voxel.ChangeBlock ( voxelInfo, 31);
		}
		else if( voxel == 31) 
		{
			Voxel.DestroyBlock(voxelInfo);
		}
		else if( voxel == 33)
		{
			Voxel.ChangeBlock ( voxelInfo, 36);
		}
		else if( voxel == 36) 
		{
			Voxel.DestroyBlock(voxelInfo);
		}
		else
		{
			Voxel.DestroyBlock( voxelInfo);
		}
	}

	/// <summary>
	/// Jumps each four-id run from its first to its last id, as 11 to 14 or 73 to 76, so those
	/// blocks fall in two shots. The final else destroys everything unmatched, which leaves 78 as
	/// the only id that repeated shots never remove.
	/// </summary>
	public static void Shotguns( VoxelInfo voxelInfo)
	{
		ushort voxel = voxelInfo.GetVoxel ();
		Debug.Log ("Shotgun Fire to " + voxel);
		if( voxel == 1) //only grass
		{
			Voxel.DestroyBlock(voxelInfo);
		}
		else if ( voxel == 6) //grass
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		else if( voxel == 11)//GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 14);
			
		}
		else if( voxel == 14) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		else if( voxel == 16) //GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 19);
		}
	
		else if( voxel == 19) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		else if( voxel == 21) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}

		else if( voxel == 23) //GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 26);
		}
		
		else if( voxel == 26) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 28) //GRASS GROW
		{
			// The 28 and 33 runs are the exception here: they still advance one id per shot and
			// take four shots, as in Zombie.
			Voxel.ChangeBlock ( voxelInfo, 29);
		}
		
		else if( voxel == 29) //GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 30);
		}
		
		else if( voxel == 30) //GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 31);
		}
		
		else if( voxel == 31) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 33) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 34);
		}
		
		else if( voxel == 34) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 35);
		}
		
		else if( voxel == 35) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 36);
		}
		
		else if( voxel == 36) // HOUSE BLOCKS
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 78)
		{
			return;
		}
		
		else if( voxel == 39)
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 41) 
		{
			Voxel.ChangeBlock ( voxelInfo, 44);
		}

		else if( voxel == 44) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 46) //GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 49);
		}
		
		else if( voxel == 49) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 51) //GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 54);
		}
		
		else if( voxel == 54) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}


		else if( voxel == 56) //GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 59);
		}
		
		else if( voxel == 59) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 61) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 62) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 63)
		{
			Voxel.ChangeBlock (voxelInfo, 66);
			
		}

		else if( voxel == 66) 
		{
			Voxel.DestroyBlock (voxelInfo);
		}
		
		else if( voxel == 68)
		{
			Voxel.ChangeBlock (voxelInfo, 71);
		}
		
		else if( voxel == 71) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 73) //GRASS GROW
		{
			Voxel.ChangeBlock ( voxelInfo, 76);
		}
		
		else if( voxel == 76) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		//Bolo Blocks
		else if (voxel >= 100 && voxel <= 112) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		else
		{
			// Catches every id without a branch, including the 82 to 97 pairs and the 32 or 37
			// left by SniperDEShoot, and destroys it in one shot.
			Voxel.DestroyBlock ( voxelInfo);
		}

	}

	/// <summary>
	/// Marks 28 as 32 and 33 as 37 instead of destroying them, and destroys every other id except
	/// 78. No handler here has a branch for 32 or 37. A marked block is therefore destroyed by the
	/// next hit from a handler whose default destroys, while Zombie and OtherWeapoons leave it in
	/// place.
	/// </summary>
	public static void SniperDEShoot ( VoxelInfo voxelInfo)
	{
		ushort voxel = voxelInfo.GetVoxel ();
		if(voxel == 28)
		{
         		Voxel.ChangeBlock(voxelInfo, 32);
		}
		else if( voxel == 33)
		{
				Voxel.ChangeBlock(voxelInfo,37);
		}
		else if( voxel == 78)
		{
			return;
		}
		else
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
	}

	/// <summary>
	/// Uses Zombie's one-step runs plus the 63-66, 68-71 and 73-76 runs, and ends with an else that
	/// destroys any unlisted id. A block at the start of a run takes four hits, while other ids may
	/// go in one.
	/// </summary>
	public static void KnifeHatchetKatana( VoxelInfo voxelInfo)
	{
		// In Builder mode any block, 78 included, is destroyed on the first hit, and the id is
		// neither read nor logged.
		if (GameInfo.GameMode == "Builder") 
		{
			Voxel.DestroyBlock ( voxelInfo);
			return;
		}
		ushort voxel = voxelInfo.GetVoxel ();
		if (voxel == 1) 
		{
			Voxel.DestroyBlock (voxelInfo);
		}
		
		else if ( voxel == 6) //grass
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 11) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 12);
		}
		
		else if ( voxel == 12) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 13); 
		}
		
		else if ( voxel == 13) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 14); 
		}
		
		else if( voxel == 14) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 16) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 17);
		}
		
		else if ( voxel == 17) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 18);
		}
		
		else if ( voxel == 18) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 19); 
		}
		
		else if( voxel == 19) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 21) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 23) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 24);
		}
		
		else if ( voxel == 24) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 25);
		}
		
		else if ( voxel == 25) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 26); 
		}
		
		else if( voxel == 26) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 28) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 29);
		}
		
		else if ( voxel == 29) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 30);
		}
		
		else if ( voxel == 30) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 31); 
		}
		
		else if( voxel == 31) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 33) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 34);
		}
		
		else if( voxel == 34) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 35);
		}
		
		else if( voxel == 35) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 36);
		}
		
		else if( voxel == 36) // HOUSE BLOCKS
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 78)
		{
		}
		
		else if ( voxel == 39) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 41) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 42);
		}
		
		else if ( voxel == 42) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 43); 
		}
		
		else if ( voxel == 43) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 44); 
		}
		
		else if( voxel == 44) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 46) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 47);
		}
		
		else if ( voxel == 47) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 48);
		}
		
		else if ( voxel == 48) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 49); 
		}
		
		else if( voxel == 49) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 51) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 52);
		}
		
		else if ( voxel == 52) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 53);
		}
		
		else if ( voxel == 53) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 54); 
		}
		
		else if( voxel == 54) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if ( voxel == 56) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 57);
		}
		
		else if ( voxel == 57) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 58);
		}
		
		else if ( voxel == 58) //GRASS GROW
		{
			Voxel.ChangeBlock (voxelInfo, 59); 
		}
		
		else if( voxel == 59) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 61) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 62) //GRASS GROW
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 63) // HOUSE BLOCKS
		{
			// These three runs step one id per hit here, while Shotguns jumps each one straight to
			// its last id.
			Voxel.ChangeBlock (voxelInfo, 64);
		}
		
		else if( voxel == 64) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 65);
		}
		
		else if( voxel == 65) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 66);
		}
		
		else if( voxel == 66) // HOUSE BLOCKS
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 68) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 69);
		}
		
		else if( voxel == 69) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 70);
		}
		
		else if( voxel == 70) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 71);
		}
		
		else if( voxel == 71) // HOUSE BLOCKS
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 73) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 74);
		}
		
		else if( voxel == 74) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 75);
		}
		
		else if( voxel == 75) // HOUSE BLOCKS
		{
			Voxel.ChangeBlock (voxelInfo, 76);
		}
		
		else if( voxel == 76) // HOUSE BLOCKS
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 82) // GRENADE
		{
			Voxel.ChangeBlock (voxelInfo, 83);
		}
		
		else if( voxel == 83) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 84) 
		{
			Voxel.ChangeBlock (voxelInfo, 85);
		}
		
		else if( voxel == 85) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 86) 
		{
			Voxel.ChangeBlock (voxelInfo, 87);
		}
		
		else if( voxel == 87) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 88) 
		{
			Voxel.ChangeBlock (voxelInfo, 89);
		}
		
		else if( voxel == 89) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 90) 
		{
			Voxel.ChangeBlock (voxelInfo, 91);
		}
		
		else if( voxel == 91) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 92) 
		{
			Voxel.ChangeBlock (voxelInfo, 93);
		}
		
		else if( voxel == 93) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		else if( voxel == 94) 
		{
			Voxel.ChangeBlock (voxelInfo, 95);
		}
		
		else if( voxel == 95) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}	
		
		else if( voxel == 96) 
		{
			Voxel.ChangeBlock (voxelInfo, 97);
		}
		
		else if( voxel == 97) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}	
		
		//Bolo Blocks
		else if (voxel >= 100 && voxel <= 112) 
		{
			Voxel.DestroyBlock ( voxelInfo);
		}
		
		//Black Blocks
		else
		{
			// Every id without a branch lands here and is destroyed; 78 escapes only through its
			// empty branch above.
			Voxel.DestroyBlock ( voxelInfo);
		}
		// Logs the id as it was before this hit, since voxel was read before the branch changed
		// the block.
		Debug.Log ( "Get voxel: " + voxel);
	}
	
	public static void PlaceBlockInvoke()
	{
	}
	
	//Executed when releasing mouse button while no longer pressing Left or Right
	public static void OnMouseUp( int MouseButton, VoxelInfo StartPosition, VoxelInfo EndPosition)
	{
		// Button 1 fills, and button 2 clears, every cell of the x-z rectangle between the start
		// and end voxels; other buttons do nothing. The four branches cover each combination of
		// drag direction, and each loop runs inclusively from the start coordinate toward the end.
		// For example, a drag from (2, 5) to (4, 3) takes the third branch and visits x 2 to 4 and
		// z 5 down to 3, nine cells in all.
		if( MouseButton == 1)
		{
			//This time it's with a correct position
			VoxelInfo SPosition = new VoxelInfo( StartPosition.adjacentIndex, StartPosition.chunk);
			// Both corners are rebuilt from adjacentIndex, the neighbour of the hit voxel, so the
			// fill lands in the cells beside the clicked blocks rather than on them.
			VoxelInfo EPosition = new VoxelInfo( EndPosition.adjacentIndex, EndPosition.chunk);
			
			Vector3 SP = Engine.VoxelInfoToPosition( SPosition);
			Vector3 EP = Engine.VoxelInfoToPosition( EPosition);
			
			if ( SP.x <= EP.x && SP.z <= EP.z)
			{
				// The casts truncate toward zero, and y stays SP.y for every cell, so the fill is
				// one layer high at the start corner's height whatever the end voxel's height.
				for( int x = (int)SP.x; x <= (int)EP.x; x++) //x++
				{
					for( int z = (int)SP.z; z <= (int)EP.z; z++) //z++
					{
						
						Vector3 CellPosition = new Vector3 (x, SP.y, z);

	     					// Each cell gets the currently selected item. Unlike OnMouseDown, this
	     					// path takes nothing from the inventory and skips the player and
	     					// distance checks.
	     					Voxel.PlaceBlock( Engine.PositionToVoxelInfo( CellPosition), NewInventory.Instance.SelectedItem);
					}
				}
			}
			
			else if ( SP.x > EP.x && SP.z > EP.z)
			{
				for( int x = (int)SP.x; x >= (int)EP.x; x--) //x--
				{
					for( int z = (int)SP.z; z >= (int)EP.z; z--) //z--
					{
						
						Vector3 CellPosition = new Vector3 (x, SP.y, z);
						
						Voxel.PlaceBlock( Engine.PositionToVoxelInfo( CellPosition), NewInventory.Instance.SelectedItem);
					}
				}
			}
			
			else if ( SP.x <= EP.x && SP.z > EP.z)
			{
				for( int x = (int)SP.x; x <= (int)EP.x; x++) //x++
				{
					for( int z = (int)SP.z; z >= (int)EP.z; z--) //z--
					{
						
						Vector3 CellPosition = new Vector3 (x, SP.y, z);
						
						Voxel.PlaceBlock( Engine.PositionToVoxelInfo( CellPosition), NewInventory.Instance.SelectedItem);
					}
				}
			}

			else if ( SP.x > EP.x && SP.z <= EP.z)
			{
				for( int x = (int)SP.x; x >= (int)EP.x; x--) //x--
				{
					for( int z = (int)SP.z; z <= (int)EP.z; z++) //z++
					{
						
						Vector3 CellPosition = new Vector3 (x, SP.y, z);
						
						Voxel.PlaceBlock( Engine.PositionToVoxelInfo( CellPosition), NewInventory.Instance.SelectedItem);
					}
				}
			}
		}
		
		else if( MouseButton == 2)
	{
		// Removal uses the hit voxels themselves rather than their neighbours, so the layer
		// cleared is the one that was clicked.
		Vector3 SP = Engine.VoxelInfoToPosition( StartPosition);
		Vector3 EP = Engine.VoxelInfoToPosition( EndPosition);
		
		if ( SP.x <= EP.x && SP.z <= EP.z)
		{
			for( int x = (int)SP.x; x <= (int)EP.x; x++) //x++
			{
				for( int z = (int)SP.z; z <= (int)EP.z; z++) //z++
				{
					
					Vector3 CellPosition = new Vector3 (x, SP.y, z);
						Voxel.DestroyBlock( Engine.PositionToVoxelInfo( CellPosition));
				}
			}
		}
		
		else if ( SP.x > EP.x && SP.z > EP.z)
		{
			for( int x = (int)SP.x; x >= (int)EP.x; x--) //x--
			{
				for( int z = (int)SP.z; z >= (int)EP.z; z--) //z--
				{
					
					Vector3 CellPosition = new Vector3 (x, SP.y, z);
						Voxel.DestroyBlock( Engine.PositionToVoxelInfo( CellPosition));
				}
			}
		}
		
		else if ( SP.x <= EP.x && SP.z > EP.z)
		{
			for( int x = (int)SP.x; x <= (int)EP.x; x++) //x++
			{
				for( int z = (int)SP.z; z >= (int)EP.z; z--) //z--
				{
					
					Vector3 CellPosition = new Vector3 (x, SP.y, z);
						Voxel.DestroyBlock( Engine.PositionToVoxelInfo( CellPosition));
				}
			}
		}
		
		else if ( SP.x > EP.x && SP.z <= EP.z)
		{
			for( int x = (int)SP.x; x >= (int)EP.x; x--) //x--
			{
				for( int z = (int)SP.z; z <= (int)EP.z; z++) //z++
				{
					
					Vector3 CellPosition = new Vector3 (x, SP.y, z);
						Voxel.DestroyBlock( Engine.PositionToVoxelInfo( CellPosition));
				}
			}
		}
	}
}
	
	//Executed when pressing Left or Right for one frame
	public static void OnMouseDown( int mouseButton, VoxelInfo voxelInfo)
	{
	// Buttons 0 and 5 destroy the target, and button 1 places the selected item in the
	// neighbouring cell given by adjacentIndex. Any other button is only logged.
	Debug.Log ("Pressed " + mouseButton);

		if (mouseButton == 0) 
		{
			Voxel.DestroyBlock (voxelInfo);
		} 
		
		else if (mouseButton == 1) 
		{
			VoxelInfo NewVoxelInfo = new VoxelInfo( voxelInfo.adjacentIndex, voxelInfo.chunk);
			
			Vector3 Place = Engine.VoxelInfoToPosition( NewVoxelInfo);
			
			// A target within 1.8 units of the main camera is rejected before any physics query or
			// inventory change.
			if( Vector3.Distance ( Place, Camera.main.transform.position) <= 1.8f) //Just a bit bigger than the voxel's normal distance is
			{
				return;
			}
			
			else
			{
				
				RaycastHit hit = new RaycastHit();
				
				// Sweeps a box 0.98 wide and 0.8 tall upward 2.5 units from the target cell. A hit
				// Player with a CharacterController is moved to one unit above the target, and a
				// hit collider under an AvatarAnim cancels placement. Any other collider, or none,
				// is only logged before placement goes on.
				if ( Physics.BoxCast ( Place, new Vector3(0.49f, 0.4f, 0.49f), new Vector3( 0.0f, 1.0f, 0.0f), out hit, Quaternion.identity, 2.5f))
				{
					if( hit.collider.gameObject.tag == "Player")
					{
						CharacterController controller = hit.collider.GetComponent<CharacterController>();
						if( controller != null)
						{
							hit.collider.transform.position = Place + new Vector3( 0.0f, 1.0f, 0.0f);
						}
					}
					else
					{
						if( hit.collider.GetComponentInParent<AvatarAnim>())
						{
							return;
						}
						else
						{
							Debug.Log ( "Collider name: " + hit.collider.gameObject.name);
						}
					}
				}
				else
				{
					Debug.Log ( "No collider found");
				}
					
				// Each placement costs one unit, taken from id 33 for the Terror player and from
				// id 28 otherwise, whichever item was placed.
				ushort Cost = 1;
				
				Voxel.PlaceBlock( NewVoxelInfo, NewInventory.Instance.SelectedItem);
				if( GameInfo.PlayerID == "Terror")
				{
					// The check runs before the deduction and uses <=, so with exactly one unit
					// left the empty hand, brush panel and preview block are hidden, and that last
					// unit is then spent.
					if( NewInventory.Instance.GetQantityItems( 33) <= Cost)
					{
						PlayerAnimation.Instance.EmptyHandGO.SetActive( false);
						Brush.Instance.HideBrushPanel();
						SelectedBlockInst.Instance.gameObject.transform.position = new Vector3( 0, 0, 0);
					}
					// Builder mode places blocks for free, yet the hiding above still happens when
					// the count is at or below one.
					if( GameInfo.GameMode != "Builder")
					{
						NewInventory.Instance.ReduceInventoryItem( 33, Cost);
					}
				}
				else
				{
					
					if( NewInventory.Instance.GetQantityItems( 28) <= Cost)
					{
						PlayerAnimation.Instance.EmptyHandGO.SetActive( false);
						Brush.Instance.HideBrushPanel();
						SelectedBlockInst.Instance.gameObject.transform.position = new Vector3( 0, 0, 0);
					}
					if( GameInfo.GameMode != "Builder")
					{
						NewInventory.Instance.ReduceInventoryItem( 28, Cost);
					}
				}
				// Called after every placement that passed the distance and AvatarAnim checks.
				Brush.Instance.CalculateAvalBrushes( false);
			}
			
		} 
		else if ( mouseButton == 5)
		{
			ushort Type = voxelInfo.GetVoxel ();
			Voxel.DestroyBlock( voxelInfo);
		}
		
	}

	//Executed when looking at a new voxel while making no input
	public static void OnLook( VoxelInfo voxelInfo)
	{
		// While EmptyHandGO is active, the preview block follows the looked-at voxel; otherwise it
		// is parked at the origin. Either way its renderer is enabled and it copies the chunk's
		// rotation.
		GameObject selectedBlock = SelectedBlockInst.Instance.gameObject;
		if ( selectedBlock != null) 
		{
			if( PlayerAnimation.Instance.EmptyHandGO.activeSelf)
			{
				selectedBlock.transform.position = voxelInfo.chunk.VoxelIndexToPosition (voxelInfo.index);
			}
			else
			{
				selectedBlock.transform.position = new Vector3 ( 0, 0, 0);
			}
			
			selectedBlock.GetComponent<Renderer>().enabled = true;
			selectedBlock.gameObject.transform.rotation = voxelInfo.chunk.transform.rotation;
		} 
		
	}
}
