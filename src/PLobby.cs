/*
 * Drives the lobby menu. It shows and hides panels and records the current screen in the static
 * MyLoobyState, which BackButtonPress reads to decide where Back leads. Startup runs Start, then
 * OnConnectedToServer half a second later, then Stage1CheckSave, which either logs in from saved
 * data or opens the language panel; ChooseLang then makes a player name and password for the first
 * login. The play path runs PlayButton, ChooseRegion, ShowChooseGamePanel, then ChooseQuickGame or
 * ChooseBrowseRooms. Several calls go through Invoke by method name, so renaming those methods
 * stops them without a compile error.
 */
using UnityEngine;
using System.Timers;
using System;
using System.Security.Cryptography;
using UnityEngine.UI;

/// <summary>
/// Screens of the lobby menu; PLobby keeps the current one in MyLoobyState and BackButtonPress
/// branches on it.
/// </summary>
public enum PLobbyState
{
    FirstLogin,
    ServersOrStorePanel,
    LobbyPanel,
    CreateRoom,
    ChooseJoinButon,
    LeaderBoard,
    ConnectingRoom,
    ChooseTypeGame,
    ChooseRegion,
    QuickGame,
    LogIn,
    ShowGameProgress
};

public class PLobby : MonoBehaviour {

    /// <summary>
    /// Static, so the value outlives the PLobby object and carries across scene loads.
    /// LoadLobbyFromLevel overwrites it on return from a level, and OnConnectedToServer runs the
    /// saved-login check only while it is still FirstLogin or GameInfo.LogInUser is set.
    /// </summary>
    public static PLobbyState MyLoobyState = PLobbyState.FirstLogin;

    /// <summary>
    /// One generator shared by every SecureRange call, used here for the first-login password.
    /// </summary>
    private static readonly RNGCryptoServiceProvider SecureRandom = new RNGCryptoServiceProvider();

    /// <summary>
    /// Address and port passed to Network.Connect by ConnectToCloud.
    /// </summary>
    public string CloudIP;
    public string ConnectionCloudStatus;
    public int CloudPort;
    public GameObject CloudNetworkPrefab;

    public GameObject BackButton;
    public GameObject ServersOrStorePanel;
    public GameObject ConnectingPanel;
    public GameObject ChooseGamePanel;
    public GameObject ErrorPanel;
    public GameObject LoadingPanel;
    public GameObject SelectRegionPanel;
    public GameObject OutdateVersionPanel;
    public GameObject AlertPanelGO;
    public GameObject LangPanelGO;
    public GameObject GoogleAnalyticPrefab;
    public GameObject FeedbackPanel;

    /// <summary>
    /// Set in Start to the PLobby that started last; other scripts reach the lobby through it, so
    /// it is unset until Start has run.
    /// </summary>
    public static PLobby Instance { get; private set; }

    void Start()
    {
        Instance = this;
        BackButton.SetActive(false);
        ErrorPanel.SetActive(false);
        ServersOrStorePanel.SetActive(false);
        // LoadingPanel is null-checked, so it may be left unassigned; the other panels hidden in
        // Start are used directly and must be assigned, or Start throws.
        if (LoadingPanel)
            LoadingPanel.SetActive(false);
        // Queued by name, so the login check runs half a second later, when the other scene
        // objects have already run Start.
        Invoke("OnConnectedToServer", 0.5f);
        SelectRegionPanel.SetActive(false);
        OutdateVersionPanel.SetActive(false);
        AlertPanelGO.SetActive(false);
        LangPanelGO.SetActive(false);
        ChooseGamePanel.SetActive(false);
        FeedbackPanel.SetActive(false);
    }
    /// <summary>
    /// Hides the connecting panel, then branches on LoadFromDisk. With saved data the state becomes
    /// LogIn and LoginToGame runs at once. Without it the language panel opens and, if the
    /// analytics object exists, the first launch date is sent; ChooseLang continues that path.
    /// </summary>
    public void Stage1CheckSave()
    {
        ConnectingPanel.SetActive(false);
        if (LogIn.Instance.LoadFromDisk())
        {
            MyLoobyState = PLobbyState.LogIn;
            LogIn.Instance.LoginToGame();
        }
        else
        {
            LangPanelGO.SetActive(true);
            if (GoldAnalytics.Instance)
                GoldAnalytics.Instance.SendFirstLaunchDate();

        }
    }
    /// <summary>
    /// Stores the chosen region in the static GameInfo.Region, then moves on to the game type
    /// panel.
    /// </summary>
    public void ChooseRegion(string Region)
    {
        GameInfo.Region = Region;
        Debug.LogError("Region Choosed!");
        ShowChooseGamePanel();
    }
    public void ShowChooseGamePanel()
    {
        MyLoobyState = PLobbyState.ChooseTypeGame;
        ChooseGamePanel.SetActive(true);
        SelectRegionPanel.SetActive(false);
    }
    /// <summary>
    /// Starts the lobby connection and shows the connecting panel; the QuickGame state is treated
    /// by BackButtonPress the same as ChooseTypeGame.
    /// </summary>
    public void ChooseQuickGame()
    {
        ChooseGamePanel.SetActive(false);
        ConnectingPanel.SetActive(true);
        ChooseGamePanel.SetActive(false);
        GameInfo.Instance.ConnectToLobby();
        MyLoobyState = PLobbyState.QuickGame;
        if (!PhotonNetwork.connected)
            ConnectingPanel.SetActive(true);
    }
    /// <summary>
    /// Starts the lobby connection; if Photon already reports a connection, the room list is shown
    /// at once. The LobbyPanel state makes Back return to region selection and disconnect.
    /// </summary>
    public void ChooseBrowseRooms()
    {
        ChooseGamePanel.SetActive(false);
        GameInfo.Instance.ConnectToLobby();
        ConnectingPanel.SetActive(true);
        MyLoobyState = PLobbyState.LobbyPanel;
        if (!PhotonNetwork.connected)
            ConnectingPanel.SetActive(true);
        else
            RoomsBrowser.Instance.Show();
        SelectRegionPanel.SetActive(false);
    }
    /// <summary>
    /// Hides the three login panels and starts the user info and data requests plus a server time
    /// refresh. StartCoroutine only runs each coroutine up to its first yield, so
    /// Stage3OpenMainMenu is reached before those requests finish.
    /// </summary>
    public void Stage2GetFromCloudInfo()
    {
        LogIn.Instance.FirstLoginPanel.SetActive(false);
        LogIn.Instance.SignUpPanel.SetActive(false);
        LogIn.Instance.SignInPanel.SetActive(false);
        StartCoroutine(LogIn.Instance.GetUserInfo(GameInfo.PlayerName));
        StartCoroutine(LogIn.Instance.GetAllUserData());
        if (PRent.Instance)
            PRent.Instance.GetServerTime();
        Stage3OpenMainMenu();

    }
    /// <summary>
    /// Saves the login, shows the main and servers/store panels and sets the reward video timer to
    /// 60. ServersOrStorePanel is the base state that CloseLeedBoardLobby and Back from
    /// ChooseRegion return to.
    /// </summary>
    public void Stage3OpenMainMenu()
    {
        ConnectingPanel.SetActive(false);
        LogIn.Instance.SaveToDisk();
        MainPanel.Instance.Show();
        ServersOrStorePanel.SetActive(true);
        MyLoobyState = PLobbyState.ServersOrStorePanel;
        LobbyShop.Instance.TimerRewardVideo = 60;
        LogIn.Instance.SetUserName(GameInfo.PlayerName);
    }
    /// <summary>
    /// Connects with Unity's legacy networking, then calls AskNameAllMaps after 0.2 s and every 0.7
    /// s after that until a CloudClient exists.
    /// </summary>
    public void ConnectToCloud()
    {
        Network.Connect(CloudIP, CloudPort, "");
        InvokeRepeating("AskNameAllMaps", 0.2f, 0.7f);
    }
    /// <summary>
    /// Runs on return from a level. It sets the ShowGameProgress state, restarts the lobby
    /// connection, and shows any GameInfo.ErrorMessage left by the level once before clearing it.
    /// Translation and the ad both start half a second later through Invoke by name.
    /// </summary>
    public void LoadLobbyFromLevel()
    {
        Debug.LogError("Load lobby from level");
        MyLoobyState = PLobbyState.ShowGameProgress;
        ServersOrStorePanel.SetActive(false);
        GameInfo.Instance.ConnectToLobby();
        if (GameInfo.ErrorMessage != String.Empty)
        {
            ShowAlertPanel(GameInfo.ErrorMessage);
        }
        GameInfo.ErrorMessage = String.Empty;
        MenuLang.Instance.Invoke("Translate", 0.5f);
        Invoke("InvokeShowAD", 0.5f);
        if (MainPanel.Instance)
            MainPanel.Instance.InitFollowPanel();

    }
    /// <summary>
    /// Raises Photon's BackgroundTimeout to 50 seconds before the non-skippable ad coroutine
    /// starts, giving the connection more time while the app is in the background.
    /// </summary>
    public void InvokeShowAD()
    {
        PhotonNetwork.BackgroundTimeout = 50.0f;
        StartCoroutine(Advertiser.Instance.ShowAdsNonSkipableAwait());
    }
    /// <summary>
    /// Closing the error returns to Stage1_1LogIn only in the FirstLogin state; in any other state
    /// it just hides the panel.
    /// </summary>
    public void CloseErrorWindow()
    {
        ErrorPanel.SetActive(false);
        if (MyLoobyState == PLobbyState.FirstLogin)
            LogIn.Instance.Stage1_1LogIn();
    }
    /// <summary>
    /// An error equal to "409 Conflict\r" is ignored and leaves every panel as it is.
    /// </summary>
    public void ShowErrorWindow(String Error)
    {
        if (Error != "409 Conflict\r")
        {
            ErrorPanel.SetActive(true);
            // Known server codes are swapped for a message in GameInfo.Lang (RU or UA, otherwise
            // English) and passed back into this method, where they reach the final else and
            // become the panel text. A replacement must never equal a known code, or the recursion
            // does not end.
            if (Error == "UsernameNotAvailable")
            {
                if (GameInfo.Lang == "RU")
                {
                    ShowErrorWindow(MenuLang.ChangeUsernameRU);
                }
                else if (GameInfo.Lang == "UA")
                {
                    ShowErrorWindow(MenuLang.ChangeUsernameUA);
                }
                else
                {
                    ShowErrorWindow("Username already taken");
                }
                
            }
            else if (Error == "Invalid input parameters")
            {
                if (GameInfo.Lang == "RU")
                {
                    ShowErrorWindow(MenuLang.InvalidSymbolsRU);
                }
                else if (GameInfo.Lang == "UA")
                {
                    ShowErrorWindow(MenuLang.InvalidSymbolsUA);
                }
                else
                {
                    ShowErrorWindow("Use only latin characters");
                }
                
            }
            else
                ErrorPanel.GetComponentInChildren<Text>().text = Error;
            // Hides the connecting panel so an error does not leave it up; in the recursive case
            // the inner call has already done this.
            if (ConnectingPanel.activeSelf)
                ConnectingPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Opens region selection with Back visible and refreshes server time, which also rechecks
    /// rental expiry through PRent.
    /// </summary>
    public void PlayButton()
    {
        SelectRegionPanel.SetActive(true);
        MainPanel.Instance.Hide();
        ServersOrStorePanel.SetActive(false);
        BackButton.SetActive(true);
        MyLoobyState = PLobbyState.ChooseRegion;
        if (PRent.Instance)
            PRent.Instance.GetServerTime();
    }
    /// <summary>
    /// Hides the main and store panels and sets the LeaderBoard state; CloseLeedBoardLobby reverses
    /// these same steps.
    /// </summary>
    public void OpenLeedBoardLobby()
    {
        MainPanel.Instance.Hide();
        ServersOrStorePanel.SetActive(false);
        BackButton.SetActive(true);
        MyLoobyState = PLobbyState.LeaderBoard;
    }
    public void CloseLeedBoardLobby()
    {
        MainPanel.Instance.Show();
        ServersOrStorePanel.SetActive(true);
        BackButton.SetActive(false);
        MyLoobyState = PLobbyState.ServersOrStorePanel;
    }
	/// <summary>
	/// Sends the last analytics event before Application.Quit.
	/// </summary>
	public void ExitButton()
	{
        if (GoldAnalytics.Instance)
            GoldAnalytics.Instance.SendLastEvent();
		Application.Quit();
	}
	/// <summary>
	/// Called repeatedly through ConnectToCloud's InvokeRepeating. It does nothing until
	/// CloudClient.Instance exists, then asks once for the map names and cancels the repeat.
	/// </summary>
	public void AskNameAllMaps(){
        if (CloudClient.Instance)
        {
            CloudClient.Instance.GetNameAllMaps();
            CancelInvoke("AskNameAllMaps");
        }
	}
    /// <summary>
    /// Reached from the Invoke in Start. The name also matches the message Unity's legacy
    /// networking sends after a successful Network.Connect, so ConnectToCloud can trigger it too.
    /// </summary>
    public void OnConnectedToServer()
    {
        Debug.Log("Connected to Cloud Server.");
        if ((PLobbyState.FirstLogin == MyLoobyState) || GameInfo.LogInUser)
            Stage1CheckSave();
    }
    /// <summary>
    /// Unity's legacy networking message for a failed Network.Connect. The enum name
    /// ConnectionFailed gets a localized text; any other error is shown by its enum name.
    /// </summary>
    void OnFailedToConnect(NetworkConnectionError error)
    {
        Debug.Log("Could not connect to server: " + error);
        if (error.ToString() == "ConnectionFailed"){
            if (GameInfo.Lang == "RU")
            {
                ShowErrorWindow(MenuLang.UnableToConnectRU);
            }
            else if (GameInfo.Lang == "UA")
            {
                ShowErrorWindow(MenuLang.UnableToConnectUA);
            }
            else
            {
                ShowErrorWindow("Unable to connect");
            }
        }
		else
			ShowErrorWindow(error.ToString());
    }
    /// <summary>
    /// Checks layers in order: the shop, then an open Options window, then an open statistics
    /// panel, then the screen in MyLoobyState. Each press closes only the top layer. Options and
    /// statistics count as open when their x scale is above zero.
    /// </summary>
    public void BackButtonPress()
    {
        Debug.Log(MyLoobyState);
        if(LobbyShop.ShopInterface.SelectedCategory == ShopCategory.None)
        {
            if (Options.Instance.gameObject.transform.localScale.x > 0)
            {
                Options.Instance.HideOptionsWindow();
                return;
            }

            if (MainPanel.Instance)
            {
                if (MainPanel.Instance.StatisticPanel.transform.localScale.x > 0)
                {
                    MainPanel.Instance.HideStatisticPanel();
                    return;
                }
            }
            // Leaving the room list goes back to region selection and drops the Photon connection.
            if (MyLoobyState == PLobbyState.LobbyPanel)
            {
                RoomsBrowser.Instance.Hide();
                SelectRegionPanel.SetActive(true);
                MyLoobyState = PLobbyState.ChooseRegion;
                GameInfo.Instance.StopConnecting();
                PhotonNetwork.Disconnect();
                ConnectingPanel.SetActive(false);
            }
            else if (MyLoobyState == PLobbyState.CreateRoom)
            {
                MapBrowser.Instance.Hide();
                RoomsBrowser.Instance.Show();
            }
            else if (MyLoobyState == PLobbyState.LeaderBoard)
            {
                LeaderBoard.Instance.CloseLeaderBoard();
                CloseLeedBoardLobby();
            }
            else if (MyLoobyState == PLobbyState.ConnectingRoom)
            {
                // CancelInvoke with no arguments cancels every pending Invoke on this object. The
                // retry counter is reset to 3, then the room list returns and any joined room is
                // left.
                CancelInvoke();
                GameInfo.ErrorConnection = false;
                GameInfo.TryConnectionsToRoom = 3;
                RoomsBrowser.Instance.Show();
                if (PhotonNetwork.inRoom)
                    PhotonNetwork.LeaveRoom();
                ConnectingPanel.SetActive(false);
            }
            else if (MyLoobyState == PLobbyState.ChooseRegion)
            {
                // Back from region selection returns to the main menu state, shows the gold and
                // options buttons and disconnects from Photon.
                ConnectingPanel.SetActive(false);
                ServersOrStorePanel.SetActive(true);
                SelectRegionPanel.SetActive(false);
                MainPanel.Instance.Show();
                MainPanel.Instance.AddGoldButton.SetActive(true);
                Options.Instance.OptionsButton.SetActive(true);
                Instance.BackButton.SetActive(false);
                MyLoobyState = PLobbyState.ServersOrStorePanel;
                GameInfo.Instance.StopConnecting();
                PhotonNetwork.Disconnect();
            }
            else if (MyLoobyState == PLobbyState.ChooseTypeGame  || MyLoobyState == PLobbyState.QuickGame)
            {
                // From the game type choice or a quick game, resets the connection retries and
                // calls PlayButton, which reopens region selection in the ChooseRegion state.
                ChooseGamePanel.SetActive(false);
                CancelInvoke();
                GameInfo.ErrorConnection = false;
                GameInfo.TryConnectionsToRoom = 3;
                PlayButton();
                if (PhotonNetwork.inRoom)
                    PhotonNetwork.LeaveRoom();
                ConnectingPanel.SetActive(false);
            }
        }
        else if(LobbyShop.ShopInterface.SelectedCategory == ShopCategory.OpenShop)
        {
            // With the shop open at its top level, Back closes it and shows the servers/store
            // panel again.
            LobbyShop.Instance.CloseShop();
            ServersOrStorePanel.SetActive(true);
        }
        else
        {
            // Inside a shop category, Back clears the selected item and returns to the top of the
            // shop.
            LobbyShop.ShopInterface.SelectedItem = ShopItem.None;
            LobbyShop.Instance.CloseWeapoonsInterface();
            LobbyShop.Instance.OpenShopButton();
        }
    }
    public void UpdateGame()
    {
        // GameInfo.StoreURL is filled by PRent from messageURL in the cloud reply, so it is only
        // set after server time has been fetched.
        Application.OpenURL(GameInfo.StoreURL);
    }
    public void ShowAlertPanel(String Alert)
    {

        // Only the maps-not-loaded alert is localized, for RU and UA; every other alert, and that
        // one in other languages, shows the given text unchanged.
        AlertPanelGO.SetActive(true);

        if (Alert == "Maps not loaded")
        {
            if (GameInfo.Lang == "RU")
            {
                AlertPanelGO.GetComponent<AlertPanel>().Message.text = MenuLang.ErrorLoadMapsRU;
            }
            else if (GameInfo.Lang == "UA")
            {
                AlertPanelGO.GetComponent<AlertPanel>().Message.text = MenuLang.ErrorLoadMapsUA;
            }
            else
            {
                AlertPanelGO.GetComponent<AlertPanel>().Message.text = Alert;
            }
        }
        else
        {
            AlertPanelGO.GetComponent<AlertPanel>().Message.text = Alert;
        }
    }
    /// <summary>
    /// Continues the no-save path of Stage1CheckSave. It stores the language, translates the menu,
    /// starts the lobby connection and opens the first login panel with a random name filled in.
    /// The FirstLogin state makes CloseErrorWindow retry Stage1_1LogIn after a failed login.
    /// </summary>
    public void ChooseLang(String Lang)
    {
        GameInfo.Lang = Lang;
        MenuLang.Instance.Translate();
        GameInfo.Instance.ConnectToLobby();
        LogIn.Instance.FirstLoginPanel.SetActive(true);

        GameInfo.PlayerName = GetRandomUserName();
        // SecureRange excludes its upper bound, so the password is U, a number from 100 to 999,
        // bs, and a number from 1000 to 9999.
        GameInfo.Password = "U" + SecureRange(100, 1000) + "bs" + SecureRange(1000, 10000);
        LogIn.Instance.FirstLoginUsername.text = GameInfo.PlayerName;
        MyLoobyState = PLobbyState.FirstLogin;
    }
    /// <summary>
    /// Returns a value in [min, max): four random bytes form a uint, which is taken modulo max -
    /// min and added to min. For example, min 100 and max 1000 give 100 plus a remainder from 0 to
    /// 899. Equal bounds throw DivideByZeroException.
    /// </summary>
    private static int SecureRange(int min, int max)
    {
        byte[] bytes = new byte[4];
        SecureRandom.GetBytes(bytes);
        return min + (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(max - min));
    }
    /// <summary>
    /// Builds Pl, a number from 100 to 9999, a letter, a number from 100 to 999, then three
    /// letters. Unity's integer Random.Range excludes its upper bound, so letter indexes stay
    /// within 0 to 51.
    /// </summary>
    public String GetRandomUserName()
    {
        String Letters =  "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        return "Pl" + UnityEngine.Random.Range(100, 10000) + Letters[UnityEngine.Random.Range(0, Letters.Length)] + 
                                UnityEngine.Random.Range(100, 1000) + Letters[UnityEngine.Random.Range(0, Letters.Length)] +
                                Letters[UnityEngine.Random.Range(0, Letters.Length)] + Letters[UnityEngine.Random.Range(0, Letters.Length)];
    }
    /// <summary>
    /// The first call, when GameInfo.FollowSocial is 0, grants 5 gold, sets the flag to 1, shows a
    /// +5 popup and passes the url to SetPlayerStatisticData; this branch does not call OpenURL
    /// itself. Later calls only open the url.
    /// </summary>
    public void FollowSocial(string url)
    {
        if(GameInfo.FollowSocial == 0)
        {
            PShop.Instance.AddGoldCoins(5);
            GameInfo.FollowSocial = 1;
            LobbyShop.Instance.GoldRevenueGO.SetActive(true);
            LobbyShop.Instance.RemoveGoldRevenue();
            LobbyShop.Instance.GoldRevenueGO.GetComponentInChildren<Text>().text = "+" + 5;
            if (LogIn.Instance)
                StartCoroutine(LogIn.Instance.SetPlayerStatisticData(url));
        }
        else
        {
            Application.OpenURL(url);
        }

    }
    /// <summary>
    /// Creates the analytics object from the prefab, then sets the player name as the user id on
    /// Analytics.gua.
    /// </summary>
    public void InitGAPrefabWithName(string NamePlayer)
    {
         Instantiate(GoogleAnalyticPrefab);
         Analytics.gua.setUserID(NamePlayer);

    }
    /// <summary>
    /// Marks feedback as given and saves that through LogIn. It then opens the store page 2 seconds
    /// later through Invoke by name and grants 10 gold with a +10 popup.
    /// </summary>
    public void GiveFeedback()
    {
        GameInfo.Feedback = 1;
        FeedbackPanel.SetActive(false);
        if (LogIn.Instance)
            StartCoroutine(LogIn.Instance.SetPlayerStatisticData(String.Empty));
        Invoke("OpenFeedback", 2);
        PShop.Instance.AddGoldCoins(10);
        LobbyShop.Instance.GoldRevenueGO.SetActive(true);
        LobbyShop.Instance.RemoveGoldRevenue();
        LobbyShop.Instance.GoldRevenueGO.GetComponentInChildren<Text>().text = "+10";
    }
    /// <summary>
    /// Adds the prize gold and shows it in the revenue popup; a prize of 25 shows +25.
    /// </summary>
    public void GetPrize(int prize)
    {
        PShop.Instance.AddGoldCoins(prize);
        LobbyShop.Instance.GoldRevenueGO.SetActive(true);
        LobbyShop.Instance.RemoveGoldRevenue();
        LobbyShop.Instance.GoldRevenueGO.GetComponentInChildren<Text>().text = "+" + prize.ToString();
    }
    /// <summary>
    /// Sets the same flag and save as GiveFeedback, but opens no store page and grants no reward.
    /// </summary>
    public void CloseFeedback()
    {
        GameInfo.Feedback = 1;
        FeedbackPanel.SetActive(false);
        if (LogIn.Instance)
            StartCoroutine(LogIn.Instance.SetPlayerStatisticData(String.Empty));
    }
    public void OpenFeedback()
    {
        Application.OpenURL(GameInfo.StoreURL);
    }

}
