/*
 * Runs an in-game panel that is both the settings window and the scoreboard: it is shown and
 * hidden by scaling, edits mouse-look sensitivity, and builds one row per player under a container
 * object. ShapeOptionsLidboard reads player lists from PhotonServer, calling AddDescription for
 * team header rows and AddNewEntry for player rows. Both find a row by its GameObject name in
 * LeedItemsTerrors or LeedItemsContras, or create one, then pass it to a Push method that fills in
 * text, admin buttons and color. Sibling indexes are derived from each player's position in
 * PhotonServer's lists, so the container reads Terror header, Terror players, Contra header,
 * Contra players. Start must run before the other methods, because it sets Instance, ItemContainer
 * and the localized header strings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class OptionsGame : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run.
	/// </summary>
	public static OptionsGame Instance { get; private set; }

	public GameObject LinePrefab;

	public GameObject DescriptionPrefab;

	/// <summary>
	/// Any value assigned in the Inspector is replaced in Start by the first child of this object's
	/// first child.
	/// </summary>
	public GameObject ItemContainer;

	public Text OptionsLookSensevitySliderValue;
	public Text EditTXT;

	public Slider OptionsLookSensevitySlider;

	/// <summary>
	/// Holds the Contra header row, named "Contra", alongside the Contra player rows, each named
	/// after its player; every lookup in this class matches on those names.
	/// </summary>
	public List <GameObject> LeedItemsContras = new List <GameObject> ();
	/// <summary>
	/// Holds the Terror header row, named "Terror", alongside the Terror player rows, each named
	/// after its player.
	/// </summary>
	public List <GameObject> LeedItemsTerrors = new List <GameObject> ();

	int CountDown = 8;

	float MyTime;

	/// <summary>
	/// These header strings are filled in Start according to GameInfo.Lang, and
	/// ShapeOptionsLidboard concatenates them into team headers.
	/// </summary>
	string RedTeamWin;
	string BlueTeamWin;
	string RoundDraw;
	string InfectionWin;
	string SurvWin;
	string ComandWin;
	string PlayersText;

	void Start()
	{
		Instance = this;

		// This is a fixed path: the first child of the first child. Every row created later is
		// parented under this object.
		ItemContainer = gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
		// Scales the panel to zero and starts the SetOptionsData coroutine, so LogIn.Instance must
		// already exist when Start runs.
		HideOptionsWindow ();


		if (GameInfo.Lang == "RU") 
		{
			RedTeamWin = MenuLang.RedTeamWinRU;
			BlueTeamWin = MenuLang.BlueTeamWinRU;
			RoundDraw = MenuLang.DrawRU;
			InfectionWin = MenuLang.InfectedWinRU;
			SurvWin = MenuLang.SurvWinRU;
			ComandWin = MenuLang.WinTextRU;
			PlayersText = MenuLang.PlayersTextRU;
		} 
		else if (GameInfo.Lang == "UA") 
		{
			RedTeamWin = MenuLang.ReadTeamWinUA;
			BlueTeamWin = MenuLang.BlueWinTeamUA;
			RoundDraw = MenuLang.DrawUA;
			InfectionWin = MenuLang.InfectedWinUA;
			SurvWin = MenuLang.SurvWinUA;
			ComandWin = MenuLang.WinTextUA;
			PlayersText = MenuLang.PlayersTextUA;
		} 
		else 
		{
			RedTeamWin = "Red Team";
			BlueTeamWin = "Blue Team";
			RoundDraw = "Round draw!";
			InfectionWin = "Infected";
			SurvWin = "Survivors";
			ComandWin = "Wins!";
			// The leading space is needed because this text is appended straight after a number,
			// as in "Blue Team - 4 players".
			PlayersText = " players";
		}
			
		// The edit text is visible only in Builder mode and hidden in every other mode.
		if (GameInfo.GameMode == "Builder")
			EditTXT.gameObject.SetActive (true);
		else
			EditTXT.gameObject.SetActive (false);
	}

	public void ShapeOptionsLidboard()
	{
		// This is called before any of PhotonServer's leaderboard lists are read, whatever the
		// game mode.
		PhotonServer.Instance.CreateAllPlayersLeedBoardForDM();

		// DM and Builder use a single list with no header rows; every player is filed as "Contra"
		// and keeps the AllowEdit flag and PhotonID.
		if (GameInfo.GameMode == "DM" || GameInfo.GameMode == "Builder")
		{
			if (PhotonServer.Instance.AllLidPlayersDM.Count > 0)
			{
				for (int i = 0; i <= PhotonServer.Instance.AllLidPlayersDM.Count - 1; i++)
				{
					AddNewEntry(PhotonServer.Instance.AllLidPlayersDM[i].NamePlayer, PhotonServer.Instance.AllLidPlayersDM[i].ScoreNum, PhotonServer.Instance.AllLidPlayersDM[i].NumDeath, "Contra",PhotonServer.Instance.AllLidPlayersDM[i].AllowEdit, PhotonServer.Instance.AllLidPlayersDM[i].PhotonID);
				}
			}
		} 
		else 
		{
			// In English TDM, if GetNumTerror returns 3, the header text is "Red Team - 3
			// players". In Infection, Zombie and Invasion the team is labelled "Infected" instead.
			if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
				AddDescription (InfectionWin + " - " + PhotonServer.Instance.GetNumTerror () + PlayersText, "Terror");
			else
				AddDescription (RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror () + PlayersText, "Terror");

			// The header is added before the team's players, so the header's sibling index is set
			// before the player rows are placed after it.
			for (int i = 0; i <= PhotonServer.Instance.LidPlayersTerror.Count - 1; i++)
			{
				AddNewEntry(PhotonServer.Instance.LidPlayersTerror[i].NamePlayer, PhotonServer.Instance.LidPlayersTerror[i].ScoreNum, PhotonServer.Instance.LidPlayersTerror[i].NumDeath, "Terror", false, PhotonServer.Instance.LidPlayersTerror[i].PhotonID);
			}

			if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
				AddDescription (SurvWin + " - " + PhotonServer.Instance.GetNumContra () + PlayersText, "Contra");
			else
				AddDescription (BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra () + PlayersText, "Contra");
			
			for (int i = 0; i <= PhotonServer.Instance.LidPlayersContra.Count - 1; i++)
			{
				AddNewEntry(PhotonServer.Instance.LidPlayersContra[i].NamePlayer, PhotonServer.Instance.LidPlayersContra[i].ScoreNum, PhotonServer.Instance.LidPlayersContra[i].NumDeath, "Contra", false, PhotonServer.Instance.LidPlayersContra[i].PhotonID);
			}
		}
	}

	/// <summary>
	/// Updates the team header row in place if one exists, or creates one from DescriptionPrefab.
	/// The row is stored in the team's list under the name "Terror" or "Contra".
	/// </summary>
	public void AddDescription(string Description,string ID)
	{
		if (ID == "Terror") 
		{
			for (int i = 0; i <= LeedItemsTerrors.Count - 1; i++)
			{
				if (LeedItemsTerrors [i].name == "Terror")
				{
					// An existing Terror header is moved to the top of the container, and Terror
					// player rows are then placed from index 1.
					LeedItemsTerrors [i].transform.SetSiblingIndex (0);

					PushDescriptionInfo (LeedItemsTerrors [i],Description,ID);

					return;
				}
			}
			// A newly created header is not given a sibling index here; SetParent leaves it as the
			// container's last child.
			LeedItemsTerrors.Add (Instantiate (DescriptionPrefab));
			LeedItemsTerrors[LeedItemsTerrors.Count -1].name = "Terror";
			LeedItemsTerrors [LeedItemsTerrors.Count - 1].transform.SetParent (ItemContainer.transform, false);

			PushDescriptionInfo (LeedItemsTerrors [LeedItemsTerrors.Count - 1],Description,ID);
		} 
		else 
		{
			for (int i = 0; i <= LeedItemsContras.Count - 1; i++)
			{
				if (LeedItemsContras [i].name == "Contra")
				{
					// The Contra header goes after the Terror header and all Terror rows. For
					// example, with 3 Terror players it takes index 4, and Contra rows then start
					// at index 5.
					LeedItemsContras [i].transform.SetSiblingIndex (PhotonServer.Instance.LidPlayersTerror.Count +1);

					PushDescriptionInfo (LeedItemsContras [i],Description,ID);
					return;
				}
			}
			LeedItemsContras.Add (Instantiate (DescriptionPrefab));
			LeedItemsContras[LeedItemsContras.Count -1].name = "Contra";
			LeedItemsContras [LeedItemsContras.Count - 1].transform.SetParent (ItemContainer.transform, false);

			PushDescriptionInfo (LeedItemsContras [LeedItemsContras.Count - 1],Description,ID);
		}


	}

	/// <summary>
	/// Writes the header text into the first grandchild Text. A Terror header turns red outside
	/// Infection, Zombie and Invasion, and a Contra header turns blue; in any other case the row
	/// keeps its current color.
	/// </summary>
	public void PushDescriptionInfo(GameObject LeedItem,string Description,string ID)
	{
		if (ID == "Terror") 
		{
			LeedItem.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().text = Description;

			if (ID == "Terror" && GameInfo.GameMode != "Infection" && GameInfo.GameMode != "Zombie" && GameInfo.GameMode != "Invasion")
				LeedItem.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.red; 
			else if (ID == "Contra")
				LeedItem.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.blue; 
		} 
		else 
		{
			LeedItem.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().text = Description;

			if (ID == "Terror" && GameInfo.GameMode != "Infection" && GameInfo.GameMode != "Zombie" && GameInfo.GameMode != "Invasion")
				LeedItem.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.red; 
			else if (ID == "Contra")
				LeedItem.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.blue; 
		}
	}

	/// <summary>
	/// Rows are keyed by GameObject name, which is set to the player name, so two players with the
	/// same name share one row. A player who switched team first has his row moved to the new
	/// team's list; an existing row is then found there and refilled.
	/// </summary>
	public void AddNewEntry( string NamePlayer, int ScoreNum, int NumDeath, string IDCommand, bool admin = false, PhotonPlayer player = null)
	{
		// Team is the list that matches IDCommand; any ID other than "Terror" counts as Contra.
		List <GameObject> Team = IDCommand == "Terror" ? LeedItemsTerrors : LeedItemsContras;
		List <GameObject> OtherTeam = IDCommand == "Terror" ? LeedItemsContras : LeedItemsTerrors;
		// Only the list membership moves here. The GameObject's place in the container is set
		// below through its sibling index.
		int Moved = OtherTeam.FindIndex (row => row.name == NamePlayer);
		if (Moved >= 0)
		{
			Team.Add (OtherTeam [Moved]);
			OtherTeam.RemoveAt (Moved);
		}
		// The Terror list is searched first. An existing row is refilled and the method returns,
		// so the ban setup at the end runs only for newly created rows.
		for (int i = 0; i <= LeedItemsTerrors.Count - 1; i++)
		{

			if (LeedItemsTerrors[i].name == NamePlayer)
			{
				

					// The index is one past the player's position in LidPlayersTerror, which
					// leaves index 0 for the header. If the name is not in that list, FindIndex
					// returns -1 and the row is placed at index 0.
					LeedItemsTerrors[i].transform.SetSiblingIndex (PhotonServer.Instance.LidPlayersTerror.FindIndex (entry => entry.NamePlayer == NamePlayer) + 1);

				PushEntryTerrorInfo (LeedItemsTerrors [i],NamePlayer,ScoreNum,NumDeath,IDCommand,admin);


				return;
			}
		}
		for (int i = 0; i <= LeedItemsContras.Count - 1; i++)
		{
			if (LeedItemsContras[i].name == NamePlayer)
			{

					// The index is the player's position in LidPlayersContra plus the Terror
					// block, which is the header plus the Terror rows, plus the Contra header.
					// With 3 Terror players, the first Contra player gets 0 + 1 + 3 + 1 = 5.
					LeedItemsContras [i].transform.SetSiblingIndex (PhotonServer.Instance.LidPlayersContra.FindIndex (entry => entry.NamePlayer == NamePlayer) + 1 + PhotonServer.Instance.LidPlayersTerror.Count + 1);

				PushEntryItemInfo (LeedItemsContras [i], NamePlayer, ScoreNum, NumDeath, IDCommand, admin);
				return;
			}
		}

		// A new row is built from LinePrefab and named after the player, which lets later calls
		// find it by name.
		if (IDCommand == "Terror") 
		{
			LeedItemsTerrors.Add (Instantiate (LinePrefab));
			LeedItemsTerrors[LeedItemsTerrors.Count -1].name = NamePlayer;
			LeedItemsTerrors [LeedItemsTerrors.Count - 1].transform.SetParent (ItemContainer.transform, false);
			LeedItemsTerrors [LeedItemsTerrors.Count - 1].transform.SetSiblingIndex (PhotonServer.Instance.LidPlayersTerror.FindIndex (entry => entry.NamePlayer == NamePlayer)+ 1);
			PushEntryItemInfo (LeedItemsTerrors[LeedItemsTerrors.Count  -1], NamePlayer, ScoreNum, NumDeath, IDCommand, admin);
		} 
		else 
		{
			LeedItemsContras.Add (Instantiate (LinePrefab));
			LeedItemsContras[LeedItemsContras.Count -1].name = NamePlayer;
			LeedItemsContras [LeedItemsContras.Count - 1].transform.SetParent (ItemContainer.transform, false);
				LeedItemsContras [LeedItemsContras.Count - 1].transform.SetSiblingIndex (PhotonServer.Instance.LidPlayersContra.FindIndex (entry => entry.NamePlayer == NamePlayer) + 1 + PhotonServer.Instance.LidPlayersTerror.Count + 1);

			PushEntryItemInfo (LeedItemsContras[LeedItemsContras.Count  -1], NamePlayer, ScoreNum, NumDeath, IDCommand, admin);
		}
		// After a row is created it is the last element of Team, because Team is the same list the
		// row was just added to.
		BanSystem ban = Team [Team.Count - 1].GetComponentInChildren<BanSystem> ();
		if (ban)
		{
			ban.player = player;
			ban.PlayerName = NamePlayer;
		}
	}


	/// <summary>
	/// Does the same work as PushEntryItemInfo, except that it has no Invasion color case.
	/// AddNewEntry uses it only to refresh an existing Terror row.
	/// </summary>
	public void PushEntryTerrorInfo(GameObject Item,  string NamePlayer, int ScoreNum, int NumDeath, string IDCommand, bool admin = false)
	{
		// The row layout under child 0 is: child 0 is the name, child 1 the score, child 2 the
		// deaths, children 3 to 5 are always hidden, and children 6 and 7 are the admin buttons.
		Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().text = NamePlayer;
		Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().text = ScoreNum.ToString() ;
		Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().text = NumDeath.ToString();
		Item.transform.GetChild (0).gameObject.transform.GetChild (3).gameObject.SetActive(false);
		Item.transform.GetChild (0).gameObject.transform.GetChild (4).gameObject.SetActive(false);
		Item.transform.GetChild (0).gameObject.transform.GetChild (5).gameObject.SetActive(false);

		// In Builder mode exactly one admin button is shown: child 6 for an admin and child 7
		// otherwise. Both buttons get the player name, so whichever one is visible acts on this
		// player.
		if (GameInfo.GameMode == "Builder") 
		{
			if (admin) 
			{
				Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.SetActive (true);
				Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.SetActive (false);

				AdminRightsButton a = Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.GetComponent<AdminRightsButton>();
				AdminRightsButton b = Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.GetComponent<AdminRightsButton>();

				if (a)
					a.PlayerName = NamePlayer;
				if (b)
					b.PlayerName = NamePlayer;
			} 
			else 
			{
				Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.SetActive (false);
				Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.SetActive (true);

				AdminRightsButton a = Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.GetComponent<AdminRightsButton>();
				AdminRightsButton b = Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.GetComponent<AdminRightsButton>();

				if (a)
					a.PlayerName = NamePlayer;
				if (b)
					b.PlayerName = NamePlayer;
			}
		} 
		else 
		{
			Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.SetActive (false);
			Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.SetActive (false);
		}




		// The local player's row is always green, whatever the team or mode.
		if (GameInfo.PlayerName == NamePlayer) 
		{
			Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.green;
			Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().color = Color.green;
			Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().color = Color.green;
		} 
		else 
		{
			// If no branch matches, for example in DM, the row keeps whatever color it already
			// had, which for a reused row is the color from its last update.
			if (IDCommand == "Terror" && (GameInfo.GameMode == "TDM" || GameInfo.GameMode == "Classic")) 
			{
				Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.red;
				Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().color = Color.red;
				Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().color = Color.red;	
			} 
			else if (GameInfo.GameMode != "DM" && GameInfo.GameMode != "Builder" && IDCommand == "Contra")
			{
				Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.blue;
				Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().color = Color.blue;
				Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().color = Color.blue;
			}
		}

	}
	/// <summary>
	/// Fills a player row for new rows of either team and for refreshed Contra rows. Its layout and
	/// rules are the same as PushEntryTerrorInfo, plus one Invasion case.
	/// </summary>
	public void PushEntryItemInfo(GameObject Item,  string NamePlayer, int ScoreNum, int NumDeath, string IDCommand, bool admin = false)
	{
		Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().text = NamePlayer ;
		Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().text = ScoreNum.ToString() ;
		Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().text = NumDeath.ToString();
		Item.transform.GetChild (0).gameObject.transform.GetChild (3).gameObject.SetActive(false);
		Item.transform.GetChild (0).gameObject.transform.GetChild (4).gameObject.SetActive(false);
		Item.transform.GetChild (0).gameObject.transform.GetChild (5).gameObject.SetActive(false);

		if (GameInfo.GameMode == "Builder") 
		{
			if (admin) 
			{
				Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.SetActive (true);
				Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.SetActive (false);

				AdminRightsButton a = Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.GetComponent<AdminRightsButton>();
				AdminRightsButton b = Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.GetComponent<AdminRightsButton>();

				if (a)
					a.PlayerName = NamePlayer;
				if (b)
					b.PlayerName = NamePlayer;
			} 
			else 
			{
				Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.SetActive (false);
				Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.SetActive (true);

				AdminRightsButton a = Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.GetComponent<AdminRightsButton>();
				AdminRightsButton b = Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.GetComponent<AdminRightsButton>();

				if (a)
					a.PlayerName = NamePlayer;
				if (b)
					b.PlayerName = NamePlayer;
			}
		} 
		else 
		{
			Item.transform.GetChild (0).gameObject.transform.GetChild (6).gameObject.SetActive (false);
			Item.transform.GetChild (0).gameObject.transform.GetChild (7).gameObject.SetActive (false);
		}





		if (GameInfo.PlayerName == NamePlayer) 
		{
			Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.green;
			Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().color = Color.green;
			Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().color = Color.green;
		} 
		else 
		{
			if (IDCommand == "Terror" && (GameInfo.GameMode == "TDM" || GameInfo.GameMode == "Classic")) 
			{
				Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.red;
				Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().color = Color.red;
				Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().color = Color.red;	
			} 
			else if (GameInfo.GameMode != "DM" && GameInfo.GameMode != "Builder" && IDCommand == "Contra")
			{
				Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = Color.blue;
				Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().color = Color.blue;
				Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().color = Color.blue;
			}
			else if (IDCommand == "Terror" && GameInfo.GameMode == "Invasion")
			{
				// Terror rows in Invasion mode get this fixed custom color; red is reserved for
				// TDM and Classic.
				Item.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<Text> ().color = new Color( 0.99f,0.81f,0.27f);
				Item.transform.GetChild (0).gameObject.transform.GetChild (1).GetComponent<Text> ().color = new Color( 0.99f,0.81f,0.27f);
				Item.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<Text> ().color = new Color( 0.99f,0.81f,0.27f);
			}
		}

	}

	/// <summary>
	/// Removes every row named after the player from both lists. Destroy takes effect at the end of
	/// the current frame, and RemoveAt drops the list reference immediately.
	/// </summary>
	public void DeleteEntry(string NamePlayer)
	{
		for (int i = 0; i <= LeedItemsTerrors.Count - 1; i ++)
		{
			if (NamePlayer == LeedItemsTerrors [i].name) 
			{
				Destroy (LeedItemsTerrors [i]);
				LeedItemsTerrors.RemoveAt (i);
			}
		}
		for (int i = 0; i <= LeedItemsContras.Count - 1; i ++)
		{
			if (NamePlayer == LeedItemsContras [i].name) 
			{
				Destroy (LeedItemsContras [i]);
				LeedItemsContras.RemoveAt (i);
			}
		}

	}

	/// <summary>
	/// Showing works by restoring the scale rather than activating the object, which mirrors
	/// HideOptionsWindow.
	/// </summary>
	public void ShowOptionsWindow()
	{
		transform.localScale = new Vector3 (1, 1, 1);

		// The slider and its label are loaded from the stored sensitivity each time the window
		// opens, so they reflect changes made elsewhere.
		OptionsLookSensevitySlider.value = Options.MouseSensevity;
		OptionsLookSensevitySliderValue.text = Options.MouseSensevity.ToString ();
	}

	/// <summary>
	/// Saves the slider value and applies it to both look axes of the mobile input when that
	/// instance exists.
	/// </summary>
	public void ChangeSensetive()
	{
		Options.MouseSensevity = OptionsLookSensevitySlider.value;
		OptionsLookSensevitySliderValue.text = OptionsLookSensevitySlider.value.ToString ();

		if (vp_FPInputMobile.Instance)
			vp_FPInputMobile.Instance.MouseLookSensitivity.x = Options.MouseSensevity;

		if (vp_FPInputMobile.Instance)
			vp_FPInputMobile.Instance.MouseLookSensitivity.y = Options.MouseSensevity;

		// ZoomButton is asked to re-check its state after the sensitivity changes, if that
		// instance exists.
		if (ZoomButton.Instance)
			ZoomButton.Instance.CheckSniperOrZoom();
	}

	/// <summary>
	/// Also called from Start, so the SetOptionsData coroutine runs both at startup and on every
	/// close.
	/// </summary>
	public void HideOptionsWindow()
	{
		// Scaling to zero hides the panel but keeps the GameObject active. StartCoroutine on this
		// component needs an active GameObject.
		transform.localScale = new Vector3 (0, 0, 0);
		StartCoroutine(LogIn.Instance.SetOptionsData ());
	}

	/// <summary>
	/// Quitting is delegated to GameInfo.Instance, which must exist when this is called.
	/// </summary>
	public void QuitGame()
	{
		GameInfo.Instance.QuitGame ();
	}
}
