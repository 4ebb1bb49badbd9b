/*
 * Shows the lobby's player profile in two places: a compact header and a separate statistics
 * panel, with name, level, rank icon, XP bar, coin counts and lifetime stats. Both are shown and
 * hidden by setting their scale to one or zero rather than deactivating them, so their objects
 * stay active. Start stores the static Instance and hides both. Show and ShowStatisticPanel then
 * refresh every label through UpdateInfo, and opening or closing the statistics panel swaps the
 * lobby's server/store panel with its back button.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainPanel : MonoBehaviour {

	public Text NamePlayerText;
	public Text Name2PlayerText;

	public Text LevelPlayerText;
	public Text Level2PlayerText;

	public Text StatisticLevelAndGradeText;

	public Text NumSilverPlayerText;
	public Text NumGoldPlayerText;

	public Text StatisticNumSilverPlayerText;
	public Text StatisticNumGoldPlayerText;

	public Text StatisticXPPlayerText;

	public Text XPPlayerText;

	public Text StatisticKillsText;
	public Text StatisticHeadShotsText;
	public Text StatisticDeathsText;
	public Text StatisticTotalGamesText;

	public Image PlayerRank;
	public Image PlayerRank2;

	public Image XPImage;

	public static MainPanel Instance { get; private set; }

	public GameObject StatisticPanel;
	public GameObject AddGoldButton;
	public GameObject VKFollow;
	public GameObject FBFollow;

	void Start () 
	{
		Instance = this;

		Hide ();

		HideStatisticPanel ();
	}

	public void InitFollowPanel()
	{
		// Players whose language is RU or UA see the VK follow button, and every other language
		// gets the FB one.
		if (GameInfo.Lang == "RU" || GameInfo.Lang == "UA") 
		{
			VKFollow.SetActive (true);
			FBFollow.SetActive (false);
		}
		else
		{
			VKFollow.SetActive (false);
			FBFollow.SetActive (true);
		}
	}


	public void ShowStatisticPanel()
	{
		if (LobbyShop.ShopInterface.SelectedCategory == ShopCategory.None && Options.Instance.gameObject.transform.localScale.x == 0)
		{
			// Opens only when no shop category is open, options are hidden and the more-coins window
			// is hidden, all judged by scale x being zero.
			if (LobbyShop.Instance.GetMoreCoinsWindow.transform.localScale.x == 0)
			{
				StatisticPanel.transform.localScale = new Vector3 (1,1,1);

				// In these two lobby states the server/store panel is swapped for the back button
				// while statistics are open, and HideStatisticPanel reverses the swap.
				if (PLobby.MyLoobyState == PLobbyState.ServersOrStorePanel || PLobby.MyLoobyState == PLobbyState.LobbyPanel)
				{
					PLobby.Instance.ServersOrStorePanel.SetActive(false);
					PLobby.Instance.BackButton.SetActive(true);
				}

				UpdateInfo ();
			}
		}
	
	}

	public void HideStatisticPanel()
	{
		StatisticPanel.transform.localScale = new Vector3 (0,0,0);

		// Unity's null check skips the panel swap when no PLobby instance is present, as can
		// happen when Start calls this.
		if (PLobby.Instance) 
		{
		if (PLobby.MyLoobyState == PLobbyState.ServersOrStorePanel || PLobby.MyLoobyState == PLobbyState.LobbyPanel)
		{
			PLobby.Instance.ServersOrStorePanel.SetActive(true);
			PLobby.Instance.BackButton.SetActive(false);
		}
		}
	}


	public void Show()
	{
		this.transform.localScale = new Vector3 (1,1,1);
		UpdateInfo ();
		// While creating a room or in the lobby panel, the add-gold and options buttons are
		// hidden, and Show never turns them back on.
		if (PLobby.MyLoobyState == PLobbyState.CreateRoom || PLobby.MyLoobyState == PLobbyState.LobbyPanel) 
		{
			AddGoldButton.SetActive(false);
			if (Options.Instance) {
				Options.Instance.OptionsButton.SetActive (false);
			}
		} 
	}

	public void Hide()
	{
		this.transform.localScale = new Vector3 (0, 0, 0);
	}

	public void UpdateInfo()
	{

		string PlayerRankName = "Trainee";
		Sprite RankSprite;

		int XPstage = 0;

		int XPneedForNextLev = 0;

	
		NamePlayerText.text = GameInfo.PlayerName;
		Name2PlayerText.text = GameInfo.PlayerName;

		XPPlayerText.text = GameInfo.Experience.ToString () + " XP";


		// The "00000" format pads to five digits, so 42 coins shows as 00042.
		NumSilverPlayerText.text = LobbyInventory.SilverCoins.ToString("00000");

		if (NumGoldPlayerText) {
			NumGoldPlayerText.text = LobbyInventory.GoldCoins.ToString ("00000");
		}

		// GetRankAndGrade writes the level straight into GameInfo.PlayerLevel and returns XPstage,
		// the total that the XP bar and the "OUT OF" text measure against.
		GameInfo.Instance.GetRankAndGrade (GameInfo.Experience, out PlayerRankName, out RankSprite, out GameInfo.PlayerLevel, out XPstage);

		PlayerRank.sprite = RankSprite;
		PlayerRank2.sprite = RankSprite;


		XPneedForNextLev = XPstage - GameInfo.Experience;

		// The fill is experience over that total, so 250 of 1000 XP gives 0.25.
		XPImage.fillAmount = (float)GameInfo.Experience / (float)XPstage;

		Debug.Log ("XP to get next lev = " + XPstage + " Need to get lev " + XPneedForNextLev);


		LevelPlayerText.text = "LVL "  + GameInfo.PlayerLevel.ToString("00");
		Level2PlayerText.text = "LVL "  + GameInfo.PlayerLevel.ToString("00");

		StatisticLevelAndGradeText.text = "LEVEL " + GameInfo.PlayerLevel.ToString("00") + " " + PlayerRankName;

		StatisticXPPlayerText.text = GameInfo.Experience + " OUT OF " + XPstage + " XP";

		StatisticNumSilverPlayerText.text = LobbyInventory.SilverCoins.ToString("00000");

		if (StatisticNumGoldPlayerText) {
			StatisticNumGoldPlayerText.text = LobbyInventory.GoldCoins.ToString ("00000");
		}

		StatisticKillsText.text = "KILLS IN TOTAL: " + GameInfo.KillsTotal.ToString ();
		StatisticHeadShotsText.text = "HEADSHOTS: " + GameInfo.HeadShots.ToString ();
		StatisticDeathsText.text = "DEATHS: " + GameInfo.DeathTotal.ToString ();
		StatisticTotalGamesText.text = "TOTAL GAMES PLAYED: " + GameInfo.TotalRounds.ToString ();
	}
}
