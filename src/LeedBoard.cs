/*
 * Runs the end-of-round scoreboard. It starts hidden at zero scale, and Update then ticks a
 * countdown about once per second. While the count is between 11 and 1 it shows the board, the
 * winning side's panel and the result sound; at zero it settles rewards and moves on to the next
 * room. ShapeLidboard fills the board by calling AddDescription for each team header and
 * AddNewEntry for each player row, with the winning side listed first at a higher coin rate.
 * AddNewEntry also credits and flashes the local player's reward through ShowSilverCoins. Mode,
 * map, language and master status are read from the static GameInfo state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;
/// <summary>
/// Sits on the board's root object; the rows go under the first child of its first child.
/// </summary>
public class LeedBoard : MonoBehaviour {

    /// <summary>
    /// Set in Start to this instance, so other code can reach the board through the static
    /// property.
    /// </summary>
    public static LeedBoard Instance { get; private set; }
    
    /// <summary>
    /// Seconds left on the countdown. It starts at 12, and the first tick makes it 11, the highest
    /// value that shows the board, so results appear about one second after Start. Settlement
    /// resets it to 20.
    /// </summary>
    int CountDown = 12;

    /// <summary>
    /// Label for the countdown; Start replaces any inspector value with the scene object named
    /// TimerCountDownText.
    /// </summary>
    public UnityEngine.UI.Text TimerCountDownText;


    /// <summary>
    /// Prefabs cloned once per player row and once per team header. AddNewEntry and AddDescription
    /// read their children by fixed index, so both prefabs must keep that hierarchy.
    /// </summary>
    public GameObject LinePrefab, DescriptionPrefab;
    /// <summary>
    /// GoldRev is the popup for the local player's reward; ItemContainer is the parent of every row
    /// and is reassigned in Start.
    /// </summary>
    public GameObject GoldRev, ItemContainer;

    /// <summary>
    /// Optional overlay shown when the countdown reaches zero; every use is null-checked.
    /// </summary>
    public GameObject LoadingEndGame;

    /// <summary>
    /// Result sounds; one is picked by outcome when the countdown reaches 10.
    /// </summary>
    public AudioClip ContraWinSND, TerrorWinSND,ZombieWinSND, DrawSND;



    /// <summary>
    /// Time.time of the last tick; the next tick comes once at least one second has passed since
    /// it.
    /// </summary>
    float MyTime;
	
	/// <summary>
	/// Localized labels set in Start and joined into the win panel and team headers, e.g.
	/// RedTeamWin + ComandWin.
	/// </summary>
	string RedTeamWin;
    string BlueTeamWin;
    string RoundDraw;
    string InfectionWin;
    string SurvWin;
    string ComandWin;

    /// <summary>
    /// Suffix after a team's player count in a header, e.g. "Red Team - 5 players" in English.
    /// </summary>
    string PlayersText;


    /// <summary>
    /// Prepares the hidden board and its labels before the first tick.
    /// </summary>
    void Start ()
    {
        Instance = this;

        // The reward popup stays hidden until ShowSilverCoins activates it.
        GoldRev.SetActive(false);


        // GameObject.Find returns null when no active object has that name, and the GetComponent
        // call then throws.
        TimerCountDownText = GameObject.Find("TimerCountDownText").GetComponent<Text>();

       
        // Labels come from the language tables for RU and UA; any other language gets the English
        // text.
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
            ComandWin = " Wins!";
            PlayersText = " players";
        }


        // Starts the one-second tick timer from this frame.
        MyTime = Time.time;

        // Shows the starting value 12 before the first tick changes it.
        if (GameInfo.Lang == "RU")
        { TimerCountDownText.text = MenuLang.NewGameStartedInRU + CountDown.ToString(); }
        else
        if (GameInfo.Lang == "UA")
        { TimerCountDownText.text = MenuLang.NewGameStartedInUA + CountDown.ToString(); }
        else
            TimerCountDownText.text = "Return to Lobby in " + CountDown.ToString();

        // Fixes the row parent to the first child's first child, overriding any inspector value.
        ItemContainer = transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;

        // Zero scale hides the board but keeps it active, so Update keeps ticking; the results
        // phase sets the scale back to 1.
        transform.localScale = new Vector3(0, 0, 0);

        if (LoadingEndGame)
            LoadingEndGame.SetActive(false);
    }


    /// <summary>
    /// Each tick destroys the team-choice object, lowers CountDown and then takes one of two
    /// branches. Values 1 to 11 run the results phase. Values at or below 0 run a one-time
    /// settlement.
    /// </summary>
    void Update()
    {
        // MyTime is reset to the current frame's time rather than advanced by exactly one, so each
        // tick comes at least one second after the last, and frame delays add up over the
        // countdown.
        if (Time.time >= MyTime + 1)
        {
            // Destroys ChooseComand's object on each tick while that instance exists.
            if (ChooseComand.Instance)
                Destroy(ChooseComand.Instance.gameObject);

            CountDown--;
            MyTime = Time.time;

            // Values 12 and above fall in neither branch, so nothing but the ChooseComand cleanup
            // happens for them.
            if (CountDown < 12 && CountDown > 0)
            {
                // In TDM the winner is decided by TeamRespawn counts. Infection, Zombie, Invasion
                // and Classic compare TeamWin counts instead.
                if (GameInfo.GameMode == "TDM")
                {
                    // Board shown by restoring the scale set to zero in Start.
                    transform.localScale = new Vector3(1, 1, 1);

                    // Equal counts show a draw. For example, RespawnTerror 30 against
                    // RespawnContra 25 takes the next branch and shows "Red Team Wins!" in
                    // English, since ComandWin starts with a space.
                    if (TeamRespawn.Instance.RespawnTerror == TeamRespawn.Instance.RespawnContra)
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RoundDraw;


                        // The panel text is rewritten on every tick from 11 down, but the sound
                        // starts only when the count is 10, so it plays once per countdown.
                        if (CountDown == 10)
                        {
                            // Volume is forced to full only when sound is on in Options; otherwise
                            // the listener volume is left unchanged.
                            if (Options.SoundOn)
                                AudioListener.volume = 1;

                            GetComponent<AudioSource>().clip = DrawSND;
                            GetComponent<AudioSource>().Play();
                        }
                    }
                    else
                    if (TeamRespawn.Instance.RespawnTerror > TeamRespawn.Instance.RespawnContra)
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RedTeamWin + ComandWin;


                        if (CountDown == 10)
                        {
                            if (Options.SoundOn)
                                AudioListener.volume = 1;

                            GetComponent<AudioSource>().clip = TerrorWinSND;
                            GetComponent<AudioSource>().Play();

                        }
                    }
                    else
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = BlueTeamWin + ComandWin;
                        
                        if (CountDown == 10)
                        {
                            if (Options.SoundOn)
                                AudioListener.volume = 1;

                            GetComponent<AudioSource>().clip = ContraWinSND;
                            GetComponent<AudioSource>().Play();
                        }
                    }


                    // Turns off the local player's vp_FPController component on each tick of this
                    // phase, if a local player exists.
                    if (PlayerControl.Instance)
                        PlayerControl.Instance.gameObject.GetComponent<vp_FPController>().enabled = false;
                }
                else
                if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                {
                    // Same results display for the infection-style modes.
                    transform.localScale = new Vector3(1, 1, 1);

                    // In these modes a larger WinTerror shows the InfectionWin label with
                    // ZombieWinSND. Otherwise the panel shows the SurvWin label.
                    if (TeamWin.Instance.WinTerror == TeamWin.Instance.WinContra)
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RoundDraw;


                        if (CountDown == 10)
                        {
                            if (Options.SoundOn)
                                AudioListener.volume = 1;

                            GetComponent<AudioSource>().clip = DrawSND;
                            GetComponent<AudioSource>().Play();
                        }
                    }
                    else
                    if (TeamWin.Instance.WinTerror > TeamWin.Instance.WinContra)
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = InfectionWin + ComandWin;


                        if (CountDown == 10)
                        {
                            if (Options.SoundOn)
                                AudioListener.volume = 1;

                            GetComponent<AudioSource>().clip = ZombieWinSND;
                            GetComponent<AudioSource>().Play();

                        }
                    }
                    else
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = SurvWin + ComandWin;
                    }


                    if (PlayerControl.Instance)
                        PlayerControl.Instance.gameObject.GetComponent<vp_FPController>().enabled = false;
                }
                else if (GameInfo.GameMode == "Classic")
                {
                    // Classic uses the same TeamWin comparison, but with the red and blue team
                    // labels and sounds.
                    transform.localScale = new Vector3(1, 1, 1);

                    if (TeamWin.Instance.WinTerror == TeamWin.Instance.WinContra)
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RoundDraw;


                        if (CountDown == 10)
                        {
                            if (Options.SoundOn)
                                AudioListener.volume = 1;

                            GetComponent<AudioSource>().clip = DrawSND;
                            GetComponent<AudioSource>().Play();
                        }
                    }
                    else
                    if (TeamWin.Instance.WinTerror > TeamWin.Instance.WinContra)
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RedTeamWin + ComandWin;


                        if (CountDown == 10)
                        {
                            if (Options.SoundOn)
                                AudioListener.volume = 1;

                            GetComponent<AudioSource>().clip = TerrorWinSND;
                            GetComponent<AudioSource>().Play();

                        }
                    }
                    else
                    {

                        GameUI.Instance.CommandWinPanelGO.SetActive(true);
                        GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = BlueTeamWin + ComandWin;

                        if (CountDown == 10)
                        {
                            if (Options.SoundOn)
                                AudioListener.volume = 1;

                            GetComponent<AudioSource>().clip = ContraWinSND;
                            GetComponent<AudioSource>().Play();
                        }
                    }


                    if (PlayerControl.Instance)
                        PlayerControl.Instance.gameObject.GetComponent<vp_FPController>().enabled = false;
                }
		else 
		{
                    // Any other mode, DM included, only shows the board here; the DM winner's name
                    // is put on the panel by ShapeLidboard.
                    transform.localScale = new Vector3(1, 1, 1);
		}


                // Refreshes the countdown label with the new value on each tick of this phase.
                if (GameInfo.Lang == "RU")
                {  TimerCountDownText.text = MenuLang.NewGameStartedInRU + CountDown.ToString(); }
                else
                if (GameInfo.Lang == "UA")
                {  TimerCountDownText.text = MenuLang.NewGameStartedInUA + CountDown.ToString(); }
                else
                    TimerCountDownText.text = "New game started in  " + CountDown.ToString();

                // The round-winning master jumps from 10, once its sound has started, to 6, so its
                // countdown runs about four seconds shorter and it reaches the room-creation
                // branch before the other clients, which join afterwards.
                if (CountDown == 10 && GameInfo.WasMaster)
                {
                    CountDown = 6;
                }

            }
            else if (CountDown <= 0)
            {
                // Logs the round's end and the level silver before that counter is cleared further
                // down.
                if (LevelAnalytics.Instance)
                    LevelAnalytics.Instance.LogEndRoundOnMap(GameInfo.GameMap, GameInfo.GameMode);


                if (LevelAnalytics.Instance)
                    LevelAnalytics.Instance.LogGetSilver(LobbyInventory.LevelSilverCoins, GameInfo.GameMap);

                if (LogIn.Instance)
                {
                    // Started as a coroutine on this component, so it runs only while this object
                    // stays active.
                    StartCoroutine(LogIn.Instance.SetActiveWeapoonUserData());
                }

                // The tick test needs Time.time >= MyTime + 1, so this holds off the next tick for
                // about 201 seconds and keeps settlement from running on the next frame.
                MyTime = Time.time + 200;

                // Refills ammo through LobbyInventory before leaving the round.
                LobbyInventory.AddAllAmmo();

                // Credits the level silver to the shop only if PShop exists; the counter is
                // cleared below either way.
                if (PShop.Instance)
                    PShop.Instance.AddSilverCoins(LobbyInventory.LevelSilverCoins);

                // Cleared after crediting so the same level silver is not counted into the next
                // round.
                LobbyInventory.LevelSilverCoins = 0;

                // When ticks resume, the count runs from 19 down to 12, which fall in neither
                // branch, so the results phase returns only at 11.
                CountDown = 20;

                // Adds one to the TotalRounds user statistic.
                if (PShop.Instance)
                    PShop.Instance.AddToUserData(DataType.TotalRounds, 1);

                if (LoadingEndGame)
                    LoadingEndGame.SetActive(true);

                // Only the client flagged as master creates the next room. The flag is cleared
                // before the call, so a later settlement on this client takes the other branch.
                if (GameInfo.WasMaster)
                {
                    GameInfo.WasMaster = false;
                    // Calls CreateRandomOwnRoom on the vp_MPConnection component of GameInfo's
                    // object.
                    GameInfo.Instance.gameObject.GetComponent<vp_MPConnection>().CreateRandomOwnRoom();
                }
                else
                {
                    // Clients that were not master set the advertiser's show flag and reset
                    // GameInfo.Zombie.
                    Advertiser.Instance.needToShow = true;

                    GameInfo.Zombie = false;
                }
            }
        }
    }

    /// <summary>
    /// Activates the popup with "+Num", e.g. "+65" for 65, then destroys it after 1.6 seconds
    /// rather than hiding it, so the popup can show only once per board.
    /// </summary>
    public void ShowSilverCoins(int Num)
    {
        GoldRev.SetActive(true);
        GoldRev.GetComponentInChildren<Text>().text = "+" + Num.ToString();

        Destroy(GoldRev, 1.6f);
    }	 	

    /// <summary>
    /// Asks Photon for a random room whose custom properties match this client's mode, password and
    /// no-rotation setting.
    /// </summary>
    public void DelayedJoinRoom()
    {			
	// Keys "type", "Pass" and "NoRotation" must match the custom room property names exactly for a
	// room to qualify.
	Hashtable ExpectedCustomRoomProperties = new Hashtable{{"type",GameInfo.GameMode},{"Pass",GameInfo.RoomPassw},{"NoRotation",GameInfo.NotChangeMap}};
	// An expected max-player count of 0 tells Photon not to filter by room size.
	PhotonNetwork.JoinRandomRoom(ExpectedCustomRoomProperties,0);
    }

    /// <summary>
    /// A coroutine, so it must be run through StartCoroutine; after half a second it calls
    /// WipeWorld on the Engine component of the object tagged "Engine".
    /// </summary>
    public IEnumerator WipeWorldOnServer()
    {
        yield return new WaitForSeconds(0.5f);

        GameObject.FindGameObjectWithTag ("Engine").GetComponent<Engine>().WipeWorld ();
    }



    /// <summary>
    /// Builds every row of the board. Each row is appended in call order, so the order of calls
    /// here sets the order on screen. In team modes the winner's header and rows come first, and on
    /// a draw the red side comes first with both teams at the loser rate.
    /// </summary>
    public void ShapeLidboard()
    {

        if (GameInfo.GameMode == "DM")
        {
            Debug.Log("DM mode");

            // Rebuilds AllLidPlayersDM before the loop reads it.
            PhotonServer.Instance.CreateAllPlayersLeedBoardForDM();

            // Loops over every index of the DM list; an empty list adds no rows and leaves the win
            // panel unchanged.
            for (int i = 0; i <= PhotonServer.Instance.AllLidPlayersDM.Count - 1; i++)
            {

                // The entry at index 0 is treated as the winner: it gets a base of 500 coins and
                // its name goes on the win panel. All later entries get 15.
                if (i == 0)
                {
                    AddNewEntry(PhotonServer.Instance.AllLidPlayersDM[i].NamePlayer, PhotonServer.Instance.AllLidPlayersDM[i].ScoreNum, PhotonServer.Instance.AllLidPlayersDM[i].NumDeath, "Contra", 500);

                    GameUI.Instance.CommandWinPanelGO.SetActive(true);
                    GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = PhotonServer.Instance.AllLidPlayersDM[i].NamePlayer + " Wins!";
                }
                else
                {
                    // Every DM row passes "Contra"; AddNewEntry colors Contra rows blue only
                    // outside DM.
                    AddNewEntry(PhotonServer.Instance.AllLidPlayersDM[i].NamePlayer, PhotonServer.Instance.AllLidPlayersDM[i].ScoreNum, PhotonServer.Instance.AllLidPlayersDM[i].NumDeath, "Contra", 15);
                }

            }
        }
        else
        {
            List<LeedPlayers> LIdTerror = new List<LeedPlayers>();
            List<LeedPlayers> LIdContra = new List<LeedPlayers>();

            // These assignments point the locals at PhotonServer's own team lists, so the loops
            // below read those lists directly.
            LIdTerror = PhotonServer.Instance.LidPlayersTerror;
            LIdContra = PhotonServer.Instance.LidPlayersContra;

            // Base rates per map, used only by the TDM branch; a map not listed leaves both at 0.
            // On Garden, for example, winners start at 40 and losers at 20, before the per-kill
            // bonus in AddNewEntry.
            int MapWinnerCoins = 0;
            int MapLoserCoins = 0;

            if (GameInfo.GameMap == "Dusty")
            {
                MapWinnerCoins = 25;
                MapLoserCoins = 15;
            }
            else
             if (GameInfo.GameMap == "SubZero")
            {
                MapWinnerCoins = 23;
                MapLoserCoins = 12;
            }
            else
             if (GameInfo.GameMap == "Zero")
            {
                MapWinnerCoins = 20;
                MapLoserCoins = 10;
            }
		else
            if (GameInfo.GameMap == "2Towers")
            {
                MapWinnerCoins = 20;
                MapLoserCoins = 10;
            }
		else
            if (GameInfo.GameMap == "Oman")
            {
                MapWinnerCoins = 20;
                MapLoserCoins = 10;
            }	
		else
            if (GameInfo.GameMap == "Assault")
            {
                MapWinnerCoins = 20;
                MapLoserCoins = 10;
            }
		else
            if (GameInfo.GameMap == "TheBridge")
            {
                MapWinnerCoins = 20;
                MapLoserCoins = 10;
            }
		else
            if (GameInfo.GameMap == "Garden")			
            {
                MapWinnerCoins = 40;
                MapLoserCoins = 20;
            }




            // TDM results use the map rates and the TeamRespawn comparison, as in Update.
            if (GameInfo.GameMode == "TDM")
            {
                Debug.Log("TDM mode");

                // Draw: both teams are listed at MapLoserCoins, red header and rows first.
                if (TeamRespawn.Instance.RespawnTerror == TeamRespawn.Instance.RespawnContra)
                {

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }
                    else
                    {
                        AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }

                    foreach (LeedPlayers Player in LIdTerror)
                    {
                        AddNewEntry(Player.NamePlayer, Player.ScoreNum, Player.NumDeath, "Terror", MapLoserCoins);
                    }


                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }
                    else
                    {
                        AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");

                    }

                    foreach (LeedPlayers Player in LIdContra)
                    {
                        AddNewEntry(Player.NamePlayer, Player.ScoreNum, Player.NumDeath, "Contra", MapLoserCoins);
                    }

                }
                else
                   if (TeamRespawn.Instance.RespawnTerror > TeamRespawn.Instance.RespawnContra)
                {

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }
                    else
                    {
                        AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }

                    // Red won: red rows come first at MapWinnerCoins, followed by blue at
                    // MapLoserCoins.
                    for (int i = 0; i <= LIdTerror.Count - 1; i++)
                    {
                        AddNewEntry(LIdTerror[i].NamePlayer, LIdTerror[i].ScoreNum, LIdTerror[i].NumDeath, "Terror", MapWinnerCoins);
                    }

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }
                    else
                    {
                        AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }

                    foreach (LeedPlayers Player in LIdContra)
                    {
                        AddNewEntry(Player.NamePlayer, Player.ScoreNum, Player.NumDeath, "Contra", MapLoserCoins);
                    }

                }
                else
                    if (TeamRespawn.Instance.RespawnTerror < TeamRespawn.Instance.RespawnContra)
                {

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }
                    else
                    {
                        AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }

                    // Blue won: the blue header and rows come first at MapWinnerCoins.
                    for (int i = 0; i <= LIdContra.Count - 1; i++)
                    {
                        AddNewEntry(LIdContra[i].NamePlayer, LIdContra[i].ScoreNum, LIdContra[i].NumDeath, "Contra", MapWinnerCoins);
                    }

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }
                    else
                    {
                        AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }

                    foreach (LeedPlayers Player in LIdTerror)
                    {
                        AddNewEntry(Player.NamePlayer, Player.ScoreNum, Player.NumDeath, "Terror", MapLoserCoins);
                    }
                }
            }
            else
            {

                // Outside TDM the base rates come from the mode rather than the map.
                int WinnerCoins = 0;
                int LoserCoins = 0;

                // Infection, Zombie and Invasion pay 25 to winners and 10 to losers. Other modes
                // pay 10 and 0, so a Classic loser's base is zero.
                if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                {
                    WinnerCoins = 25;
                    LoserCoins = 10;
                }
                else
                {
                    WinnerCoins = 10;
                    LoserCoins = 0;
                }


                Debug.Log("Classic or infection mode");

                // Same layout as the TDM branch, decided by TeamWin counts.
                if (TeamWin.Instance.WinTerror == TeamWin.Instance.WinContra)
                {

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }
                    else
                    {
                        AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }

                    foreach (LeedPlayers Player in LIdTerror)
                    {
                        AddNewEntry(Player.NamePlayer, Player.ScoreNum, Player.NumDeath, "Terror", LoserCoins);
                    }


                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }
                    else
                    {
                        AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }

                    foreach (LeedPlayers Player in LIdContra)
                    {
                        AddNewEntry(Player.NamePlayer, Player.ScoreNum, Player.NumDeath, "Contra", LoserCoins);
                    }
                }
                else
                   if (TeamWin.Instance.WinTerror > TeamWin.Instance.WinContra)
                {

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }
                    else
                    {
                        AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }

                    for (int i = 0; i <= LIdTerror.Count - 1; i++)
                    {
                        AddNewEntry(LIdTerror[i].NamePlayer, LIdTerror[i].ScoreNum, LIdTerror[i].NumDeath, "Terror", WinnerCoins);
                    }

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }
                    else
                    {
                        AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra()+ PlayersText, "Contra");
                    }

                    foreach (LeedPlayers Player in LIdContra)
                    {
                        AddNewEntry(Player.NamePlayer, Player.ScoreNum, Player.NumDeath, "Contra", LoserCoins);
                    }

                }
                else
                    if (TeamWin.Instance.WinTerror < TeamWin.Instance.WinContra)
                {

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }
                    else
                    {
                        AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
                    }

                    for (int i = 0; i <= LIdContra.Count - 1; i++)
                    {
                        AddNewEntry(LIdContra[i].NamePlayer, LIdContra[i].ScoreNum, LIdContra[i].NumDeath, "Contra", WinnerCoins);
                    }

                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
                    {
                        AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }
                    else
                    {
                        AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
                    }

                    foreach (LeedPlayers Player in LIdTerror)
                    {
                        AddNewEntry(Player.NamePlayer, Player.ScoreNum, Player.NumDeath, "Terror", LoserCoins);
                    }
                }
            }

        }

    }


    /// <summary>
    /// Adds a header row whose text is Description. Terror headers turn red except in Infection,
    /// Zombie and Invasion, where they keep the prefab's color; Contra headers turn blue in every
    /// mode.
    /// </summary>
    public void AddDescription(string Description, string IDCommand)
    {

        // The Instantiate result is cast with as, so the clone is used as a GameObject.
        GameObject DescriptionInstance = Instantiate(DescriptionPrefab) as GameObject;

        // Passing false keeps the prefab's local layout values instead of its world position.
        // SetParent makes the clone the last child, so headers and rows stack in call order.
        DescriptionInstance.transform.SetParent(ItemContainer.transform, false);

        (DescriptionInstance.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>()).text = Description;

        // The header text sits at child 0 of the clone's first child.
        if (IDCommand == "Terror" && GameInfo.GameMode != "Infection" && GameInfo.GameMode != "Zombie" && GameInfo.GameMode != "Invasion")
        {
            (DescriptionInstance.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>()).color = Color.red;
        }
        else if (IDCommand == "Contra")
        {
            (DescriptionInstance.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>()).color = Color.blue;
        }

    }


        /// <summary>
        /// Adds one player row showing name, score, deaths and coin reward. For players other than
        /// the local one, a per-kill bonus is added to the base rate by mode. For example, a base
        /// of 15 with a DM rate of 2 and a score of 5 gives 25. The local player's reward gets no
        /// kill bonus.
        /// </summary>
        public void AddNewEntry(string NamePlayer, int ScoreNum, int NumDeath, string IDCommand, int NumGold)
    {
        if(NamePlayer == GameInfo.PlayerName)
        {
            // The local player's reward is the table rate plus the silver picked up in the level.
            // The rate is credited to the shop right away; the level silver is credited once, when
            // the countdown ends. Example: a rate of 25 with 40 level silver credits 25 and shows "+65".
            NumGold += LobbyInventory.LevelSilverCoins;

            PShop.Instance.AddSilverCoins(NumGold - LobbyInventory.LevelSilverCoins);
            ShowSilverCoins(NumGold);
        }
        else if(GameInfo.GameMode == "DM")
        {
                // The bonus is the mode's per-kill rate times ScoreNum, so a score of 0 adds
                // nothing.
                NumGold += GameInfo.AddedCoinsKillDM*ScoreNum;
        }
	else if(GameInfo.GameMode == "Invasion")
        {
                NumGold += GameInfo.AddedCoinsKillInvasion*ScoreNum;
        }
        else if(GameInfo.GameMode == "Classic")
        {
                NumGold += GameInfo.AddedCoinsKillClassic*ScoreNum;
        }
        else
        {
                // Any mode not named above, TDM, Infection and Zombie included, uses the TDM
                // per-kill rate.
                NumGold += GameInfo.AddedCoinsKillTDM*ScoreNum;
        }

        // The row's texts are children 0 to 3 of the clone's first child: name, score, deaths and
        // reward.
        GameObject ScoreEntry = Instantiate(LinePrefab) as GameObject;

        ScoreEntry.transform.SetParent(ItemContainer.transform, false);

        (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>()).text = NamePlayer;
        (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>()).text = ScoreNum.ToString(); 
        (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>()).text = NumDeath.ToString();

                // Children 5 to 7 of the row's first child are hidden for every row.
                ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(5).gameObject.SetActive(false);
                ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(6).gameObject.SetActive(false);
                ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(7).gameObject.SetActive(false);
        

        // A zero reward blanks the reward text and also hides child 4. For example, a Classic
        // loser with a score of 0 has a base of 0 and a bonus of 0, so the row shows no reward.
        if (NumGold != 0)
        {
            (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(3).GetComponent<Text>()).text = "+    " + NumGold.ToString();
        }
        else
        {
            (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(3).GetComponent<Text>()).text = " ";
            // Child 4 stays visible whenever NumGold is nonzero, negative values included.
            ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(false);
        }

        // The local player's row is green whatever its team.
        if (GameInfo.PlayerName == NamePlayer)
        {
            (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>()).color = Color.green;
            (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>()).color = Color.green;
            (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>()).color = Color.green;
        }
        else
        {
            // Other rows turn red only for Terror in TDM or Classic, and blue for Contra outside
            // DM. Terror rows in infection-style modes and all DM rows keep the prefab's colors.
            if (IDCommand == "Terror" && (GameInfo.GameMode == "TDM" || GameInfo.GameMode == "Classic"))
            {
                (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>()).color = Color.red;
                (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>()).color = Color.red;
                (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>()).color = Color.red;
            }
            else if(GameInfo.GameMode != "DM" && IDCommand == "Contra")
            {
                (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>()).color = Color.blue;
                (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>()).color = Color.blue;
                (ScoreEntry.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>()).color = Color.blue;
            }
        }

        

    }


}
