/*
 * Ends a round and starts the next one. WinTeam switches to a spectator camera, shows the winner
 * panel, stores both win counts, refreshes TeamRespawn's display and schedules StartRoundAgain
 * after 1.7 seconds. StartRoundAgain resets the respawn counters to 21, reassigns the player's
 * team in Infection and Invasion, hides the panel and respawns the player. The master spawns the
 * player directly, while other clients ask the master to do it.
 */
using UnityEngine;
using UnityEngine.UI;
public class TeamWin :
	  MonoBehaviour
{

	public int WinContra;
	
	
	public int WinTerror;
	
	
	public GameObject TeamWinPanel;
	
	public Text TeamWinText;
    public static TeamWin Instance { get; private set; }
    public Canvas TeamWinCanv;
    
	private void Start ()
	{
		Instance = this;
		// A targetDisplay of 1 sends the canvas to the second display, which hides it on a single
		// screen. A value of 0 shows it again.
		TeamWinCanv.targetDisplay = 1;
	}
	
	
	public void WinTeam (string TeamID, int CountWinContra, int CountWinTerror)
	{
        TeamWinCanv.targetDisplay = 0;
        SpawnDirector.Instance.InstantiateOnlyCameraDeleteReal();
        SpawnDirector.Instance.SelectAndRandomSpawnEmptyCamera(); 
        GameUI.Instance.gameObject.GetComponent<Canvas>().targetDisplay = 1;
        GameUI.Instance.KillerPanel.transform.localScale = new Vector3(0f,0f,0f);
		TeamWinPanel.SetActive (true);
		// Any TeamID other than "Terror" counts as a win for the other team.
		if (TeamID == "Terror") {
			if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion") {
				this.TeamWinText.text = "Infected Wins!";
			} else {
				this.TeamWinText.text = "Red Team Wins!";
			}
			this.Invoke ("StartRoundAgain", 1.7f);
		} else {
			if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion") {
				this.TeamWinText.text = "Survivors Wins!";
			} else {
				this.TeamWinText.text = "Blue Team Wins!";
			}
			this.Invoke ("StartRoundAgain", 1.7f);
		}
		// The counts are stored before RenewData, which reads them from this instance.
		this.WinTerror = CountWinTerror;
		this.WinContra = CountWinContra;
		TeamRespawn.Instance.RenewData ();
		LobbyInventory.GrenadeShop.Price = 10;
		PlayerAnimation.Instance.DisableSelectedWeapoon ();
		NewInventory.Instance.RemoveNotNeedInvItems ();
	}
	
	public void StartRoundAgain ()
	{
		if (GameInfo.GameMode == "Invasion" || GameInfo.GameMode == "Classic") {
			PhotonServer.Instance.RestartMatch ();
		}
		TeamRespawn.Instance.RespawnContra = 21;
		TeamRespawn.Instance.RespawnTerror = 21;
		
		// In Infection, non-master clients go back to the Contra team, while the master keeps its
		// current team.
		if (!PhotonNetwork.isMasterClient && GameInfo.GameMode == "Infection") {
			GameInfo.Zombie = false;
			GameInfo.PlayerID = "Contra";
		}
		
		if (GameInfo.GameMode == "Invasion") {
			// In Invasion the team is restored from the WasZombie flag.
			if (GameInfo.WasZombie) {
				GameInfo.Zombie = true;
				GameInfo.PlayerID = "Terror";
			} else {
				GameInfo.Zombie = false;
				GameInfo.PlayerID = "Contra";
			}
		}
        TeamWinCanv.targetDisplay = 1;
		this.TeamWinPanel.SetActive (false);
		GameUI.Instance.RedPanelGO.SetActive (false);
		PhotonServer.Instance.DeletePlayerForRespawn ();
		// Non-master clients ask for a respawn with their team ID, and the master spawns itself
		// directly.
		if (!PhotonNetwork.isMasterClient) {
            PhotonClient.Instance.AskRebornPlayer(GameInfo.PlayerID);
        }else{
			SpawnDirector.Instance.SpawnPlayer ();
		}
	}
}
