/*
 * Shows the two team counters in the match UI. In Classic, Infection and Invasion the counters
 * show round wins taken from TeamWin. In other modes they show RespawnContra and RespawnTerror.
 */
using UnityEngine;
using UnityEngine.UI;
public class TeamRespawn :
	  MonoBehaviour{
	
	
	public Text RespawnContraText;
	
	
	public Text RespawnTerrorText;
	
	
	public int RespawnContra = 30;
	
	
	public int RespawnTerror = 30;

    public static TeamRespawn Instance
    {
        get;
        private set;
    }
	
	
	private void Start ()
	{
		Instance = this;
			
		// Infection and Invasion start both counters at 21. Other modes instead colour the second
		// team's text red.
		if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion") {
			this.RespawnContra = 21;
			this.RespawnTerror = 21;
		} else {
			this.RespawnTerrorText.color = Color.red;
		}
		PhotonClient.Instance.AskTeamCount ();
	}
	
	public void RenewData ()
	{
		if (GameInfo.GameMode == "Classic" || GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion") {
			if (GameInfo.GameMode == "Invasion" && !GameUI.Instance.ZombieCountPanelGO.activeSelf) {
				GameUI.Instance.ZombieCountPanelGO.SetActive (true);
			}
			if (GameInfo.GameMode == "Invasion") {
				// In Invasion the zombie panel shows RespawnTerror padded to two digits, for
				// example 7 becomes "07".
				GameUI.Instance.ZombieCountText.text = RespawnTerror.ToString ("00");
			}
			this.RespawnContraText.text = TeamWin.Instance.WinContra.ToString ("000");
			// The colon suffix on this text separates it from the other team's count.
			this.RespawnTerrorText.text = TeamWin.Instance.WinTerror.ToString ("000") + ":";
			return;
		}
		this.RespawnContraText.text = this.RespawnContra.ToString ("000");
		this.RespawnTerrorText.text = this.RespawnTerror.ToString ("000") + ":";
	}
}
