/*
 * Lets the master client grant or revoke edit rights for the player named in PlayerName; on any
 * other client both methods do nothing.
 */
using UnityEngine;

public class AdminRightsButton : MonoBehaviour 
{
    public string PlayerName;
    
    void Start () 
	{
	}
    
    public void AllowEdit()
    {
        if (PhotonNetwork.isMasterClient)
        {//true = master

            PhotonServer.Instance.SendChangeAdminRights(PlayerName, true);
        }
    }

    public void DisAllowEdit()
    {
        if (PhotonNetwork.isMasterClient)
        {//true = master

            PhotonServer.Instance.SendChangeAdminRights(PlayerName, false);
        }
    }
}
