using UnityEngine;

public class ExampleInventory : MonoBehaviour
{
    
    public static ushort HeldBlock;

    public void Update()
    {
        
        // Keys 0 to 9 select a block.
        for (ushort i = 00; i < 10; i++)
        {
            //If we press the keyboard on the block's id and that block exists
            if (Input.GetKeyDown(i.ToString()) && Engine.GetVoxelType(i) != null)
            {
                HeldBlock = i;
                Debug.Log("Held block is now:" + i);
            }
        }
    }
}
