/*
 * Runs a Unity lobby client that logs in through a cloud server, then moves through server, room
 * and map panels over legacy Unity networking. Before each Network.Connect, a handler sets
 * AutorizationStatus, and OnConnectedToServer reads that string to choose what to show next, so
 * this string is the shared state that links a button to its connection result. Credentials in
 * LogIn and Passw are checked locally, sent by RPC with the passwords passed through AES.Encrypt,
 * saved to a local file and copied into a marker object that InitLobby looks for when the lobby
 * scene loads again. Inventory flags are packed into a byte array for cloud save and load, and a
 * timed chain of Invoke calls runs after the main server connects and ends in a cloud save.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine.UI;

/// <summary>
/// Login progress, kept in the static MyLoginState. StartButton, the relogin handlers and
/// FirstLoginToGame set it, and FirstLoginToGame reads it to choose between registering a new
/// account and logging in an existing one; StartServersOrStorePanel sets Sucess.
/// </summary>
public enum LoginState
{
    FirstLogin,
    None,
    LoginAgain,
    Sucess
}

/// <summary>
/// Server picked by ConnectToEU1Server or ConnectToEU2Server. The field holding it is static, so it
/// outlives the lobby scene, and InitLobby reads it to reconnect to the same server when an
/// authorized player returns.
/// </summary>
public enum ChoosedServer
{
    None, EU1, EU2
}

/// <summary>
/// Names the panel meant to be in front. Methods write it to MyLoobyState next to their SetActive
/// calls, while BackButtonPush and CheckBalanceCommand decide by testing the panels' activeSelf
/// instead.
/// </summary>
public enum LobbyState
{
    StartPanel, LobbyPanel, Lobby2Panel, Lobby3Panel, Lobby3_1Panel, Lobby3_2Panel,Lobby3_3Panel, Lobby3_5Panel, ServersOrStorePanel, StartGamePanel
}

public class Lobby : MonoBehaviour
{

    public static LobbyState MyLoobyState;
    public static LoginState MyLoginState = LoginState.None;
    /// <summary>
    /// Set in Awake; FakePlayersOnMaps reaches the panels through it, so a second Lobby that wakes
    /// later takes over this reference.
    /// </summary>
    public static Lobby Instance { get; private set; }
    public static ChoosedServer IChooseServer;

    /// <summary>
    /// Shared generator behind SecureRange, which produces the passwords proposed and assigned on a
    /// first login.
    /// </summary>
    private static readonly RandomNumberGenerator PasswordRng = RandomNumberGenerator.Create();

    /// <summary>
    /// Team rosters whose counts CheckBalanceCommand compares two seconds after a map lobby opens,
    /// to decide which join buttons to show.
    /// </summary>
    public List<string> LobbyPlayersRedTeam = new List<string>();
    public List<string> LobbyPlayersBlueTeam = new List<string>();

    /// <summary>
    /// When set, InitLobby skips all client UI setup and loads scene 1 at once.
    /// </summary>
    public bool IsServer;
    public int MaxConnections;
    public int CloudUserPort;
    /// <summary>
    /// Ports on RU1IP. RU1Port serves the first map (Lobby3Panel) and the EU1 main connection.
    /// RU1Port_map2 feeds Lobby3_1Panel, map3 feeds Lobby3_2Panel, map4 feeds Lobby3_3Panel and
    /// map5 feeds Lobby3_5Panel, as the ConnectTo and EnterTo methods pair them.
    /// </summary>
    public int RU1Port;
    public int RU1Port_map2;
    public int RU1Port_map3;
    public int RU1Port_map4;
    public int RU1Port_map5;
    public int RU2Port;
    /// <summary>
    /// Last map server address and port chosen by a ConnectTo...Map method; the EnterTo methods
    /// connect with their own fields instead of these.
    /// </summary>
    public int ConnectToPort;
    public bool UseNat;
    /// <summary>
    /// True for the four newer map lobbies and false for the pool-day map; the CloseLobby3_x
    /// handlers reset it to false.
    /// </summary>
    public bool TeamDeathmatch;
    /// <summary>
    /// Passed as the connection password on every Network.Connect in this class.
    /// </summary>
    public string ServerPassword;

    /// <summary>
    /// Address of the cloud server that handles login, registration, password change and saves.
    /// SaveToCloudImmedit compares the open connection's external IP to CloudUserIP.
    /// </summary>
    public string CloudUserIP;
    public string RU1IP;
    public string RU2IP;
    public string ConnectToIP;

    /// <summary>
    /// InitLobby finds the panels and buttons below by name, overwriting any Inspector assignment;
    /// RedPanel and BluePanel are instead taken from child paths when a map lobby opens.
    /// </summary>
    public GameObject LogInAfterUnLogInButton;
    public GameObject FirstLoginPanel;
    public GameObject LoginPanel;
    public GameObject LogOutPanel;
    public GameObject LogOutConfirmPanel;
    public GameObject SignUpPanel;

    public GameObject LobbyPanel;
    public GameObject Lobby2Panel;
    public GameObject Lobby3Panel;
    public GameObject Lobby3_1Panel;
    public GameObject Lobby3_2Panel;
    public GameObject Lobby3_3Panel;
    public GameObject Lobby3_5Panel;
    public GameObject ErrorPanel;
    public GameObject StartGamePanel;
    public GameObject ConnectingPanel;

    public GameObject AutorizationSucessMarker;
    /// <summary>
    /// StartServersOrStorePanel instantiates this once per session. Unity names the clone with a
    /// "(Clone)" suffix, and that name is what InitLobby searches for, so the prefab must be named
    /// AutorizationSucessMarker for the lookup to match.
    /// </summary>
    public GameObject AutorizationSucessPrefab;
    public GameObject ServersOrStorePanel;
    public GameObject LoadingText;
    public GameObject SplashImage;
    public GameObject MainPanel;

    public GameObject StartBanditsButtonLobby3;
    public GameObject StartSoldiersButtonLobby3;
    public GameObject StartSoldiersButtonLobby3_1;
    public GameObject StartBanditsButtonLobby3_1;
    public GameObject StartSoldiersButtonLobby3_2;
    public GameObject StartBanditsButtonLobby3_2;
    public GameObject StartSoldiersButtonLobby3_3;
    public GameObject StartBanditsButtonLobby3_3;
    public GameObject StartSoldiersButtonLobby3_5;
    public GameObject StartBanditsButtonLobby3_5;
    public GameObject PreLobby;
    public GameObject BackButton;
    /// <summary>
    /// OnConnectedToServer reassigns these to the team lists of whichever map panel it opens.
    /// </summary>
    public GameObject RedPanel;
    public GameObject BluePanel;

    public bool mSaving;
    private Texture2D mScreenImage;

    /// <summary>
    /// Pending action for the next successful connection; see OnConnectedToServer for the values.
    /// Empty means a plain cloud connection that leads to StartButton.
    /// </summary>
    public string AutorizationStatus = string.Empty;
    /// <summary>
    /// Holds the status that SaveToCloudImmedit replaced with "CloudSave"; it starts as "IDLE".
    /// </summary>
    public string OldAutorizationStatus = "IDLE";
    /// <summary>
    /// Result of the last login request. CheckAutorization waits for "Sucess", AutorizationFail
    /// shows it as error text, and CloseErrorWindow reconnects when it holds the connection error.
    /// </summary>
    public string LobbyStatus = string.Empty;
    /// <summary>
    /// Team choice carried into the match, either "Terror" or "Contra"; the map branches of
    /// OnConnectedToServer turn any other value into "Terror".
    /// </summary>
    public string ID = string.Empty;
    public InputField LoginField;
    public InputField PasswField;
    /// <summary>
    /// Current credentials. They are sent with the password encrypted, written to disk by
    /// SaveToDisk and copied into the marker object.
    /// </summary>
    public string LogIn = string.Empty;
    public string Passw = string.Empty;
    public bool StartRound = true;

    void Start()
    {
        // Start runs after Awake, so InitLobby has already found LoadingText by this point.
        LoadingText.SetActive(true);

        // AutorizationStatus is still empty on a fresh launch, so the success callback takes the
        // plain cloud branch and schedules StartButton.
        Network.Connect(CloudUserIP, CloudUserPort, ServerPassword);
    }

    void Awake()
    {
        // Awake runs before any Start in the scene, so other components that read Lobby.Instance
        // in their Start see this object.
        Instance = this;

        InitLobby();
    }

    /// <summary>
    /// Draws four bytes from PasswordRng, reads them as an unsigned 32-bit value and folds that
    /// into [min, max) with a modulo of the span. Example: for min 100, max 1000 and value
    /// 1,000,000, the span is 900, 1,000,000 % 900 is 100, and the result is 200. max must exceed
    /// min, because equal bounds make the span zero and the modulo throws DivideByZeroException.
    /// </summary>
    private static int SecureRange(int min, int max)
    {
        byte[] bytes = new byte[4];
        PasswordRng.GetBytes(bytes);
        uint value = BitConverter.ToUInt32(bytes, 0);
        return min + (int)(value % (uint)(max - min));
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so every named object must be active in the
    /// scene when this runs; the method then deactivates them. If a name is missing, its field is
    /// left null and the SetActive or GetComponent call on it throws NullReferenceException.
    /// </summary>
    public void InitLobby()
    {
        LogInAfterUnLogInButton = GameObject.Find("LogInAfterUnLogInButton");
        FirstLoginPanel = GameObject.Find("FirstLoginPanel");
        LoginPanel = GameObject.Find("LoginPanel");
        LogOutPanel = GameObject.Find("LogOutPanel");
        LogOutConfirmPanel = GameObject.Find("LogOutConfirmPanel");
        SignUpPanel = GameObject.Find("SignUpPanel");
        // This marker exists only if StartServersOrStorePanel created it earlier in the session,
        // so finding it means the player already logged in and is coming back to the lobby scene.
        AutorizationSucessMarker = GameObject.Find("AutorizationSucessMarker(Clone)");
        LobbyPanel = GameObject.Find("LobbyPanel");
        Lobby2Panel = GameObject.Find("Lobby2Panel");
        Lobby3Panel = GameObject.Find("Lobby3Panel");
        StartBanditsButtonLobby3 = GameObject.Find("StartBanditsButtonLobby3");
        StartSoldiersButtonLobby3 = GameObject.Find("StartSoldiersButtonLobby3");
        StartBanditsButtonLobby3_1 = GameObject.Find("StartBanditsButtonLobby3_1");
        StartSoldiersButtonLobby3_1 = GameObject.Find("StartSoldiersButtonLobby3_1");
        Lobby3_1Panel = GameObject.Find("Lobby3_1Panel");
        StartBanditsButtonLobby3_2 = GameObject.Find("StartBanditsButtonLobby3_2");
        StartSoldiersButtonLobby3_2 = GameObject.Find("StartSoldiersButtonLobby3_2");
        Lobby3_2Panel = GameObject.Find("Lobby3_2Panel");
        StartBanditsButtonLobby3_3 = GameObject.Find("StartBanditsButtonLobby3_3");
        StartSoldiersButtonLobby3_3 = GameObject.Find("StartSoldiersButtonLobby3_3");
        Lobby3_3Panel = GameObject.Find("Lobby3_3Panel");
        StartBanditsButtonLobby3_5 = GameObject.Find("StartBanditsButtonLobby3_5");
        StartSoldiersButtonLobby3_5 = GameObject.Find("StartSoldiersButtonLobby3_5");
        Lobby3_5Panel = GameObject.Find("Lobby3_5Panel");
        PreLobby = GameObject.Find("Pre-lobby");
        ErrorPanel = GameObject.Find("ErrorPanel");
        StartGamePanel = GameObject.Find("StartGamePanel");
        ConnectingPanel = GameObject.Find("ConnectingPanel");
        LoginField = GameObject.Find("LoginField").GetComponent<InputField>();
        PasswField = GameObject.Find("PasswField").GetComponent<InputField>();
        ServersOrStorePanel = GameObject.Find("ServersOrStorePanel");
        BackButton = GameObject.Find("BackButtonPanelText");
        SplashImage = GameObject.Find("SplashImage");
        LoadingText = GameObject.Find("LoadingText");
        MainPanel = GameObject.Find("MainPanel");

        // Hides every login and lobby panel so the flow can reveal them one at a time;
        // StartGamePanel, SplashImage and LoadingText stay as the scene set them.
        LogInAfterUnLogInButton.SetActive(false);
        FirstLoginPanel.SetActive(false);
        LoginPanel.SetActive(false);
        LogOutPanel.SetActive(false);
        LogOutConfirmPanel.SetActive(false);
        SignUpPanel.SetActive(false);
        BackButton.SetActive(false);
        ServersOrStorePanel.SetActive(false);
        ErrorPanel.SetActive(false);
        LobbyPanel.SetActive(false);
        Lobby2Panel.SetActive(false);
        Lobby3Panel.SetActive(false);
        Lobby3_1Panel.SetActive(false);
        Lobby3_2Panel.SetActive(false);
        Lobby3_3Panel.SetActive(false);
        Lobby3_5Panel.SetActive(false);
        ConnectingPanel.SetActive(false);


        // Clients keep this object across scene loads. A server build has no lobby UI to run and
        // goes straight to scene 1.
        if (!IsServer)
        {
            DontDestroyOnLoad(gameObject);

            if (AutorizationSucessMarker)
            {
                LoadingText.SetActive(false);

                // Restores the credentials from the marker and reconnects to the server chosen
                // before leaving; when IChooseServer is None, neither connect runs.
                LogIn = AutorizationSucessMarker.GetComponent<AutorizationSucessObject>().Login;
                Passw = AutorizationSucessMarker.GetComponent<AutorizationSucessObject>().Passw;

                if (IChooseServer == ChoosedServer.EU1)
                    ConnectToEU1Server();

                if (IChooseServer == ChoosedServer.EU2)
                    ConnectToEU2Server();

                StartGamePanel.SetActive(false);
                ServersOrStorePanel.SetActive(false);

                GetComponent<LobbyInventory>().UpdatePlayerPrefs();
            }
            else
            {
                // No login yet, so the inventory display and main panel stay hidden until one
                // succeeds.
                GetComponent<LobbyInventory>().HideAllPlayerPrefs();
                MainPanel.SetActive(false);
            }
        }
        else
        {
             Application.LoadLevel(1);
        }
    }

    public void ConnectToCloud()
    {
        Network.Connect(CloudUserIP, CloudUserPort, ServerPassword);
    }

    /// <summary>
    /// Validates the credentials, then asks the server to authorize them with the
    /// "AutorizeRegister" RPC and starts CheckAutorization to wait for the reply. On failed
    /// validation it shows the reason in ErrorPanel and returns false. A true result only means the
    /// request was sent, and callers show ConnectingPanel on true.
    /// </summary>
    public bool ExistUserEnterToServer()
    {
        string MessageReason = CheckUserAndPassw();
        // Cleared before the RPC so that a "Sucess" left over from an earlier login cannot end
        // CheckAutorization at once.
        LobbyStatus = string.Empty;

        if (MessageReason != string.Empty)
        {
            ErrorPanel.SetActive(true);
            ErrorPanel.GetComponentInChildren<Text>().text = MessageReason;
            return false;
        }

        // Needs a GameObject tagged "Network" that carries a NetworkView; without one, FindWithTag
        // returns null and this call throws.
        GameObject.FindWithTag("Network").GetComponent<NetworkView>().RPC("AutorizeRegister", RPCMode.Server,
                                                                           Network.player, LogIn, AES.Encrypt(Passw, "ENCRYPTION_KEY_PLACEHOLDER"));

        StartCoroutine("CheckAutorization");

        return true;
    }

    /// <summary>
    /// Same flow as ExistUserEnterToServer, but sends the "RegisterNew" RPC to create the account.
    /// Here LobbyStatus is cleared before validation, so a failed check also clears it.
    /// </summary>
    public bool NewUserEnterToServer()
    {
        LobbyStatus = string.Empty;
        string MessageReason = CheckUserAndPassw();
        print("Check Auth");
        if (MessageReason != string.Empty)
        {
            ErrorPanel.SetActive(true);
            ErrorPanel.GetComponentInChildren<Text>().text = MessageReason;
            return false;
        }

        GameObject.FindWithTag("Network").GetComponent<NetworkView>().RPC("RegisterNew", RPCMode.Server,
                                                                           Network.player, LogIn, AES.Encrypt(Passw, "ENCRYPTION_KEY_PLACEHOLDER"));

        StartCoroutine("CheckAutorization");

        return true;
    }

    /// <summary>
    /// Checks LobbyStatus for "Sucess" eleven times (i from 0 to 10), waiting 0.3 seconds after
    /// each check, so it gives up about 3.3 seconds after starting. On success it does nothing
    /// further, and showing the next panel is left to other code. On timeout it hides
    /// ConnectingPanel and shows the connection error.
    /// </summary>
    public IEnumerator CheckAutorization()
    {
        for (int i = 0; i <= 10; i++)
        {
            if (LobbyStatus == "Sucess")
                break;

            yield return new WaitForSeconds(0.3f);
        }

        if (LobbyStatus == "Sucess")
        {
            yield break;
        }
        else
        {
            ConnectingPanel.SetActive(false);
            ErrorPanel.SetActive(true);
            // The error text is stored in LobbyStatus, where CloseErrorWindow looks for it to
            // reconnect.
            LobbyStatus = "ERROR Internet connection";
            ErrorPanel.GetComponentInChildren<Text>().text = LobbyStatus;
        }


    }

    /// <summary>
    /// Shows whatever LobbyStatus currently holds, so the caller must write the failure reason
    /// there first.
    /// </summary>
    public void AutorizationFail()
    {
        ConnectingPanel.SetActive(false);
        ErrorPanel.SetActive(true);

        ErrorPanel.GetComponentInChildren<Text>().text = LobbyStatus;
    }

    /// <summary>
    /// Finishes a successful login: it marks the state Sucess, switches to the servers-or-store
    /// panel and clears AutorizationStatus, so the next connection counts as a plain cloud one. On
    /// the first login of a session, it requests the inventory and creates the marker object
    /// holding the credentials. Later calls save the inventory to the cloud and refresh the shown
    /// prefs instead.
    /// </summary>
    public void StartServersOrStorePanel()
    {
        LoadingText.SetActive(false);

        if (AutorizationSucessMarker)
        {
            AutorizationSucessMarker.GetComponent<AutorizationSucessObject>().Login = LogIn;
            AutorizationSucessMarker.GetComponent<AutorizationSucessObject>().Passw = Passw;
        }

        MyLoginState = LoginState.Sucess;

        if (FirstLoginPanel && FirstLoginPanel.activeSelf)
            FirstLoginPanel.SetActive(false);

        StartGamePanel.SetActive(false);
        SplashImage.SetActive(false);
        ConnectingPanel.SetActive(false);
        LoginPanel.SetActive(false);
        ServersOrStorePanel.SetActive(true);
        MyLoobyState = LobbyState.ServersOrStorePanel;
        SplashImage.SetActive(true);
        LobbyStatus = "CloudAutorization";
        AutorizationStatus = string.Empty;

        // The static AutorizationSucessObject.Instance, not the AutorizationSucessMarker field,
        // decides which of the two paths runs.
        if (!AutorizationSucessObject.Instance)
        {
            GetComponent<LobbyInventory>().AskInventoryFromServer();

            AutorizationSucessMarker = Instantiate(AutorizationSucessPrefab) as GameObject;

            AutorizationSucessMarker.GetComponent<AutorizationSucessObject>().Login = LogIn;
            AutorizationSucessMarker.GetComponent<AutorizationSucessObject>().Passw = Passw;
        }
        else
        {
            SaveToCloud();
            GetComponent<LobbyInventory>().UpdatePlayerPrefs();
        }

        GetComponent<LobbyInventory>().ShowAllPlayerPrefs();
    }

    /// <summary>
    /// Returns the first rule that fails as a message, or an empty string when all pass; callers
    /// treat any non-empty result as failure. Logins need at least 3 characters and passwords at
    /// least 6, and both reject / \ &amp; $ # ~ ` and space. Example: the login "Player12345" with
    /// the password "W517sd4823" passes, while the password "abc 12" has 6 characters but fails on
    /// the space.
    /// </summary>
    public string CheckUserAndPassw()
    {
        if (LogIn.Length < 3)
        {
            return "The length of the login must exceed 3 characters";
        }

        if (Passw.Length < 6)
        {
            return "The length of the password must exceed 6 characters";
        }

        if (LogIn.Contains("/") || LogIn.Contains(@"\") || LogIn.Contains("&") || LogIn.Contains("$") ||
            LogIn.Contains("#") || LogIn.Contains("~") || LogIn.Contains("`") || LogIn.Contains(" "))
        {
            return "Username should not contain characters: / \\ & $ # ~ ` Space";
        }

        if (Passw.Contains("/") || Passw.Contains(@"\") || Passw.Contains("&") || Passw.Contains("$") ||
            Passw.Contains("#") || Passw.Contains("~") || Passw.Contains("`") || Passw.Contains(" "))
        {
            return "Password should not contain characters: / \\ & $ # ~ ` Space";
        }

        return string.Empty;
    }

    /// <summary>
    /// Callback from legacy Networking when a connection succeeds. What happens next depends on the
    /// AutorizationStatus set before Network.Connect was called. Each branch but the cloud save also
    /// requires scene 0, so a connection made after loading the match scene changes no lobby
    /// panels. The branches are independent ifs, but the status holds a single value, so at most
    /// one runs.
    /// </summary>
    public void OnConnectedToServer()
    {
        // "GoAgain" only refreshes the inventory display and hides ConnectingPanel; no panel
        // changes.
        if (Application.loadedLevel == 0 && AutorizationStatus == "GoAgain")
        {
            LobbyInventory.Instance.UpdatePlayerPrefs();
            if (ConnectingPanel && ConnectingPanel.activeSelf)
                ConnectingPanel.SetActive(false);
        }

        // "ShowServerOrStore" finishes a login through ShowServersOrStore, which saves the
        // credentials locally, requests the cloud inventory and opens the servers-or-store panel.
        if (Application.loadedLevel == 0 && AutorizationStatus == "ShowServerOrStore")
        {
            ConnectingPanel.SetActive(false);
            ShowServersOrStore();
        }

        // An empty status marks a fresh cloud connection. StartButton runs two seconds later to
        // load saved credentials or prepare a first login.
        if (Application.loadedLevel == 0 && AutorizationStatus == string.Empty)
        {
            Debug.Log("Connect To cloud Sucess!!");
            Invoke("StartButton", 2.0f);

            if (ConnectingPanel && ConnectingPanel.activeSelf)
                ConnectingPanel.SetActive(false);
        }

        // "ConnectToMain" means the main server was reached. This opens the room list and starts
        // the timed Invoke chain at AskRoom1Players, which ends in a cloud save.
        if (Application.loadedLevel == 0 && AutorizationStatus == "ConnectToMain")
        {
            LobbyPanel.SetActive(false);
            MyLoobyState = LobbyState.Lobby2Panel;
            Lobby2Panel.SetActive(true);
            LoadingText.SetActive(false);
            Invoke("AskRoom1Players", 0.2f);
        }

        // This branch and the four ConnectToNew branches below follow one pattern. Each shows its
        // map's lobby panel and takes the red and blue team lists from fixed child paths (child 0
        // or 2, then child 1, then child 0). It keeps ID as "Contra" or sets it to "Terror", hides
        // both join buttons and lets CheckBalanceCommand re-enable them after two seconds.
        // Reordering the panel's children breaks the team lookups.
        if (Application.loadedLevel == 0 && AutorizationStatus == "ConnectToMap")
        {
            LobbyPanel.SetActive(false);
            Lobby2Panel.SetActive(false);
            MyLoobyState = LobbyState.Lobby3Panel;
            Lobby3Panel.SetActive(true);
            RedPanel = Lobby3Panel.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;
            BluePanel = Lobby3Panel.transform.GetChild(2).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;

            if (ID == "Contra")
            {
            }
            else
            {
                ID = "Terror";
            }
            StartBanditsButtonLobby3.SetActive(false);
            StartSoldiersButtonLobby3.SetActive(false);
            StartCoroutine("CheckBalanceCommand");
        }

        // "ConnectToNewMap" opens Lobby3_1Panel, "ConnectToNew2Map" opens Lobby3_2Panel,
        // "ConnectToNew3Map" opens Lobby3_3Panel and "ConnectToNew5Map" opens Lobby3_5Panel.
        if (Application.loadedLevel == 0 && AutorizationStatus == "ConnectToNewMap")
        {
            LobbyPanel.SetActive(false);
            Lobby2Panel.SetActive(false);
            MyLoobyState = LobbyState.Lobby3_1Panel;
            Lobby3_1Panel.SetActive(true);
            RedPanel = Lobby3_1Panel.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;
            BluePanel = Lobby3_1Panel.transform.GetChild(2).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;

            if (ID == "Contra")
            {
            }
            else
            {
                ID = "Terror";
            }

            StartBanditsButtonLobby3_1.SetActive(false);
            StartSoldiersButtonLobby3_1.SetActive(false);

            StartCoroutine ("CheckBalanceCommand");
        }

        if (Application.loadedLevel == 0 && AutorizationStatus == "ConnectToNew2Map")
        {
            LobbyPanel.SetActive(false);
            Lobby2Panel.SetActive(false);
            MyLoobyState = LobbyState.Lobby3_2Panel;
            Lobby3_2Panel.SetActive(true);
            RedPanel = Lobby3_2Panel.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;
            BluePanel = Lobby3_2Panel.transform.GetChild(2).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;

            if (ID == "Contra")
            {
            }
            else
            {
                ID = "Terror";
            }

            StartBanditsButtonLobby3_2.SetActive(false);
            StartSoldiersButtonLobby3_2.SetActive(false);

            StartCoroutine("CheckBalanceCommand");
        }

        if (Application.loadedLevel == 0 && AutorizationStatus == "ConnectToNew3Map")
        {
            LobbyPanel.SetActive(false);
            Lobby2Panel.SetActive(false);
            MyLoobyState = LobbyState.Lobby3_3Panel;
            Lobby3_3Panel.SetActive(true);
            RedPanel = Lobby3_3Panel.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;
            BluePanel = Lobby3_3Panel.transform.GetChild(2).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;

            if (ID == "Contra")
            {
            }
            else
            {
                ID = "Terror";
            }

            StartBanditsButtonLobby3_3.SetActive(false);
            StartSoldiersButtonLobby3_3.SetActive(false);

            StartCoroutine("CheckBalanceCommand");
        }

        if (Application.loadedLevel == 0 && AutorizationStatus == "ConnectToNew5Map")
        {
            LobbyPanel.SetActive(false);
            Lobby2Panel.SetActive(false);
            MyLoobyState = LobbyState.Lobby3_5Panel;
            Lobby3_5Panel.SetActive(true);
            RedPanel = Lobby3_5Panel.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;
            BluePanel = Lobby3_5Panel.transform.GetChild(2).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject;

            if (ID == "Contra")
            {
            }
            else
            {
                ID = "Terror";
            }

            StartBanditsButtonLobby3_5.SetActive(false);
            StartSoldiersButtonLobby3_5.SetActive(false);

            StartCoroutine("CheckBalanceCommand");
        }

        // The EnterTo handlers set "EnterToMap" once a team is picked. It frees unused assets and
        // loads scene 1 in the background; on clients this object persists across the load, so ID
        // and TeamDeathmatch go with it.
        if (Application.loadedLevel == 0 && AutorizationStatus == "EnterToMap")
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevelAsync(1);
        }

        // SaveToCloudImmedit's save goes out once its cloud connection is made.
        if (AutorizationStatus == "CloudSave")
        {
            SaveToCloud();
        }
    }

    /// <summary>
    /// AskRoom1Players through AskRoom4Players form a timed Invoke chain. Counting from the
    /// ConnectToMain connection, this method runs at 0.2 s, ConnectToRoom2 at 0.55, AskRoom2Players
    /// at 1.05, ConnectToRoom3 at 1.4 and AskRoom3Players at 1.9. The disconnect follows at 2.1,
    /// ConnectToRoom4 at 2.25, AskRoom4Players at 2.75 and SaveToCloudImmedit at 3.15 s.
    /// </summary>
    public void AskRoom1Players()
    {
        Invoke("ConnectToRoom2", 0.35f);
    }

    public void ConnectToRoom2()
    {
        Invoke("AskRoom2Players", 0.5f);
    }

    public void AskRoom2Players()
    {
        Invoke("ConnectToRoom3", 0.35f);
    }

    public void ConnectToRoom3()
    {
        Invoke("AskRoom3Players", 0.5f);
    }

    public void AskRoom3Players()
    {
        // Both calls are scheduled from the same moment, so the disconnect lands 0.15 s before
        // ConnectToRoom4 runs.
        Invoke("DisconnectFromAll", 0.2f);
        Invoke("ConnectToRoom4", 0.35f);
    }

    public void ConnectToRoom4()
    {
        Invoke("AskRoom4Players", 0.5f);
    }

    public void AskRoom4Players()
    {
        FakePlayersOnMaps();
        Invoke("SaveToCloudImmedit", 0.4f);
    }

    /// <summary>
    /// Waits 0.45 s, then fills in the server list's user counts and ping.
    /// </summary>
    public void ConnectToServerRussia()
    {
        Invoke("AskPlayersFromRussia", 0.45f);
    }

    public void AskPlayersFromRussia()
    {

        FakePlayersOnMaps();
        // As a client, this shows the average ping to the first connection. Otherwise it shows a
        // random value from 35 to 77, since the int overload of Random.Range excludes its upper
        // bound.
        if (Network.isClient) LobbyPanel.GetComponentInChildren<ListServer>().ServerPing.text =
                                        Network.GetAveragePing(Network.connections[0]).ToString();
        else LobbyPanel.GetComponentInChildren<ListServer>().ServerPing.text = UnityEngine.Random.Range(35, 78).ToString();

        if (ConnectingPanel.activeSelf) ConnectingPanel.SetActive(false);
    }

    public void DisconnectFromAll()
    {
        Network.Disconnect();
    }

    /// <summary>
    /// Writes a random number from 0 to 46 into the user count of each ListServer on the visible
    /// server list. The Lobby2Panel branch only collects its RoomInstance components.
    /// </summary>
    public void FakePlayersOnMaps()
    {
        if (Lobby.Instance.Lobby2Panel.activeSelf)
        {
            RoomInstance[] list = Lobby.Instance.Lobby2Panel.GetComponentsInChildren<RoomInstance>();

            foreach (RoomInstance room in list)
            {
            }

        }

        if (Lobby.Instance.LobbyPanel.activeSelf)
        {
            ListServer[] list = Lobby.Instance.LobbyPanel.GetComponentsInChildren<ListServer>();

            foreach (ListServer server in list)
            {
                server.UsersOnServer.text = UnityEngine.Random.Range(0, 47).ToString();
            }

        }
    }

    public void OnDisconnectedFromServer(NetworkDisconnection info)
    {
    }

    /// <summary>
    /// Legacy callback for a failed Network.Connect. LobbyStatus is left as it was, so closing this
    /// error reconnects to the cloud only if LobbyStatus already held the connection error text.
    /// </summary>
    public void OnFailedToConnect(NetworkConnectionError error)
    {
        if (ConnectingPanel && ConnectingPanel.activeSelf)
            ConnectingPanel.SetActive(false);
        Debug.Log("Failed to connect to server");
        ErrorPanel.SetActive(true);

        ErrorPanel.GetComponentInChildren<Text>().text = "Error connection";
    }

    /// <summary>
    /// Drops the current connection, opens the server list with ConnectingPanel showing and, after
    /// 0.2 s, starts the list refresh through ConnectToServerRussia. No Network.Connect follows
    /// here, so the "ConnectToServers" status matches none of the OnConnectedToServer branches.
    /// </summary>
    public void ConnectToServers()
    {
        Network.Disconnect();
        LobbyPanel.SetActive(true);
        MyLoobyState = LobbyState.LobbyPanel;
        BackButton.SetActive(true);
        SplashImage.SetActive(false);
        ServersOrStorePanel.SetActive(false);
        AutorizationStatus = "ConnectToServers";
        ConnectingPanel.SetActive(true);
        Invoke("ConnectToServerRussia", 0.2f);
    }

    /// <summary>
    /// Each EnterTo team handler hides its map panel behind the splash and loading text, records
    /// the team in ID, and connects to that map's port with status "EnterToMap", so the connect
    /// callback loads scene 1. The Terror and Contra variants differ only in ID.
    /// </summary>
    public void EnterToEU1PoolDayMapTerror()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        MyLoobyState = LobbyState.Lobby3Panel;
        Lobby3Panel.SetActive(false);
        AutorizationStatus = "EnterToMap";
        ID = "Terror";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port, ServerPassword);
    }

    public void EnterToEU1PoolDayMapContra()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        MyLoobyState = LobbyState.Lobby3Panel;
        Lobby3Panel.SetActive(false);
        AutorizationStatus = "EnterToMap";
        ID = "Contra";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port, ServerPassword);
    }

    /// <summary>
    /// Map of Lobby3_1Panel, served on RU1Port_map2.
    /// </summary>
    public void EnterToEU1NewMapTerror()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        Lobby3_1Panel.SetActive(false);
        MyLoobyState = LobbyState.Lobby3_1Panel;
        AutorizationStatus = "EnterToMap";
        ID = "Terror";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port_map2, ServerPassword);
    }

    public void EnterToEU1NewMapContra()
    {

        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        Lobby3_1Panel.SetActive(false);
        MyLoobyState = LobbyState.Lobby3_1Panel;
        AutorizationStatus = "EnterToMap";
        ID = "Contra";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port_map2, ServerPassword);
    }

    /// <summary>
    /// The RU3, RU4 and RU5 handlers use RU1Port_map3 (Lobby3_2Panel), map4 (Lobby3_3Panel) and
    /// map5 (Lobby3_5Panel), all on RU1IP.
    /// </summary>
    public void EnterToRU3NewMapTerror()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        Lobby3_2Panel.SetActive(false);
        MyLoobyState = LobbyState.Lobby3_2Panel;
        AutorizationStatus = "EnterToMap";
        ID = "Terror";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port_map3, ServerPassword);
    }

    public void EnterToRU3NewMapContra()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        Lobby3_2Panel.SetActive(false);
        MyLoobyState = LobbyState.Lobby3_2Panel;
        AutorizationStatus = "EnterToMap";
        ID = "Contra";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port_map3, ServerPassword);
    }

    public void EnterToRU4NewMapTerror()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        Lobby3_3Panel.SetActive(false);
        MyLoobyState = LobbyState.Lobby3_3Panel;
        AutorizationStatus = "EnterToMap";
        ID = "Terror";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port_map4, ServerPassword);
    }

    public void EnterToRU4NewMapContra()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        Lobby3_3Panel.SetActive(false);
        MyLoobyState = LobbyState.Lobby3_3Panel;
        AutorizationStatus = "EnterToMap";
        ID = "Contra";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port_map4, ServerPassword);
    }

    public void EnterToRU5NewMapTerror()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        Lobby3_5Panel.SetActive(false);
        MyLoobyState = LobbyState.Lobby3_5Panel;
        AutorizationStatus = "EnterToMap";
        ID = "Terror";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port_map5, ServerPassword);
    }

    public void EnterToRU5NewMapContra()
    {
        SplashImage.SetActive(true);
        LoadingText.SetActive(true);
        Lobby3_5Panel.SetActive(false);
        MyLoobyState = LobbyState.Lobby3_5Panel;
        AutorizationStatus = "EnterToMap";
        ID = "Contra";
        BackButton.SetActive(false);
        Network.Connect(RU1IP, RU1Port_map5, ServerPassword);
    }

    /// <summary>
    /// Connects straight to the match without a team choice or lobby panel, leaving ID as it is and
    /// turning TeamDeathmatch off.
    /// </summary>
    public void EnterToEU1PoolDayMap()
    {
        ConnectingPanel.SetActive(true);
        TeamDeathmatch = false;
        AutorizationStatus = "EnterToMap";
        Network.Connect(RU1IP, RU1Port, ServerPassword);
    }
    /// <summary>
    /// Same as EnterToEU1PoolDayMap, but for the second server on RU2IP and RU2Port.
    /// </summary>
    public void EnterToEU2PoolDayMap()
    {
        ConnectingPanel.SetActive(true);
        AutorizationStatus = "EnterToMap";
        TeamDeathmatch = false;
        Network.Connect(RU2IP, RU2Port, ServerPassword);
    }

    /// <summary>
    /// Each ConnectTo...Map method sets the status for the panel to open, connects, records the
    /// target in ConnectToIP and ConnectToPort, and sets TeamDeathmatch. The status is set before
    /// Connect because the callback fires later and reads it.
    /// </summary>
    public void ConnectToRU1New3Map()
    {
        ConnectingPanel.SetActive(true);
        AutorizationStatus = "ConnectToNew3Map";
        Network.Connect(RU1IP, RU1Port_map4, ServerPassword);
        
        ConnectToIP = RU1IP;
        ConnectToPort = RU1Port_map4;

        TeamDeathmatch = true;
    }

    public void ConnectToRU1New5Map()
    {
        ConnectingPanel.SetActive(true);
        AutorizationStatus = "ConnectToNew5Map";
        Network.Connect(RU1IP, RU1Port_map5, ServerPassword);

        ConnectToIP = RU1IP;
        ConnectToPort = RU1Port_map5;

        TeamDeathmatch = true;
    }

    public void ConnectToRU1New2Map()
    {
        ConnectingPanel.SetActive(true);
        AutorizationStatus = "ConnectToNew2Map";
        Network.Connect(RU1IP, RU1Port_map3, ServerPassword);
        ConnectToIP = RU1IP;
        ConnectToPort = RU1Port_map3;
        TeamDeathmatch = true;
    }

    public void ConnectToEU1NewMap()
    {
        ConnectingPanel.SetActive(true);
        AutorizationStatus = "ConnectToNewMap";
        Network.Connect(RU1IP, RU1Port_map2, ServerPassword);
        ConnectToIP = RU1IP;
        ConnectToPort = RU1Port_map2;

        TeamDeathmatch = true;
    }

    /// <summary>
    /// The pool-day map turns TeamDeathmatch off; ConnectToEU2PoolDayMap uses the same status and
    /// panel with the RU2 address.
    /// </summary>
    public void ConnectToEU1PoolDayMap()
    {
        ConnectingPanel.SetActive(true);
        AutorizationStatus = "ConnectToMap";
        TeamDeathmatch = false;
        Network.Connect(RU1IP, RU1Port, ServerPassword);
        ConnectToIP = RU1IP;
        ConnectToPort = RU1Port;
    }

    public void ConnectToEU2PoolDayMap()
    {
        ConnectingPanel.SetActive(true);
        TeamDeathmatch = false;
        AutorizationStatus = "ConnectToMap";
        Network.Connect(RU2IP, RU2Port, ServerPassword);
        ConnectToIP = RU2IP;
        ConnectToPort = RU2Port;
    }

    /// <summary>
    /// Stores the choice in the static IChooseServer so InitLobby can reconnect after a return from
    /// the match scene, then connects with "ConnectToMain" to reach the room list.
    /// </summary>
    public void ConnectToEU1Server()
    {
        ConnectingPanel.SetActive(true);
        IChooseServer = ChoosedServer.EU1;
        AutorizationStatus = "ConnectToMain";
        BackButton.SetActive(true);
        Network.Connect(RU1IP, RU1Port, ServerPassword);
    }

    public void ConnectToEU2Server()
    {
        ConnectingPanel.SetActive(true);
        IChooseServer = ChoosedServer.EU2;
        BackButton.SetActive(true);
        AutorizationStatus = "ConnectToMain";
        Network.Connect(RU2IP, RU2Port, ServerPassword);
    }

    /// <summary>
    /// Runs two seconds after the first cloud connection. With saved credentials, it logs in
    /// directly as a returning user. Otherwise it proposes a name of "Player" plus a number from
    /// 10000 to 999999 in the first-login field, with a password shaped like "W517sd4823".
    /// FirstLoginToGame later replaces that password.
    /// </summary>
    public void StartButton()
    {
        ConnectingPanel.SetActive(false);
        LoadingText.SetActive(false);

        if (LoadFromDisk())
        {
            MyLoginState = LoginState.LoginAgain;
            FirstLoginToGame();
        }
        else
        {
            LogIn = string.Empty;

            FirstLoginPanel.SetActive(true);

            LogIn = "Player" + UnityEngine.Random.Range(10000, 1000000);

            Passw = "W" + SecureRange(100, 1000) + "sd" + SecureRange(1000, 10000);

            FirstLoginPanel.transform.GetChild(1).GetComponent<InputField>().text = LogIn;
            MyLoginState = LoginState.FirstLogin;
        }

    }


    /// <summary>
    /// Makes the next FirstLoginToGame register a new account instead of logging in the saved one.
    /// </summary>
    public void NewPlayerFlag()
    {
        if (MyLoginState != LoginState.FirstLogin)
            MyLoginState = LoginState.FirstLogin;
    }


    /// <summary>
    /// Opens the account panel prefilled with the current login and password, from either the
    /// servers-or-store panel or an open options window; both branches run when both conditions
    /// hold.
    /// </summary>
    public void ShowChangePasswPanel()
    {
        if (ServersOrStorePanel.activeSelf)
        {
            LogOutPanel.transform.GetChild(0).GetComponent<InputField>().text = LogIn;
            LogOutPanel.transform.GetChild(1).GetComponent<InputField>().text = Passw;
            LogOutPanel.SetActive(true);
            MainPanel.SetActive(false);
            ServersOrStorePanel.SetActive(false);
        }

        if (Options.Instance)
        {
            LogOutPanel.SetActive(true);
            MainPanel.SetActive(false);
            BackButton.SetActive(false);
            LogOutPanel.transform.GetChild(0).GetComponent<InputField>().text = LogIn;
            LogOutPanel.transform.GetChild(1).GetComponent<InputField>().text = Passw;
        }

    }

    /// <summary>
    /// Returns to the servers-or-store panel whichever view opened the account panel.
    /// </summary>
    public void CloseChangePasswPanel()
    {
        LogOutPanel.SetActive(false);
        MainPanel.SetActive(true);
        GetComponent<LobbyInventory>().UpdatePlayerPrefs();
        ServersOrStorePanel.SetActive(true);

    }

    /// <summary>
    /// Sends the login, the current password and the new password from the panel's third field,
    /// with both passwords encrypted. The local Passw stays as it is until ChangePasswSucess runs.
    /// </summary>
    public void ChangePassword()
    {
        string NewPassw = LogOutPanel.transform.GetChild(2).GetComponent<InputField>().text;

        GameObject.FindWithTag("Network").GetComponent<NetworkView>().RPC("ChangePassw", RPCMode.Server,
                                                                          Network.player, LogIn, AES.Encrypt(Passw, "ENCRYPTION_KEY_PLACEHOLDER"), AES.Encrypt(NewPassw, "ENCRYPTION_KEY_PLACEHOLDER"));
    }

    /// <summary>
    /// Reads the new password from the same field ChangePassword sent, so that field must not
    /// change between the request and this reply. It then updates the marker and the disk copy, and
    /// AutorizationSucessMarker must exist at this point.
    /// </summary>
    public void ChangePasswSucess()
    {
        CloseChangePasswPanel();
        Passw = LogOutPanel.transform.GetChild(2).GetComponent<InputField>().text;

        AutorizationSucessMarker.GetComponent<AutorizationSucessObject>().Login = LogIn;
        AutorizationSucessMarker.GetComponent<AutorizationSucessObject>().Passw = Passw;

        SaveToDisk();
    }

    /// <summary>
    /// Shows the failure reason given by the caller; the password and panels stay as they were.
    /// </summary>
    public void ChangePasswFail(string reason)
    {
        ErrorPanel.SetActive(true);

        ErrorPanel.GetComponentInChildren<Text>().text = reason;
    }

    public void ShowConfirmLogOut()
    {
        LogOutPanel.SetActive(false);
        LogOutConfirmPanel.SetActive(true);
    }

    public void CloseConfirmLogOut()
    {
        LogOutPanel.SetActive(true);
        LogOutConfirmPanel.SetActive(false);
    }

    /// <summary>
    /// Resets the inventory through LobbyInventory.NewAccount and opens the login panel prefilled
    /// with the old credentials, which stay in LogIn and Passw until a relogin replaces them.
    /// </summary>
    public void LogOutConfirm()
    {
        LobbyInventory.NewAccount();

        LogOutPanel.SetActive(false);
        LoginPanel.SetActive(true);

        LoginPanel.transform.GetChild(0).GetComponent<InputField>().text = LogIn;
        LoginPanel.transform.GetChild(1).GetComponent<InputField>().text = Passw;
    }

    /// <summary>
    /// Takes the credentials from the login panel's first two fields and logs in an existing
    /// account; ConnectingPanel appears only when validation passed.
    /// </summary>
    public void ExistUserRelogin()
    {
        MyLoginState = LoginState.LoginAgain;
        LogIn = LoginPanel.transform.GetChild(0).GetComponent<InputField>().text;
        Passw = LoginPanel.transform.GetChild(1).GetComponent<InputField>().text;

        if (ExistUserEnterToServer())
            ConnectingPanel.SetActive(true);
    }

    /// <summary>
    /// Same as ExistUserRelogin, but registers the entered credentials as a new account.
    /// </summary>
    public void NewUserRelogin()
    {
        MyLoginState = LoginState.FirstLogin;
        LogIn = LoginPanel.transform.GetChild(0).GetComponent<InputField>().text;
        Passw = LoginPanel.transform.GetChild(1).GetComponent<InputField>().text;

        if (NewUserEnterToServer())
            ConnectingPanel.SetActive(true);
    }

    /// <summary>
    /// On a first login, it takes the name from the first-login panel and replaces Passw with a
    /// random 6 or 7 digit number from SecureRange(100000, 10000000), which meets the six-character
    /// rule. Otherwise it logs in with LogIn and Passw as they were loaded from disk.
    /// </summary>
    public void FirstLoginToGame()
    {
        if (MyLoginState == LoginState.FirstLogin)
        {
            LogIn = FirstLoginPanel.transform.GetChild(1).GetComponent<InputField>().text;
            Passw = SecureRange(100000, 10000000).ToString();

            if (NewUserEnterToServer())
                ConnectingPanel.SetActive(true);
        }
        else
        {
            if (ExistUserEnterToServer())
                ConnectingPanel.SetActive(true);
        }

    }

    /// <summary>
    /// Saves the credentials to disk first, then shows the inventory and requests the cloud copy.
    /// Under "ConnectToMain" it stops there; otherwise it finishes through
    /// StartServersOrStorePanel.
    /// </summary>
    public void ShowServersOrStore()
    {
        SaveToDisk();
        MainPanel.SetActive(true);

        if (LoginPanel && LoginPanel.activeSelf)
            LoginPanel.SetActive(false);

        if (LogOutConfirmPanel && LogOutConfirmPanel.activeSelf)
            LogOutConfirmPanel.SetActive(false);

        GetComponent<LobbyInventory>().ShowAllPlayerPrefs();
        GetComponent<LobbyInventory>().UpdatePlayerPrefs();
        LoadFromCloud();

        if (AutorizationStatus != "ConnectToMain")
            StartServersOrStorePanel();
    }

    /// <summary>
    /// Hides the error after one second and restarts the login flow from StartButton.
    /// </summary>
    private IEnumerator RetryLogin()
    {
        yield return new WaitForSeconds(1.0f);
        ErrorPanel.SetActive(false);
        StartButton();
    }

    /// <summary>
    /// Stores LogIn and Passw under the keys "Log" and "PW" in a Hashtable written by BinarySaver;
    /// LoadFromDisk reads the same path and keys.
    /// </summary>
    public void SaveToDisk()
    {
        Debug.Log("SaveTo DISK");

        Hashtable h = new Hashtable();

        h.Clear();
        h.Add("Log", LogIn);
        h.Add("PW", Passw);
        BinarySaver.Save(h, Application.persistentDataPath + "Test19");
    }

    /// <summary>
    /// Sends the packed inventory only while connected as a client, but hides ConnectingPanel in
    /// either case.
    /// </summary>
    public void SaveToCloud()
    {
        if (Network.isClient)
        GameObject.FindWithTag("Network").GetComponent<NetworkView>().RPC("SaveToCloudItself", RPCMode.Server, Network.player, LogIn, SaveAllPlayerPrefs());

        if (ConnectingPanel.activeSelf) ConnectingPanel.SetActive(false);
    }

    /// <summary>
    /// Saves to the cloud as soon as possible. If already connected to the cloud address it sends
    /// at once. Otherwise it drops the current connection, reconnects to the cloud, and sends once
    /// OnConnectedToServer reports the connection. The prior status is kept in
    /// OldAutorizationStatus so the flow that was interrupted can be told apart.
    /// </summary>
    public void SaveToCloudImmedit()
    {
        // Network.connections[0] is the server when running as a client, so this tests whether the
        // open connection already goes to the cloud address.
        if (Network.isClient)
        {
            if (Network.connections[0].externalIP != CloudUserIP)
                Network.Disconnect();
            else
            {
                SaveToCloud();
                return;
            }
        }

        OldAutorizationStatus = AutorizationStatus;
        // On "CloudSave" OnConnectedToServer only sends the save; the reconnect triggers no panel
        // changes.
        AutorizationStatus = "CloudSave";
        Network.Connect(CloudUserIP, CloudUserPort, ServerPassword);
    }

    /// <summary>
    /// Returns false only when nothing could be loaded. A table missing either key still returns
    /// true and leaves that field with its previous value.
    /// </summary>
    public bool LoadFromDisk()
    {
        Debug.Log("LoadFrom DISK");

        Hashtable h = BinarySaver.Load(Application.persistentDataPath + "Test19") as Hashtable;

        if (h == null)
            return false;

        if (h.ContainsKey("Log"))
            LogIn = (string)h["Log"];

        if (h.ContainsKey("PW"))
            Passw = (string)h["PW"];

        return true;
    }

    /// <summary>
    /// Asks the server for the stored inventory, sending the current packed prefs along with the
    /// login.
    /// </summary>
    public void LoadFromCloud()
    {
        if (Network.isClient)
            GameObject.FindWithTag("Network").GetComponent<NetworkView>().RPC("LoadFromCloudItself", RPCMode.Server, Network.player, LogIn, SaveAllPlayerPrefs());
    }

    /// <summary>
    /// Packs the gold and 14 ownership flags in a fixed order. LoadAllPlayerPrefs reads them back
    /// in the same order as a 4-byte integer followed by 14 one-byte booleans, 18 bytes in all.
    /// Adding or reordering an item means changing both methods and any previously saved data.
    /// </summary>
    public byte[] SaveAllPlayerPrefs()
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter sw = new BinaryWriter(ms);

        sw.Write(LobbyInventory.GoldCoins);
        sw.Write(LobbyInventory.AK47Shop.Byed);
        sw.Write(LobbyInventory.MP5Shop.Byed);
        sw.Write(LobbyInventory.ShotgunShop.Byed);
        sw.Write(LobbyInventory.ShotgunBlokyShop.Byed);
        sw.Write(LobbyInventory.SniperShop.Byed);
        sw.Write(LobbyInventory.M14Shop.Byed);
        sw.Write(LobbyInventory.BerettaShop.Byed);
        sw.Write(LobbyInventory.GlokShop.Byed);
        sw.Write(LobbyInventory.DesertEagleShop.Byed);
        sw.Write(LobbyInventory.HatchetShop.Byed);
        sw.Write(LobbyInventory.KnifeShop.Byed);
        sw.Write(LobbyInventory.KatanaShop.Byed);
        sw.Write(LobbyInventory.BazookaShop.Byed);
        sw.Write(LobbyInventory.UZIShop.Byed);
        sw.Flush();

        return ms.ToArray();
    }

    /// <summary>
    /// Overwrites the static inventory in SaveAllPlayerPrefs's order. With fewer than 18 bytes,
    /// BinaryReader throws EndOfStreamException partway through, and the fields read before it stay
    /// set.
    /// </summary>
    public void LoadAllPlayerPrefs(byte[] data)
    {
        MemoryStream ms = new MemoryStream(data);
        BinaryReader sr = new BinaryReader(ms);

        LobbyInventory.GoldCoins = sr.ReadInt32();
        LobbyInventory.AK47Shop.Byed = sr.ReadBoolean();
        LobbyInventory.MP5Shop.Byed = sr.ReadBoolean();
        LobbyInventory.ShotgunShop.Byed = sr.ReadBoolean();
        LobbyInventory.ShotgunBlokyShop.Byed = sr.ReadBoolean();
        LobbyInventory.SniperShop.Byed = sr.ReadBoolean();
        LobbyInventory.M14Shop.Byed = sr.ReadBoolean();
        LobbyInventory.BerettaShop.Byed = sr.ReadBoolean();
        LobbyInventory.GlokShop.Byed = sr.ReadBoolean();
        LobbyInventory.DesertEagleShop.Byed = sr.ReadBoolean();
        LobbyInventory.HatchetShop.Byed = sr.ReadBoolean();
        LobbyInventory.KnifeShop.Byed = sr.ReadBoolean();
        LobbyInventory.KatanaShop.Byed = sr.ReadBoolean();
        LobbyInventory.BazookaShop.Byed = sr.ReadBoolean();
        LobbyInventory.UZIShop.Byed = sr.ReadBoolean();
    }


    /// <summary>
    /// Two seconds after a map lobby opens, picks the join buttons to show on each active map panel
    /// from the team sizes. With both teams at 2 or fewer, both buttons appear; with both at 10 or
    /// more, neither does. Otherwise StartBandits appears when blue leads by 2 or more,
    /// StartSoldiers when red leads by 2 or more, and neither when the gap is smaller. Example:
    /// blue 5 with red 3 shows only StartBandits, while blue 4 with red 3 shows none.
    /// </summary>
    public IEnumerator CheckBalanceCommand()
    {
        // Only Lobby3Panel and Lobby3_1Panel hide their buttons here; OnConnectedToServer hid the
        // buttons of every map panel before starting this coroutine.
        if (Lobby3Panel.activeSelf)
        {
            StartBanditsButtonLobby3.SetActive(false);
            StartSoldiersButtonLobby3.SetActive(false);
        }

        if (Lobby3_1Panel.activeSelf)
        {
            StartBanditsButtonLobby3_1.SetActive(false);
            StartSoldiersButtonLobby3_1.SetActive(false);
        }
        yield return new WaitForSeconds(2.0f);
        // Removes the ConnectingPanel that the ConnectTo...Map method showed.
        ConnectingPanel.SetActive(false);
        if (Lobby3Panel.activeSelf)
        {
            if (LobbyPlayersBlueTeam.Count <= 2 && LobbyPlayersRedTeam.Count <= 2)
            {
                StartBanditsButtonLobby3.SetActive(true);
                StartSoldiersButtonLobby3.SetActive(true);
            }
            else
            {
                if (LobbyPlayersBlueTeam.Count >= 10 && LobbyPlayersRedTeam.Count >= 10)
                {
                }
                else if (LobbyPlayersBlueTeam.Count - LobbyPlayersRedTeam.Count >= 2)
                    StartBanditsButtonLobby3.SetActive(true);
                else if (LobbyPlayersRedTeam.Count - LobbyPlayersBlueTeam.Count >= 2)
                    StartSoldiersButtonLobby3.SetActive(true);
            }
        }

        if (Lobby3_1Panel.activeSelf)
        {
            if (LobbyPlayersBlueTeam.Count <= 2 && LobbyPlayersRedTeam.Count <= 2)
            {
                StartBanditsButtonLobby3_1.SetActive(true);
                StartSoldiersButtonLobby3_1.SetActive(true);
            }
            else
            {
                if (LobbyPlayersBlueTeam.Count >= 10 && LobbyPlayersRedTeam.Count >= 10)
                {
                }
                else if (LobbyPlayersBlueTeam.Count - LobbyPlayersRedTeam.Count >= 2)
                    StartBanditsButtonLobby3_1.SetActive(true);
                else if (LobbyPlayersRedTeam.Count - LobbyPlayersBlueTeam.Count >= 2)
                    StartSoldiersButtonLobby3_1.SetActive(true);
            }
        }

        if (Lobby3_2Panel.activeSelf)
        {
            if (LobbyPlayersBlueTeam.Count <= 2 && LobbyPlayersRedTeam.Count <= 2)
            {
                StartBanditsButtonLobby3_2.SetActive(true);
                StartSoldiersButtonLobby3_2.SetActive(true);
            }
            else
            {
                if (LobbyPlayersBlueTeam.Count >= 10 && LobbyPlayersRedTeam.Count >= 10)
                {
                }
                else if (LobbyPlayersBlueTeam.Count - LobbyPlayersRedTeam.Count >= 2)
                    StartBanditsButtonLobby3_2.SetActive(true);
                else if (LobbyPlayersRedTeam.Count - LobbyPlayersBlueTeam.Count >= 2)
                    StartSoldiersButtonLobby3_2.SetActive(true);
            }
        }

        if (Lobby3_3Panel.activeSelf)
        {
            if (LobbyPlayersBlueTeam.Count <= 2 && LobbyPlayersRedTeam.Count <= 2)
            {
                StartBanditsButtonLobby3_3.SetActive(true);
                StartSoldiersButtonLobby3_3.SetActive(true);
            }
            else
            {
                if (LobbyPlayersBlueTeam.Count >= 10 && LobbyPlayersRedTeam.Count >= 10)
                {
                }
                else if (LobbyPlayersBlueTeam.Count - LobbyPlayersRedTeam.Count >= 2)
                    StartBanditsButtonLobby3_3.SetActive(true);
                else if (LobbyPlayersRedTeam.Count - LobbyPlayersBlueTeam.Count >= 2)
                    StartSoldiersButtonLobby3_3.SetActive(true);
            }
        }

        if (Lobby3_5Panel.activeSelf)
        {
            if (LobbyPlayersBlueTeam.Count <= 2 && LobbyPlayersRedTeam.Count <= 2)
            {
                StartBanditsButtonLobby3_5.SetActive(true);
                StartSoldiersButtonLobby3_5.SetActive(true);
            }
            else
            {
                // yield break ends the coroutine, which has the same effect as the empty branches
                // above because this is the last check.
                if (LobbyPlayersBlueTeam.Count >= 10 && LobbyPlayersRedTeam.Count >= 10)
                    yield break;
                else if (LobbyPlayersBlueTeam.Count - LobbyPlayersRedTeam.Count >= 2)
                    StartBanditsButtonLobby3_5.SetActive(true);
                else if (LobbyPlayersRedTeam.Count - LobbyPlayersBlueTeam.Count >= 2)
                    StartSoldiersButtonLobby3_5.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Returns to the start panel and clears both status strings, so the next successful connection
    /// runs the plain cloud branch and StartButton.
    /// </summary>
    public void CloseServersOrStorePanel()
    {
        if (ErrorPanel.activeSelf)
            ErrorPanel.SetActive(false);

        if (LoginPanel.activeSelf)
            LoginPanel.SetActive(false);

        if (ConnectingPanel && ConnectingPanel.activeSelf)
            ConnectingPanel.SetActive(false);

        ServersOrStorePanel.SetActive(false);
        StartGamePanel.SetActive(true);
        SplashImage.SetActive(true);
        AutorizationStatus = string.Empty;
        LobbyStatus = string.Empty;
        MyLoobyState = LobbyState.StartGamePanel;
        BackButton.SetActive(false);
    }

    /// <summary>
    /// Goes back from the server list to the servers-or-store panel without touching the
    /// connection.
    /// </summary>
    public void CloseServerList()
    {
        if (ErrorPanel.activeSelf)
            ErrorPanel.SetActive(false);

        if (LoginPanel.activeSelf)
            LoginPanel.SetActive(false);

        LobbyPanel.SetActive(false);
        ServersOrStorePanel.SetActive(true);
        SplashImage.SetActive(true);
        MyLoobyState = LobbyState.ServersOrStorePanel;
        BackButton.SetActive(false);
    }

    /// <summary>
    /// Reconnects to the cloud only when LobbyStatus holds the connection error text. Otherwise it
    /// just closes the panel.
    /// </summary>
    public void CloseErrorWindow()
    {
        if (LobbyStatus == "ERROR Internet connection")
        {
            Network.Connect(CloudUserIP, CloudUserPort, ServerPassword);
        }

        ErrorPanel.SetActive(false);
    }

    /// <summary>
    /// Clears the credentials and status and disconnects, so the next login starts from empty
    /// values.
    /// </summary>
    public void CloseEnterUserDialog()
    {
        BackButton.SetActive(false);
        LogIn = string.Empty;
        Passw = string.Empty;
        AutorizationStatus = string.Empty;
        Network.Disconnect();
        LoginPanel.SetActive(false);
    }

    /// <summary>
    /// Disconnects and returns to the server list with status "ConnectToMain", so a later
    /// connection reopens the room list.
    /// </summary>
    public void CloseLobby2Window()
    {
        Lobby2Panel.SetActive(false);
        Network.Disconnect();
        LobbyPanel.SetActive(true);
        AutorizationStatus = "ConnectToMain";
        MyLoobyState = LobbyState.LobbyPanel;
    }

    /// <summary>
    /// Returns to the room list; with "ConnectToMap", the next connection reopens Lobby3Panel.
    /// </summary>
    public void CloseLobby3Window()
    {
        Lobby3Panel.SetActive(false);
        ConnectingPanel.SetActive(false);
        Network.Disconnect();
        Lobby2Panel.SetActive(true);
        AutorizationStatus = "ConnectToMap";
        MyLoobyState = LobbyState.Lobby2Panel;
    }

    /// <summary>
    /// Each CloseLobby3_x handler leaves the status "ConnectToNewMap" and clears TeamDeathmatch.
    /// </summary>
    public void CloseLobby3_1Window()
    {
        Lobby3_1Panel.SetActive(false);
        ConnectingPanel.SetActive(false);
        Network.Disconnect();
        Lobby2Panel.SetActive(true);
        AutorizationStatus = "ConnectToNewMap";
        MyLoobyState = LobbyState.Lobby2Panel;
        TeamDeathmatch = false;
    }

    public void CloseLobby3_2Window()
    {
        Lobby3_2Panel.SetActive(false);
        ConnectingPanel.SetActive(false);
        Network.Disconnect();
        Lobby2Panel.SetActive(true);
        AutorizationStatus = "ConnectToNewMap";
        MyLoobyState = LobbyState.Lobby2Panel;
        TeamDeathmatch = false;
    }

    public void CloseLobby3_3Window()
    {
        Lobby3_3Panel.SetActive(false);
        ConnectingPanel.SetActive(false);
        Network.Disconnect();
        Lobby2Panel.SetActive(true);
        AutorizationStatus = "ConnectToNewMap";
        MyLoobyState = LobbyState.Lobby2Panel;
        TeamDeathmatch = false;
    }

    public void CloseLobby3_5Window()
    {
        Lobby3_5Panel.SetActive(false);
        ConnectingPanel.SetActive(false);
        Network.Disconnect();
        Lobby2Panel.SetActive(true);
        AutorizationStatus = "ConnectToNewMap";
        MyLoobyState = LobbyState.Lobby2Panel;
        TeamDeathmatch = false;
    }

    /// <summary>
    /// Closes the front-most view in a fixed order of priority: options window, servers-or-store
    /// (which only hides the back button), server list, room list, then the map lobbies. The first
    /// active view in that order wins, so only one close handler runs per press.
    /// </summary>
    public void BackButtonPush()
    {

        if (ConnectingPanel && ConnectingPanel.activeSelf) ConnectingPanel.SetActive(false);

        if (Options.Instance)
        {
            Options.Instance.HideOptionsWindow();
            if (StartGamePanel.activeSelf || ServersOrStorePanel.activeSelf)
                BackButton.SetActive(false);
        }
        else
            if (ServersOrStorePanel.activeSelf)
                BackButton.SetActive(false);
            else
                if (LobbyPanel.activeSelf)
                    CloseServerList();
                else
                    if (Lobby2Panel.activeSelf)
                    {
                        // This Lobby2Panel branch matches first, so the later Lobby2Panel test is
                        // never reached.
                        CloseLobby2Window();
                    }

                    else
                        if (Lobby2Panel.activeSelf)
                            CloseLobby2Window();
                        else
                            if (Lobby3Panel.activeSelf)
                                CloseLobby3Window();
                            else
                                if (Lobby3_1Panel.activeSelf)
                                    CloseLobby3_1Window();
                                else
                                    if (Lobby3_2Panel.activeSelf)
                                        CloseLobby3_2Window();
                                    else
                                        if (Lobby3_3Panel.activeSelf)
                                            CloseLobby3_3Window();
                                        else
                                            if (Lobby3_5Panel.activeSelf)
                                                CloseLobby3_5Window();

    }

    /// <summary>
    /// Toggles between "Contra" and "Terror"; any other ID, including an empty one, is left as it
    /// is.
    /// </summary>
    public void SwitchCounterTerror()
    {
        if (ID == "Contra")
        {
            ID = "Terror";
            return;
        }

        if (ID == "Terror")
        {
            ID = "Contra";
            return;
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Photon RPC that only logs the time it receives.
    /// </summary>
    [PunRPC]
    public void SetToD(int Minutes, int Seconds)
    {
        Debug.Log("Time from server " + Minutes + ":" + Seconds);
    }

    /// <summary>
    /// Photon RPC that only logs that it was called.
    /// </summary>
    [PunRPC]
    public void NewConnected()
    {
        Debug.Log("New connected found");
    }
}
