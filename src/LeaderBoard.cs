using UnityEngine;
using UnityEngine.UI;

using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Kills leaderboard shown in pages of 20, with the player's own position used as a paging limit.
/// </summary>
public class LeaderBoard : MonoBehaviour {
	public static LeaderBoard Instance { get; private set;}
	public GameObject	LeadBoardWindow;
	public GameObject	LeadBoardContainer;
	public GameObject 	LeadBoardPrefab;
	public GameObject 	SwitchLBPrefab;
	public Text PosText;

	/// <summary>
	/// Zero-based start position of the current page.
	/// </summary>
	private int showLBFrom;
	/// <summary>
	/// Zero-based, as returned by the service. It stays 0 until the GetMyPosition reply arrives.
	/// </summary>
	private int MyPosition;

	void Start () {
		Instance = this;
		CloseLeaderBoard();
	}
		
	public void OpenLeaderBoard() {
		showLBFrom = 0;
		LeadBoardWindow.SetActive(true);
		//Отключаем вход в лобби, так как мы уже в лобби
		PLobby.Instance.OpenLeedBoardLobby();

		RenewInfo();
	}

	public void CloseLeaderBoard() {
		LeadBoardWindow.SetActive(false);
	}

	public void RenewInfo() {
		// Both requests are asynchronous. The page switch can be built before MyPosition updates,
		// so its forward limit may use the previous position.
		GetMyPosition();

		ClearLeaderBoard();
		GetLeaderboard(showLBFrom, 20);
	}

	public void ClearLeaderBoard() {
		Transform[] t = LeadBoardContainer.GetComponentsInChildren<Transform>();
		// Index 0 is the container's own Transform, so the loop stops at 1. It runs in reverse so
		// children are destroyed from the end.
		for (int i = t.Length-1; i >= 1; i--)
			Destroy(t[i].gameObject);
		
	}

	/// <summary>
	/// Builds the page switch. It is called both before and after the rows, so it appears at the
	/// top and the bottom of the list.
	/// </summary>
	public void InstantiateRoomSwitch() {
		GameObject iGO = Instantiate (SwitchLBPrefab) as GameObject;
		iGO.transform.SetParent(LeadBoardContainer.transform, false);

		//Убираем кнопку отмотки назад если мы на первом экране
		if (showLBFrom <= 0) 
			iGO.GetComponent<SwitchLeaderBoard>().DecreaseButton.GetComponent<Button>().interactable = false;
		
		//Убираем кнопку отмотки вперед если мы в конце листа
		if ((MyPosition <= 100 && showLBFrom+20 >= 100) || (MyPosition > 100 && showLBFrom+20 > MyPosition)) {
			iGO.GetComponent<SwitchLeaderBoard>().NumRooms.text = (showLBFrom+1).ToString()+" - "+(showLBFrom+20).ToString();
			iGO.GetComponent<SwitchLeaderBoard>().IncreaseButton.GetComponent<Button>().interactable = false;
		}
		else
			iGO.GetComponent<SwitchLeaderBoard>().NumRooms.text = (showLBFrom+1).ToString()+" - "+(showLBFrom+20).ToString();
		
	}

	public void ShowPlayerPos() {
		ClearLeaderBoard();

		showLBFrom = MyPosition;
		GetLeaderboard(showLBFrom, 20);
	}

	public void IncreaseLBCount() {
		showLBFrom += 20;

		// Clamps the start so the page never begins past 80 (rows 81 to 100), or past the player's
		// own position when it is beyond 80.
		if (MyPosition <= 80 && showLBFrom > 80)
			showLBFrom = 80;
		else if (MyPosition > 80 && showLBFrom > MyPosition)
			showLBFrom = MyPosition;

		RenewInfo();
	}

	public void DecreaseLBCount() {
		showLBFrom -= 20;
		if (showLBFrom < 0)
			showLBFrom = 0;

		RenewInfo();
	}

	public void GetMyPosition() {
		//Describing the request sent to playfab
		GetLeaderboardAroundCurrentUserRequest request = new GetLeaderboardAroundCurrentUserRequest {StatisticName = "KillsTotal", MaxResultsCount = 2};

		//Getting response in the success callback
		PlayFabClientAPI.GetLeaderboardAroundCurrentUser (request, (result) => {
			//If users are returned by the api, we update the UI here
			if (result.Leaderboard.Count == 0)
				Debug.LogError("No leedboard available");
			else {
				foreach (var pair in result.Leaderboard) {
					if (pair.DisplayName == GameInfo.PlayerName) {
						if (GameInfo.Lang == "RU") 
							PosText.text = "ТВОЯ ПОЗИЦИЯ: "+(pair.Position+1);
						else if (GameInfo.Lang == "UA") 
							PosText.text = "ТВОЯ ПОЗИЦІЯ: "+(pair.Position+1);
						else 
							PosText.text = "YOUR RANK: "+(pair.Position+1);
						
						// Position is zero-based. The text shows Position+1, but the zero-based
						// value is stored for paging.
						MyPosition = pair.Position;
					}
				}
			}

			return;
		}, (error) => {
			Debug.Log("Got error retrieving leedboard");
			Debug.Log(error.ErrorMessage);
			if (PLobby.Instance)
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			return;
		});
	}

	public void GetLeaderboard(int minValue, int numStrings) {
		//Describing the request sent to playfab
		GetLeaderboardRequest request = new GetLeaderboardRequest {StatisticName = "KillsTotal", StartPosition = minValue, MaxResultsCount = numStrings};

		//Getting response in the success callback
		PlayFabClientAPI.GetLeaderboard (request, (result) => {
			//If users are returned by the api, we update the UI here
			if (result.Leaderboard.Count == 0)
				Debug.LogError("No leedboard available");
			else {
				// A page asked for before this reply may have been filled in meanwhile.
				ClearLeaderBoard();
				//Добавляем переключатель страниц
				InstantiateRoomSwitch();

				foreach (var pair in result.Leaderboard) {
					GameObject ListItem = Instantiate(LeadBoardPrefab) as GameObject;
					ListItem.transform.SetParent(LeadBoardContainer.transform, false);

					// The row prefab is expected to have a first child holding three Text
					// children: position, name and kill count, in that order.
					ListItem.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = (pair.Position + 1).ToString();
					if (pair.DisplayName == GameInfo.PlayerName)
						ListItem.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().color = Color.green;
					
					ListItem.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = pair.DisplayName;
					if (pair.DisplayName == GameInfo.PlayerName)
						ListItem.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().color = Color.green;
					
					ListItem.transform.GetChild(0).transform.GetChild(2).GetComponent<Text>().text = pair.StatValue.ToString();
				}

				//Добавляем хвостик со смещением
				InstantiateRoomSwitch();
			}

			return;
		}, (error) => {
			Debug.Log("Got error retrieving leedboard");
			Debug.Log(error.ErrorMessage);
			if (PLobby.Instance)
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			return;
		});
	}

	
}
