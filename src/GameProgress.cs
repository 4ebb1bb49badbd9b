/*
 * Shows an end-of-match summary panel, hidden and shown by scaling its transform between zero and
 * one instead of deactivating it. ShowGameProgress compares the current totals in GameInfo and
 * LobbyInventory with their Old snapshots. If any of them differs, it fills in the differences,
 * plus a congratulation and rank sprite when the rank has changed. If none differs, it goes
 * straight to HideGameProgress. HideGameProgress and NotShowGameProgress both return to the lobby
 * panel, request the room list and push statistics. HideGameProgress then calls
 * ReStroeGameProgress, while NotShowGameProgress first rolls the totals back to the Old values.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameProgress : MonoBehaviour {
	public Text CongrText;
	public Text RankText;
	public Text CoinsText;
	public Text XPText;
	public Text KilledText;
	public Text DeathText;
	/// <summary>
	/// Set in Awake, so other scripts can use it from their own Start; if several panels exist, the
	/// last one to run Awake wins.
	/// </summary>
	public static GameProgress Instance { get; private set;}

	//Выясняем какое обновление звания в конце матча
	public Image Rank1;
	public Image Rank2;

	void Awake () {
		Instance = this;
	}

	void Start () {
		// A zero scale hides the panel while its GameObject stays active, so StartCoroutine and
		// Invoke on this object still run.
		transform.localScale = new Vector3(0,0,0);
	}

	public void ShowGameProgress() {
		transform.localScale = new Vector3(1,1,1);

		//Отключаем вход в лобби, так как мы уже в лобби
		PLobby.Instance.ConnectingPanel.SetActive(false);

		//Обновляем данные об оружии
		if (LogIn.Instance)
			StartCoroutine(LogIn.Instance.SetActiveWeapoonUserData());

		//Если в матче поменялись характеристики бойца
		if (LobbyInventory.OldSilverCoins != LobbyInventory.SilverCoins || GameInfo.OldExperience != GameInfo.Experience ||
		    GameInfo.OldKillsTotal != GameInfo.KillsTotal || GameInfo.OldDeathTotal != GameInfo.DeathTotal) {

			//Записываем гибель бойца в аналитику
			if (GoldAnalytics.Instance)
				GoldAnalytics.Instance.LogNumDead(GameInfo.DeathTotal - GameInfo.OldDeathTotal);

			//Обновили ли мы свое звание
			string Rang = string.Empty;
			Sprite RankSprite;
			int XPStage, RankId;
			GameInfo.Instance.GetRankAndGrade(GameInfo.Experience, out Rang, out RankSprite, out RankId, out XPStage);

			//Если повысили звание
			if (GameInfo.PlayerLevel != RankId) { 
				//Обновили ли мы свое звание
				GameInfo.PlayerLevel = RankId;

				//Show congratulations
				CongrText.gameObject.SetActive(true);
				// GameInfo.Lang picks the text: "RU" and "UA" use MenuLang strings, and any other
				// value falls through to English.
				if (GameInfo.Lang == "RU") 
					CongrText.text = MenuLang.CongrTextRU;
				else if (GameInfo.Lang == "UA") 
					CongrText.text = MenuLang.CongrTextUA;
				else 
					CongrText.text = "CONGRATULATIONS!";


				if (GameInfo.Lang == "RU") 
					RankText.text = MenuLang.RankTextRU+Rang;
				else if (GameInfo.Lang == "UA") 
					RankText.text = MenuLang.RankTextUA+Rang;
				else 
					RankText.text = "YOUR MILITARY RANK: "+Rang;

				Rank1.sprite = RankSprite;
				Rank2.sprite = RankSprite;

			} else {
				// Clears a congratulation left visible by an earlier call.
				CongrText.gameObject.SetActive(false); 
			}

			//Заменяем значения игровой ситуации
			if (GameInfo.Lang == "RU") 
				CoinsText.text = MenuLang.CoinsTextRU+(LobbyInventory.SilverCoins-LobbyInventory.OldSilverCoins).ToString()+MenuLang.CoinsNameRU;
			else if (GameInfo.Lang == "UA") 
				CoinsText.text = MenuLang.CoinsTextUA+(LobbyInventory.SilverCoins-LobbyInventory.OldSilverCoins).ToString()+MenuLang.CoinsNameUA;
			else 
				CoinsText.text = "YOU'VE EARNED: "+(LobbyInventory.SilverCoins-LobbyInventory.OldSilverCoins).ToString()+" COINS";
			
			// Each figure is the current total minus its Old snapshot. For example, Experience
			// 1250 with OldExperience 1000 prints 250, and a total below its snapshot prints a
			// negative number.
			if (GameInfo.Lang == "RU") 
				XPText.text = MenuLang.XPTextRU+(GameInfo.Experience-GameInfo.OldExperience).ToString()+MenuLang.XPNameRU;
			else if (GameInfo.Lang == "UA") 
				XPText.text = MenuLang.XPTextUA+(GameInfo.Experience-GameInfo.OldExperience).ToString()+MenuLang.XPNameUA;
			else 
				XPText.text = "YOU HAVE GOT: "+(GameInfo.Experience-GameInfo.OldExperience).ToString()+" EXPERIENCE";

			if (GameInfo.Lang == "RU") 
				KilledText.text = MenuLang.KilledTextRU+(GameInfo.KillsTotal-GameInfo.OldKillsTotal).ToString()+MenuLang.KillNameRU;
			else if (GameInfo.Lang == "UA") 
				KilledText.text = MenuLang.KilledTextUA+(GameInfo.KillsTotal-GameInfo.OldKillsTotal).ToString()+MenuLang.KillNameUA;
			else 
				KilledText.text = "YOU KILLED: "+(GameInfo.KillsTotal-GameInfo.OldKillsTotal).ToString()+string.Empty;
			
			if (GameInfo.Lang == "RU") 
				DeathText.text = MenuLang.DeathTextRU+(GameInfo.DeathTotal-GameInfo.OldDeathTotal).ToString()+MenuLang.KilledNameRU;
			else if (GameInfo.Lang == "UA") 
				DeathText.text = MenuLang.DeathTextUA+(GameInfo.DeathTotal-GameInfo.OldDeathTotal).ToString()+MenuLang.KilledNameUA;
			else 
				DeathText.text = "YOU WERE KILLED: "+(GameInfo.DeathTotal-GameInfo.OldDeathTotal).ToString()+" TIMES";
		} else
			HideGameProgress ();
		
	}

	public void HideGameProgress() {
		transform.localScale = new Vector3(0,0,0);

		//Включаем заново вход в лобби
		Debug.LogError("Photon state "+PhotonNetwork.connectionState);
		PLobby.MyLoobyState = PLobbyState.LobbyPanel;
		// The room list is only requested while Photon is connected or connecting. ShowRoomBrowser
		// is invoked by name two seconds later, so renaming that method stops the call.
		if (PhotonNetwork.connected || PhotonNetwork.connecting) {
			Debug.Log("Try get room list");
			PhotonNetwork.GetRoomList();
			Invoke("ShowRoomBrowser", 2.0f);
		}
		PLobby.Instance.ConnectingPanel.SetActive(true);

		//Сохраняем игровой профиль
		GameInfo.Instance.ReStroeGameProgress();

		// The null check lets this path run when no LogIn object is present.
		if (LogIn.Instance)
			StartCoroutine(LogIn.Instance.SetPlayerStatisticData(string.Empty));

	}

	public void NotShowGameProgress() {
		transform.localScale = new Vector3(0,0,0);

		// Restoring the Old values discards the match's changes before the statistics are sent.
		// Unlike HideGameProgress, this path does not call ReStroeGameProgress.
		LobbyInventory.SilverCoins = LobbyInventory.OldSilverCoins;
		GameInfo.Experience = GameInfo.OldExperience;
		GameInfo.KillsTotal = GameInfo.OldKillsTotal;
		GameInfo.DeathTotal = GameInfo.OldDeathTotal;

		//Включаем заново вход в лобби
		Debug.LogError("Photon state "+PhotonNetwork.connectionState);
		PLobby.MyLoobyState = PLobbyState.LobbyPanel;
		if (PhotonNetwork.connected || PhotonNetwork.connecting) {
			Debug.Log("Try get room list");
			PhotonNetwork.GetRoomList();
			Invoke("ShowRoomBrowser", 2.0f);
		}
		PLobby.Instance.ConnectingPanel.SetActive(true);

		if (LogIn.Instance)
			StartCoroutine(LogIn.Instance.SetPlayerStatisticData(string.Empty));

	}

	/// <summary>
	/// Target of the delayed Invoke in both hide paths.
	/// </summary>
	public void ShowRoomBrowser() {
		RoomsBrowser.Instance.Show();
	}
}
