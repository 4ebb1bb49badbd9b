/*
 * Holds references to the match's HUD texts, images and panels and shows or hides them for other
 * game code through the static Instance set in Start. Start first puts most of these elements into
 * a hidden state. Timed elements (service messages, enemy name, red flash, gold revenue, zombie
 * countdown) use Unity's Invoke and InvokeRepeating, and some hides are cancelled first so that a
 * newer message restarts its timer. Other methods read shared state from GameInfo, SpawnDirector
 * and PhotonServer to pick the death-camera target or to ban a player after a confirmation.
 * Elements are hidden either with SetActive(false) or by scaling their transform to zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameUI : MonoBehaviour {

    /// <summary>
    /// Assigned only in Start, so code that calls through Instance before this component's Start
    /// has run finds it unset.
    /// </summary>
    public static GameUI Instance { get; private set; }

    public  Text HealthText;
    public Text GoldText;
    public Text DeadTimer;
    public Text ServiceInfoText;
    public Text DeadTimer2;
    public Text TeamTerrorText;
    public Text TeamContraText;
    public Text TimeMinutesText;
    public Text TimeSecondsText;
    public Text ErrorPanelText;
    public Text NameEnemyText;
    public Text KillerNameText;
    public Text KilledGunText;
    public Text KilledDamageText;
    public Text ZombieCountText;
    public Text ZombieSpawnCountDown;
    public Text FPSCouner;
    public Text BanPlayerText;

    public Image RankEnemyPlayer;
    public Image KillerWeapoonImage;

    public GameObject RedPanelGO;
    public GameObject SniperCrossGO;
    public GameObject DeathPanelGO;
    public GameObject EndGamePanelGO;
    public GameObject CommandWinPanelGO;
    public GameObject GoldRevenueGO;
    public GameObject ShopPanelGO;
    public GameObject OptionsPanelGO;
    public GameObject TeamPanelGO;
    public GameObject TimePanelGO;
    public GameObject ZoomButtonGO;
    public GameObject ErrorPanelGO;
    public GameObject KillerPanel;
    public GameObject KillerWindow;
    public GameObject ZombieCountPanelGO;
    public GameObject BanPlayerWindow;

    /// <summary>
    /// These are scaled to zero by HideNotNeddOnKill and back to one by ShowNotNeddOnKill, so they
    /// stay active while hidden.
    /// </summary>
    public GameObject[] NotNeedOnKillPanelGO;

    public bool ChatActive;

    /// <summary>
    /// Set by ShowConfirmBanPlayer and kept until ConfirmBan passes it on or CloseBanWindow clears
    /// it.
    /// </summary>
    private PhotonPlayer BannedPlayer;
    /// <summary>
    /// Counts down once per tick of CountDownZombieText, and StartZombieCountDown resets it to 15.
    /// </summary>
    private int ZombieSpawnCountDownTimer = 15;

    /// <summary>
    /// Index into SpawnDirector.Instance.EnemyGO of the player the death camera follows.
    /// </summary>
    private int NumPlayerForDeathCam;
    
    void Start ()
    {
        Instance = this;

        // Each of these panels is hidden only if its reference is assigned, so a panel left empty
        // in the scene is skipped.
        if (RedPanelGO)
        {
            RedPanelGO.SetActive(false);
        }
        if (SniperCrossGO)
        {
            SniperCrossGO.SetActive(false);
        }
        if (DeathPanelGO)
        {
            DeathPanelGO.SetActive(false);
        }
        if (EndGamePanelGO)
        {
            EndGamePanelGO.SetActive(false);
        }
        if (CommandWinPanelGO)
        {
            CommandWinPanelGO.SetActive(false);
        }
        if (GoldRevenueGO)
        {
            GoldRevenueGO.SetActive(false);
        }      
        if (TeamPanelGO)
        {
            TeamPanelGO.SetActive(false);
        }
        if (TimePanelGO)
        {
            TimePanelGO.SetActive(false);
        }
        if (ErrorPanelGO)
        {
            CloseErrorPanel();
        }
        if (ZombieCountPanelGO)
        {
            ZombieCountPanelGO.SetActive(false);
        }


        // These steps have no null check, so KillerPanel, BanPlayerWindow, NameEnemyText and
        // ServiceInfoText must be assigned.
        KillerPanel.transform.localScale = new Vector3(0, 0, 0);
        HideRankNameEnemy();
        CloseBanWindow();
        HideServiceInfoNote();
    }

    public void ShowConfirmBanPlayer(string PlayerName, PhotonPlayer player)
    {
        BanPlayerWindow.SetActive(true);
        BanPlayerText.text = "Do you want to ban\n" + PlayerName + " ?";
        BannedPlayer = player;
    }

    public void ConfirmBan()
    {
        // Sends the player stored by the last ShowConfirmBanPlayer, then clears it, so each stored
        // player is used by one confirmation only.
        PhotonServer.Instance.BanPlayer(BannedPlayer);
        BannedPlayer = null;
        BanPlayerWindow.SetActive(false);
    }


    public void CloseBanWindow()
    {
        BanPlayerWindow.SetActive(false);
        BannedPlayer = null;
    }

    public void ActivateAllObjectsStartRound()
    {
        Chat.Instance.ChatMessage.interactable = true;
    }

    public void StartZombieCountDown()
    {
        ZombieSpawnCountDownTimer = 15;
        // The first tick runs at once, then one runs each second. Starting at 15, the text shows
        // 15, 14 and so on down to 00, and the decrement after 00 gives -1, so the 16th tick
        // cancels the repeat and hides the text.
        InvokeRepeating("CountDownZombieText", 0, 1);
    }

    public void CountDownZombieText()
    {
        // GameInfo.Lang chooses the prefix, and the "00" format pads the count to two digits, so 5
        // shows as 05.
        if (GameInfo.Lang == "RU")
        {
            ZombieSpawnCountDown.text = MenuLang.ZombieWillSpawnInRU + ZombieSpawnCountDownTimer.ToString("00");
        }
        else if (GameInfo.Lang == "UA")
        {
            ZombieSpawnCountDown.text = MenuLang.ZombieWillSpawnInUA + ZombieSpawnCountDownTimer.ToString("00");
        }
        else {
            ZombieSpawnCountDown.text = "Zombie spawn in " + ZombieSpawnCountDownTimer.ToString("00") + " seconds";
        }
        ZombieSpawnCountDownTimer--;
        if (ZombieSpawnCountDownTimer < 0)
        {
            CancelInvoke("CountDownZombieText");
            ZombieSpawnCountDown.gameObject.SetActive(false);
        }
    }

    public void ShowServiceInfo(string MessageInfo)
    {
        // This uses the same text as the zombie countdown, so a running countdown overwrites the
        // message on its next tick.
        ZombieSpawnCountDown.gameObject.SetActive(true);
        ZombieSpawnCountDown.text = MessageInfo;
        // An earlier pending hide is cancelled, so each message stays its full 5 seconds.
        CancelInvoke("HideServiceInfo");
        Invoke("HideServiceInfo", 5);
    }
    public void HideServiceInfo()
    {
        ZombieSpawnCountDown.text = string.Empty;
        ZombieSpawnCountDown.gameObject.SetActive(false);
    }

    public void ShowNotNeddOnKill()
    {
        foreach (GameObject go in NotNeedOnKillPanelGO)
        {
            go.transform.localScale = new Vector3(1, 1, 1);
        }

    }

    public void HideNotNeddOnKill()
    {
        foreach (GameObject go in NotNeedOnKillPanelGO)
        {
            go.transform.localScale = new Vector3(0, 0, 0);
        }
    }

    public void ShowEnemy()
    {
        Ray ray;
        RaycastHit hit;

        float weaponRange = 200;

        // The ray starts at the screen center and is limited to 200 units, so only what lies under
        // the crosshair is checked.
        ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));

        if (Physics.Raycast(ray, out hit, weaponRange))
        {
            if (hit.collider.gameObject.GetComponentInParent<AvatarAnim>())
            {
                // A collider counts if an AvatarAnim sits in its parent chain. A name equal to the
                // one already shown is skipped, so the 1.5 second hide is not restarted while the
                // crosshair stays on the same player.
                if (hit.collider.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text != GameUI.Instance.NameEnemyText.text)
                {
                    string RankName = string.Empty;
                    Sprite RankSprite;
                    int RankId;
                    int XPStage;

                    GameInfo.Instance.GetRankAndGrade(hit.collider.gameObject.GetComponentInParent<AvatarAnim>().XP, out RankName, out RankSprite, out RankId, out XPStage);
                    Instance.RankEnemyPlayer.sprite = RankSprite;

                    GameUI.Instance.NameEnemyText.text = hit.collider.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text;

                    // In DM any player under the crosshair is shown in red. In other modes red is
                    // used when the player's ID differs from GameInfo.PlayerID and white when it
                    // matches.
                    if (GameInfo.GameMode == "DM")
                    {
                        GameUI.Instance.NameEnemyText.color = Color.red;
                    }
                    else
                    {
                        if (hit.collider.gameObject.GetComponentInParent<AvatarAnim>().ID != GameInfo.PlayerID)
                        {

                            GameUI.Instance.NameEnemyText.color = Color.red;
                        }
                        else
                        {
                            GameUI.Instance.NameEnemyText.color = Color.white;
                        }
                    }


                    Instance.ShowRankNameEnemy();

                }
            }
        }
    }

    public void SwitchLookToPlayer()
    {
        // GetLivePlayers returns 0 when EnemyGO has one entry or none, so switching needs at least
        // two entries with Life above 0.
        if (GetLivePlayers() > 1)
        {
          
            KillerWindow.transform.localScale = new Vector3(0, 0, 0);

            // Steps forward and wraps to 0 after the last entry, so with 3 entries the index goes
            // 0, 1, 2, 0.
            if (NumPlayerForDeathCam != SpawnDirector.Instance.EnemyGO.Count - 1)
            {
                NumPlayerForDeathCam++;
            }
            else
            {
                NumPlayerForDeathCam = 0;
            }


            Debug.Log("Switch to " + NumPlayerForDeathCam);

            // A destroyed entry or one with Life at or below 0 is skipped by calling the method
            // again, which advances the index once more. The live count checked above guarantees
            // that the stepping reaches a living player.
            if (SpawnDirector.Instance.EnemyGO[NumPlayerForDeathCam] && SpawnDirector.Instance.EnemyGO[NumPlayerForDeathCam].GetComponent<Unit>().Life > 0)
            {
                EmptyCameraLook.Instance.player = SpawnDirector.Instance.EnemyGO[NumPlayerForDeathCam].transform;
            }
            else
            {
                SwitchLookToPlayer();
            }
        }
       
    }

    public int GetLivePlayers()
    {
        int LivePlayers = 0;
        // Returns 0 without counting when the list holds one entry or none.
        if (SpawnDirector.Instance.EnemyGO.Count > 1)
        {
            foreach (GameObject Enemy in SpawnDirector.Instance.EnemyGO)
            {
                if (Enemy.GetComponent<Unit>().Life > 0)
                {
                    LivePlayers++;
                }

            }
        }
        return LivePlayers;
    }

    public void ShowRankNameEnemy()
    {
        if (RankEnemyPlayer)
        {
            RankEnemyPlayer.transform.localScale = new Vector3(1, 1, 1);
        }
        if (NameEnemyText)
        {
            NameEnemyText.transform.localScale = new Vector3(1, 1, 1);
        }

        // An earlier pending hide is cancelled, so a new name stays its full 1.5 seconds.
        CancelInvoke("HideRankNameEnemy");
        Invoke("HideRankNameEnemy", 1.5f);
    }

    public void HideRankNameEnemy()
    {
        if (RankEnemyPlayer)
        {
            RankEnemyPlayer.transform.localScale = new Vector3(0, 0, 0);
        }
        if (NameEnemyText)
        {
            NameEnemyText.transform.localScale = new Vector3(0, 0, 0);
        }

        // The text is cleared so that ShowEnemy, which reacts only to a name different from the
        // current one, can show the same player again.
        NameEnemyText.text = string.Empty;
    }

    public void ShowErrorPanel(string Message = "Invalid filename")
    {
        ErrorPanelGO.SetActive(true);
        ErrorPanelText.text = Message;
    }

    public void CloseErrorPanel()
    {
        ErrorPanelGO.SetActive(false);
    }

    public void RemoveGoldRevenue()
    {
        Invoke("RemoveGoldRevenueItself", 1.6f);
    }

    public void RemoveGoldRevenueItself()
    {
        GoldRevenueGO.SetActive(false);
    }

    public void RedPanelShowFlash()
    {
        RedPanelGO.SetActive(true);
        // Each call schedules its own hide and none is cancelled, so a pending hide from an
        // earlier flash can end a later flash early.
        Invoke("HideRedPanel", 0.1f);
    }

    public void HideRedPanel()
    {
        RedPanelGO.SetActive(false);
    }

    public void ShowServiceInfoNote(string note)
    {
        ServiceInfoText.text = note;
        ServiceInfoText.transform.localScale = new Vector3(1, 1, 1);
        // Like the enemy name, a new note restarts the 4 second hide.
        CancelInvoke("HideServiceInfoNote");
        Invoke("HideServiceInfoNote", 4);
    }

    public void HideServiceInfoNote()
    {
        ServiceInfoText.text = string.Empty;
        ServiceInfoText.transform.localScale = new Vector3(0, 0, 0);
    }


}
