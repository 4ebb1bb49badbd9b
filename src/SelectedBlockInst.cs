/*
 * Tracks whether the block placement preview overlaps a Player or Enemy collider. Start publishes
 * the instance so other code can read CantBuild.
 */
using UnityEngine;

public class SelectedBlockInst : MonoBehaviour
{
    public  bool CantBuild=false;
   public static SelectedBlockInst Instance { get; private set; }
    
    // Use this for initialization
    void Start()
    {
        Instance = this;
    }
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player"|| other.tag=="Enemy")
        {
            if(!CantBuild)
            CantBuild = true;
        }
        
    }

    public void OnTriggerStay(Collider other)
    {
      
            if (other.tag == "Player" || other.tag == "Enemy")
            {
            if (!CantBuild)
            CantBuild = true;
        }

    }
    /// <summary>
    /// A single Player or Enemy leaving clears the flag even if another still overlaps.
    /// OnTriggerStay sets it again on the next physics step.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            if (CantBuild)
                CantBuild = false;
        }
        
    }
}
