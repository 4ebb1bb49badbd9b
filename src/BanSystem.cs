/*
 * Hides a per-player ban button by scaling it to zero unless the local client is master and the
 * row belongs to someone else; it is also hidden in Builder mode.
 */
using UnityEngine;

public class BanSystem : MonoBehaviour
{
    public PhotonPlayer player;
    public string PlayerName;

    // Use this for initialization
    void Start()
    {
        if (!PhotonNetwork.isMasterClient || player == PhotonNetwork.player)
        {
            gameObject.transform.localScale = new Vector3(0, 0, 0);
        }
        else if(GameInfo.GameMode == "Builder")
        {
            gameObject.transform.localScale = new Vector3(0, 0, 0);
        }
    }

    public void Ban()
    {
        GameUI.Instance.ShowConfirmBanPlayer(PlayerName, player);
    }
}
