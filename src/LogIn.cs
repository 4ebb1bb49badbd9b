/*
 * Handles account sign-in and sign-up in a Unity scene and keeps the player's profile in step with
 * PlayFab. The panel handlers copy names and passwords between input fields and GameInfo, and
 * LoginToGame or NewUserEnter then start the RegisterUser or UserEnter coroutine; when either
 * succeeds, it fetches the map list from title data and asks PLobby to pull cloud info after a
 * delay. Skins, weapon levels, rent timers, options and play statistics are pushed as user
 * statistics by the Set*Data coroutines, and GetAllUserData reads them back into static fields of
 * LobbyInventory, GameInfo, Options and PRent. Each coroutine that calls PlayFab first polls the
 * shared Busy flag every 0.3 s until it is false, then sets it, and the request's callbacks clear
 * it again. Credentials are kept on disk through BinarySaver by SaveToDisk and LoadFromDisk.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using PlayFab;
using System.Collections.Generic;
using System.IO;
using PlayFab.ClientModels;



/// <summary>
/// MonoBehaviour that Awake publishes through the static Instance property; other scripts and the
/// Stage1 handlers reach it through that property.
/// </summary>
public class LogIn : MonoBehaviour {

    /// <summary>
    /// Login panels and windows; Awake hides all of them, and the Stage, Close, Show and Hide
    /// handlers switch which one is visible.
    /// </summary>
    public GameObject FirstLoginPanel;
    public GameObject SignUpPanel;
    public GameObject SignInPanel;
    public GameObject AccountInfoWindow;
    public GameObject ConfirmLogOutWindow;

    /// <summary>
    /// Credential fields: the Stage1 handlers prefill them with stored or generated values, and
    /// NewUserEnter, ChangeUserInfo and LoginToGame read them back into GameInfo.
    /// </summary>
    public InputField FirstLoginUsername;
    public InputField SignInUsername;
    public InputField SignInPassword;
    public InputField SignUpUsername;
    public InputField SignUpPassword;

    /// <summary>
    /// Filled by ShowAccountInfoWindow; ChangePassword reads AccountInfoPassw as the new password
    /// when it runs.
    /// </summary>
    public InputField AccountInfoLogin;
    public InputField AccountInfoUsername;
    public InputField AccountInfoPassw;

    /// <summary>
    /// Set by the register and login success callbacks and sent again by GetUserInfo; TitleId is
    /// passed as the titleId argument of the register and login requests.
    /// </summary>
    public string PlayFabId;
    public string TitleId;

    /// <summary>
    /// Makes PlayFab calls run one after another: a coroutine waits while this is true, sets it
    /// just before sending, and both the success and the error callback clear it, so every waiting
    /// coroutine stays suspended until the pending request's callback has run.
    /// </summary>
    public bool Busy = false;

    /// <summary>
    /// Set to true when SetAllUserData starts and when GetAllUserData has applied loaded
    /// statistics; no code in this class reads it.
    /// </summary>
    public bool GetUserInfoFlag;

    #region GetFromPlayFab
    /// <summary>
    /// Holds the most recent instance to run Awake; the setter is private, so only Awake assigns
    /// it.
    /// </summary>
    public static LogIn Instance { get; private set; }

    /// <summary>
    /// Instance is assigned first so other components can use it from their own Start. The three
    /// login panels are hidden only when assigned, but the two windows below are hidden without a
    /// check, so both must be assigned in the Inspector or Awake throws.
    /// </summary>
    void Awake() 
    {
        
        Instance = this;
     
        // PlayFabSettings.TitleId is global to the PlayFab client and applies to every request,
        // separately from the TitleId field that the register and login requests also carry.
        PlayFabSettings.TitleId = "YOUR_TITLE_ID";

        if (FirstLoginPanel)
        {
            FirstLoginPanel.SetActive(false);
        }
        
        if (SignUpPanel)
        {
            SignUpPanel.SetActive(false);
        }
        if (SignInPanel)
        {
            SignInPanel.SetActive(false);
        }
            AccountInfoWindow.SetActive(false);
        ConfirmLogOutWindow.SetActive(false);
    }

    /// <summary>
    /// Returns an int in [min, max): four bytes from RNGCryptoServiceProvider are read as a uint,
    /// reduced modulo (max - min) and offset by min. Example: SecureRange(100, 1000) with the bytes
    /// giving 123456 returns 100 + 123456 % 900 = 100 + 156 = 256. It requires max &gt; min,
    /// because max == min divides by zero.
    /// </summary>
    private static int SecureRange(int min, int max)
    {
        var bytes = new byte[4];
        using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            rng.GetBytes(bytes);
        }
        // The subtraction and the modulo are done in uint, so the result added to min is always
        // below max - min.
        return min + (int)(System.BitConverter.ToUInt32(bytes, 0) % (uint)(max - min));
    }

    /// <summary>
    /// The login and username fields both show PlayerName; the password field shows the stored
    /// GameInfo.Password, which ChangePassword later reads back from AccountInfoPassw.
    /// </summary>
    public void ShowAccountInfoWindow()
    {
        AccountInfoWindow.SetActive(true);
        AccountInfoLogin.text = GameInfo.PlayerName;
        AccountInfoUsername.text = GameInfo.PlayerName;
        AccountInfoPassw.text = GameInfo.Password;
    }
    /// <summary>
    /// Only hides the window; sending a changed password is done by ChangePassword, which reads the
    /// field directly.
    /// </summary>
    public void ApplyAccountInfoWindow()
    {
        AccountInfoWindow.SetActive(false);
    }
    public void CloseAccountInfoWindow()
    {
        AccountInfoWindow.SetActive(false);
    }

    /// <summary>
    /// Swaps the account window for the log-out confirmation; HideConfirmLogOutWindow below
    /// reverses the swap.
    /// </summary>
    public void ShowConfirmLogOutWindow()
    {
        AccountInfoWindow.SetActive(false);
        ConfirmLogOutWindow.SetActive(true);
    }
    public void HideConfirmLogOutWindow()
    {
        AccountInfoWindow.SetActive(true);
        ConfirmLogOutWindow.SetActive(false);
    }

    /// <summary>
    /// Opens the sign-in panel prefilled with the stored credentials and moves the lobby state to
    /// LogIn, so a later LoginToGame takes its existing-account branch instead of the FirstLogin
    /// registration branch. It reaches the fields through Instance rather than this.
    /// </summary>
    public void Stage1_1LogIn()
    {
        Debug.Log("Log IN after OUT");
        // The first-login panel is hidden only if it is showing; the sign-in panel replaces it.
        if(Instance.FirstLoginPanel.activeSelf) Instance.FirstLoginPanel.SetActive(false);
        
        Instance.SignInPanel.SetActive(true);
        
        if (Instance)
        {
            Instance.SignInUsername.text = GameInfo.PlayerName;
        }
        if (Instance)
        {
            Instance.SignInPassword.text = GameInfo.Password;
        }
        // Any state other than FirstLogin sends LoginToGame into its else branch.
        PLobby.MyLoobyState = PLobbyState.LogIn;
    }
    /// <summary>
    /// Opens the sign-up panel with a random user name and a generated password already filled in;
    /// the player may edit both before NewUserEnter reads them.
    /// </summary>
    public void Stage1_2SignUp()
    {
        Debug.Log("Log IN after OUT");
        if (Instance.FirstLoginPanel.activeSelf) Instance.FirstLoginPanel.SetActive(false);
       
            Instance.SignUpPanel.SetActive(true);

       
        Instance.SignUpUsername.text =  PLobby.Instance.GetRandomUserName();
        // The password has the shape "U", three digits, "bs", four digits, because the two ranges
        // are [100, 1000) and [1000, 10000); the same pattern is used for first-login accounts.
        Instance.SignUpPassword.text =  "U"+ SecureRange(100, 1000)+"bs"+ SecureRange(1000, 10000);

        PLobby.MyLoobyState = PLobbyState.LogIn;
    }

    /// <summary>
    /// LogInUser is set before the reload so that, in the reloaded scene, LoginToGame shows the
    /// first-login panel with a random name instead of logging in with the old credentials.
    /// LoadLevel(0) loads the first scene in the build settings, which creates this component
    /// again.
    /// </summary>
    public void LogOut()
    {
        GameInfo.LogInUser = true;
        PLobby.MyLoobyState = PLobbyState.ServersOrStorePanel;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Returns to the first-login panel by hiding whichever of the sign-up or sign-in panels is
    /// open.
    /// </summary>
    public void CloseLogInWindow()
    {
        if (SignUpPanel.activeSelf)
        {
            SignUpPanel.SetActive(false);
        }
        if (SignInPanel.activeSelf)
        {
            SignInPanel.SetActive(false);
        }
        FirstLoginPanel.SetActive(true);
    }

    /// <summary>
    /// Chooses one of three paths. In the FirstLogin state, it registers a new account with the
    /// typed name and a fresh password. Otherwise, if LogInUser is set, it clears the flag and
    /// shows the first-login panel with a random name, so the next call takes the last path:
    /// logging in with the credentials already held in GameInfo. The two network paths also show
    /// PLobby's connecting panel.
    /// </summary>
    public void LoginToGame()
    {
        if (PLobby.MyLoobyState == PLobbyState.FirstLogin)
        {
            GameInfo.PlayerName = FirstLoginUsername.text;
            // The password is stored in GameInfo before RegisterUser starts, so the string sent to
            // PlayFab is the same one the rest of the game later reads from GameInfo.
            GameInfo.Password = "U" + SecureRange(100, 1000) + "bs" + SecureRange(1000, 10000);
            StartCoroutine(RegisterUser(TitleId, GameInfo.PlayerName, GameInfo.Password));
            PLobby.Instance.ConnectingPanel.SetActive(true);
        }
        else
        {
            if (GameInfo.LogInUser)
            {
                // The first click after LogOut only prepares the panel; no request is sent in this
                // branch.
                FirstLoginUsername.text = PLobby.Instance.GetRandomUserName();
                GameInfo.LogInUser = false;
                FirstLoginPanel.SetActive(true);
            }
            else
            {
                // Uses whatever GameInfo already holds, for example values set by LoadFromDisk,
                // ChangeUserInfo or the sign-in panel.
                StartCoroutine(UserEnter(TitleId, GameInfo.PlayerName, GameInfo.Password));
                PLobby.Instance.ConnectingPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Later checks override earlier ones: the sign-up fields are used if visible, but if the
    /// first-login panel is active its name and a newly generated password replace them. Example:
    /// with both sign-up fields visible and the first-login panel active, the name from
    /// FirstLoginUsername is registered. If nothing matches, the credentials already in GameInfo
    /// are registered.
    /// </summary>
    public void NewUserEnter()
    {
        // isActiveAndEnabled is false when the field or any of its parents is inactive, so a
        // hidden sign-up panel leaves GameInfo unchanged.
        if (SignUpUsername.isActiveAndEnabled)
        {
            GameInfo.PlayerName = SignUpUsername.text;
        }
        if (SignUpPassword.isActiveAndEnabled)
        {
            GameInfo.Password = SignUpPassword.text;
        }
        if (FirstLoginPanel.activeSelf)
        {
            GameInfo.PlayerName = FirstLoginUsername.text;
            GameInfo.Password = "U" + SecureRange(100, 1000) + "bs" + SecureRange(1000, 10000);
        }
        StartCoroutine(RegisterUser(TitleId, GameInfo.PlayerName, GameInfo.Password));
        PLobby.Instance.ConnectingPanel.SetActive(true);
    }



    /// <summary>
    /// Copies the sign-in fields into GameInfo without sending anything. The Unity object checks
    /// are false for unassigned or destroyed fields, which leaves the matching GameInfo value as it
    /// was.
    /// </summary>
    public void ChangeUserInfo()
    {
        if (SignInUsername)
        {
            GameInfo.PlayerName = SignInUsername.text;
        }
        if (SignInPassword)
        {
            GameInfo.Password = SignInPassword.text;
        }
    } 

    /// <summary>
    /// Attaches a username, an e-mail and the password from the account window to the account that
    /// is logged in. On success, the new password is kept in GameInfo and written to disk by
    /// SaveToDisk, so the next launch logs in with it. On failure, PLobby shows the error text.
    /// </summary>
    public void ChangePassword()
    {
        var regRequest = new AddUsernamePasswordRequest
        {
            // Each account needs an address of its own: the player's name tags the one mailbox.
            Email = "zallerex+" + GameInfo.PlayerName + "@gmail.com",
            Username = GameInfo.PlayerName,
            Password = AccountInfoPassw.text
        };
        PlayFabClientAPI.AddUsernamePassword(regRequest,
        (AddUsernamePasswordResult result) =>
        {
            Debug.Log("(new account) " + result.ToString());
            // regRequest.Password is the field text captured when the request was built, so edits
            // made to the field while the call is pending are not saved.
            GameInfo.Password = regRequest.Password;
            SaveToDisk();
        },
            (PlayFabError error) =>
            {
                Debug.Log("Error logging in player with custom ID:");
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            }
       );

        
    }
    /// <summary>
    /// Creates a new PlayFab account after waiting for Busy. RequireBothUsernameAndEmail is false,
    /// so a username and password are enough. On success, it records PlayFabId, starts the map-list
    /// fetch, schedules PLobby's cloud-info step 4 s later and initialises the GA prefab with the
    /// player name.
    /// </summary>
    public IEnumerator RegisterUser(string titleId, string UserName, string Password)
    {
        
        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;

        var request = new RegisterPlayFabUserRequest { RequireBothUsernameAndEmail = false, TitleId = titleId, Username = UserName, Password = Password };
        PlayFabClientAPI.RegisterPlayFabUser(request,
        (RegisterPlayFabUserResult result) =>
        {
            // Busy is cleared before GetNamesAndLoadAllMaps starts, so that coroutine can claim
            // the flag on its first check instead of waiting 0.3 s.
            Busy = false;
            PlayFabId = result.PlayFabId;
            Debug.Log("Got PlayFabID: " + PlayFabId);
            Debug.Log("(new account) " + result.Username);         
            StartCoroutine(GetNamesAndLoadAllMaps());
            // Invoke finds the method by its name string at run time, so renaming
            // Stage2GetFromCloudInfo on PLobby stops this call without a compile error. The delay
            // here is 4 s, against 1.2 s after a plain login.
            PLobby.Instance.Invoke("Stage2GetFromCloudInfo", 4f);
            PLobby.Instance.InitGAPrefabWithName(GameInfo.PlayerName);
        },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log("Error logging in player with custom ID:");
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            }
        ); 
    }
    /// <summary>
    /// Logs in with a username and password after waiting for Busy. Its success path matches
    /// RegisterUser except for the shorter 1.2 s delay before PLobby's cloud-info step, which is
    /// scheduled before the map fetch starts.
    /// </summary>
    public IEnumerator UserEnter(string titleId, string UserName, string Password)
    {
        
            while (Busy)
            {
                yield return new WaitForSeconds(0.3f);
            }
            Busy = true;

        var request = new LoginWithPlayFabRequest { TitleId = titleId, Username = UserName, Password = Password };

        PlayFabClientAPI.LoginWithPlayFab(request,
        (LoginResult result) =>
        {
            Busy = false;
            PlayFabId = result.PlayFabId;
            Debug.Log("Got PlayFabID: " + PlayFabId);
            PLobby.Instance.Invoke("Stage2GetFromCloudInfo", 1.2f);
            StartCoroutine(GetNamesAndLoadAllMaps());
            Debug.Log("(Enter account)");
            PLobby.Instance.InitGAPrefabWithName(GameInfo.PlayerName);

        },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log("Error logging in player with custom ID:");
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            }
        ); 
    }
   
    
     /// <summary>
     /// Fetches the account's combined info with virtual currencies included and copies the "GL"
     /// and "SL" balances into LobbyInventory.GoldCoins and SilverCoins, then refreshes MainPanel
     /// if it exists. When the reply has no currencies, the coin fields keep their values.
     /// </summary>
     public IEnumerator GetUserInfo(string UserName)
    {

        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;
      
        var request = new GetUserCombinedInfoRequest
        {
            PlayFabId = PlayFabId,
            Username = UserName,
            GetVirtualCurrency = true
        };
        PlayFabClientAPI.GetUserCombinedInfo(request,
             (GetUserCombinedInfoResult result) =>
             {   

                 Debug.Log("Got user data:");
                 // Busy is cleared in both branches, so later coroutines continue whether or not
                 // any currency came back.
                 if (result.VirtualCurrency.Count == 0)
                 {
                     Debug.Log("No Virtual Currency data available");
                     Busy = false;
                 }
                 else
                 {
                     Busy = false;
                     foreach (var eachCurrency in result.VirtualCurrency)
                     {
                         Debug.Log("    " + eachCurrency.Key + " == " + eachCurrency.Value);
                     }

                     // TryGetValue writes its out argument even when the key is missing, so an
                     // absent "GL" or "SL" key sets that coin field to 0 rather than leaving it
                     // unchanged.
                     result.VirtualCurrency.TryGetValue("GL", out LobbyInventory.GoldCoins);
                     result.VirtualCurrency.TryGetValue("SL", out LobbyInventory.SilverCoins);

                     if (MainPanel.Instance)
                     {
                         MainPanel.Instance.UpdateInfo();
                     }
                 }

             },
             (PlayFabError error) =>
             {
                 Busy = false;
                 Debug.Log("Got error setting user data Ancestor to Arthur");
                 Debug.Log(error.ErrorDetails);
                 PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
             }
        );
    }
    

         /// <summary>
         /// Sets the PlayFab display name without touching Busy, so it can run alongside a pending
         /// coroutine request. Success is judged only by whether the result carries a DisplayName;
         /// the error window is shown only when a PLobby instance exists.
         /// </summary>
         public void SetUserName(string plName)
    {
        var request = new UpdateUserTitleDisplayNameRequest { DisplayName = plName };
        PlayFabClientAPI.UpdateUserTitleDisplayName(request,
             (UpdateUserTitleDisplayNameResult result) =>
             {

                 if (result.DisplayName != null)
                 {
                    Debug.LogError("Sucess change username");
                 }
                 else
                 {
                    Debug.LogError("ERROR change username");
                 }

             },
             (PlayFabError error) =>
             {
                 Debug.Log("Got error change username");
                 Debug.Log(error.ErrorMessage);
                 if (PLobby.Instance)
                 {
                     PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
                 }
             }
        );
    }


    /// <summary>
    /// Reads the title data entry "Maps", splits it on commas and hands each name to
    /// MapBrowser.GetAllMapsFromWWW, then has MapBrowser run GetAllMaps 5 s later. Example:
    /// "Desert,Harbor" makes two GetAllMapsFromWWW calls. When the key is missing, it logs and does
    /// nothing more.
    /// </summary>
    public IEnumerator GetNamesAndLoadAllMaps()
    {
        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;

        var request = new PlayFab.ClientModels.GetTitleDataRequest { };
        PlayFabClientAPI.GetTitleData(request,
            (GetTitleDataResult result) =>
            {
                Busy = false;
                Debug.Log("Got user data:");
                if (result.Data.ContainsKey("Maps"))
                {
                    string Value = result.Data["Maps"];
                    // String.Split keeps empty entries, so "a,,b" or a trailing comma also passes
                    // an empty name to MapBrowser.
                    string[] NamesOfMaps = Value.Split(new char[] { ',' });
                    foreach (var eachMap in NamesOfMaps)
                    {
                        MapBrowser.Instance.GetAllMapsFromWWW(eachMap);
                    }
                    // GetAllMaps is called by name after a fixed 5 s, whether or not the per-map
                    // requests above have finished.
                    MapBrowser.Instance.Invoke("GetAllMaps", 5);
                }
                else
                {
                    Busy = false;
                    Debug.Log("Maps names is empty");
                }


            },
             (PlayFabError error) =>
             {
                 Busy = false;
                 Debug.Log("Got error setting user data Ancestor to Arthur");
                 Debug.Log(error.ErrorDetails);
             }
        );
    }

    /// <summary>
    /// Asks PlayFab for a download URL for the content key Dir + "/" + File, for example Dir "Maps"
    /// and File "city.dat" give "Maps/city.dat". Unlike the coroutines, it does not wait for Busy;
    /// it only marks Busy while this request is pending.
    /// </summary>
    public void GetMapsInfo(string Dir, string File)
    {
        Busy = true;
        var request = new PlayFab.ClientModels.GetContentDownloadUrlRequest { Key = Dir + "/" + File };
        PlayFabClientAPI.GetContentDownloadUrl(request,
            (GetContentDownloadUrlResult result) =>
            {
                Busy = false;
                if (MapBrowser.Instance)
                {
                    // The download coroutine runs on this component, so it stops if this
                    // GameObject is deactivated.
                    StartCoroutine(MapBrowser.Instance.GetMapFromWWW(result.URL, Dir, File));
                }
            },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log("Got error get data");
                Debug.Log(error.ErrorDetails);
            }
        );
    }




     /// <summary>
     /// Adds Silver to the "SL" currency on the server without using Busy. The returned balance is
     /// only logged; LobbyInventory.SilverCoins is not updated here.
     /// </summary>
     public void AddSilverCoins(int Silver)
     {
         
         var request = new AddUserVirtualCurrencyRequest
         {
             VirtualCurrency = "SL",
             Amount = Silver
         };
         PlayFabClientAPI.AddUserVirtualCurrency(request,
             (ModifyUserVirtualCurrencyResult result) => {
                 Debug.Log("Currency added. Total: " + result.Balance);
             },
             (PlayFabError error) =>
             {
                 Debug.Log("Got error Add currency");
                 Debug.Log(error.ErrorDetails);
                 if (PLobby.Instance)
                 {
                     PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
                 }
             });
     }
     

    
    /// <summary>
    /// Sends ownership of seven skins as 1 for owned and 0 for not owned, plus the selected skin as
    /// its enum number. GetAllUserData treats any value above 0 as owned.
    /// </summary>
    public IEnumerator SetSkinUserData()
    {
        int SkinRiotCop = 0;
        int SkinGirl = 0;
        int SkinAvanger = 0;
        int SkinBiker = 0;
        int SkinPool = 0;
        int SelectedSkin = 0;
        int SkinMortal = 0;
        int SkinAnime = 0;

        if (LobbyInventory.RiotCop.Byed)
        {
            SkinRiotCop = 1;
        }
        if (LobbyInventory.StandartGirl.Byed)
        {
            SkinGirl = 1;
        }
        if (LobbyInventory.Avanger.Byed)
        {
            SkinAvanger = 1;
        }
        if (LobbyInventory.Biker.Byed)
        {
            SkinBiker = 1;
        }
        if (LobbyInventory.Pool.Byed)
        {
            SkinPool = 1;
        }
        if (LobbyInventory.Mortal.Byed)
        {
            SkinMortal = 1;
        }
        if (LobbyInventory.Anime.Byed)
        {
            SkinAnime = 1;
        }

        // All eight values are captured before the Busy wait, so a skin bought while this
        // coroutine waits is not included in this request.
        SelectedSkin = (int)GameInfo.MySkin;
        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;
        var request = new UpdateUserStatisticsRequest
        {
            UserStatistics = new Dictionary<string, int>
            {
                {"SkinRiotCop", SkinRiotCop},
                {"SkinGirl", SkinGirl},
                {"SkinAvanger", SkinAvanger},
                {"SkinBiker", SkinBiker},
                {"SkinPool", SkinPool},
			    {"SkinAnime", SkinAnime},
			    {"SkinMortal", SkinMortal},
                {"SelectedSkin",SelectedSkin}
            }
        };
        PlayFabClientAPI.UpdateUserStatistics(request,
            (UpdateUserStatisticsResult result) =>
            {
                Debug.Log("Successfully updated user data");
                Busy = false;
            },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            });
    }

    /// <summary>
    /// Sends days, hours and minutes for six rentable weapons, 18 statistics in all. The dictionary
    /// is built after the wait, so it holds PRent's values at send time. Each key must match the
    /// name GetAllUserData reads it back with.
    /// </summary>
    public IEnumerator SetRentUserData()
    {
        
        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;
        var request = new UpdateUserStatisticsRequest
        {
            UserStatistics = new Dictionary<string, int>
            {
                { "AK47ModShopDays", PRent.RentAK47ModDays },
                { "AK47ModShopHours", PRent.RentAK47ModHours },
                { "AK47ModShopMinutes", PRent.RentAK47ModMinutes },
                { "AKSUShopDays", PRent.RentAKSUDays },
                { "AKSUShopHours", PRent.RentAKSUHours },
                { "AKSUShopMinutes", PRent.RentAKSUMinutes },
                { "SWDShopDays", PRent.RentSWDDays },
                { "SWDShopHours", PRent.RentSWDHours },
                { "SWDShopMinutes", PRent.RentSWDMinutes },
                { "M14ModShopDays", PRent.RentM14ModDays },
                { "M14ModShopHours", PRent.RentM14ModHours },
                { "M14ModShopMinutes", PRent.RentM14ModMinutes },
                { "MP5ModShopDays", PRent.RentMP5ModDays },
                { "MP5ModShopHours", PRent.RentMP5ModHours },
                { "MP5ModShopMinutes", PRent.RentMP5ModMinutes },
                { "UZIModShopDays", PRent.RentUZIModDays },
                { "UZIModShopHours", PRent.RentUZIModHours },
                { "UZIModShopMinutes", PRent.RentUZIModMinutes }
            }
        };
        PlayFabClientAPI.UpdateUserStatistics(request,
            (UpdateUserStatisticsResult result) =>
            {
                Debug.Log("Successfully updated user data");
                Busy = false;
            },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            });
    }
    
    /// <summary>
    /// Sends the upgrade level of 15 weapons. On reload, GetAllUserData marks a weapon as bought
    /// only when its level is above 0, so sending level 0 here means not owned.
    /// </summary>
    public IEnumerator SetGunsUserData()
    {

        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;
        var request = new UpdateUserStatisticsRequest
        {
            UserStatistics = new Dictionary<string, int>
            {
                {"AK47Shop", LobbyInventory.AK47Shop.Level},
                {"M14Shop", LobbyInventory.M14Shop.Level},
			    {"MP5Shop", LobbyInventory.MP5Shop.Level},
			    {"UZIShop", LobbyInventory.UZIShop.Level},
                {"SniperShop", LobbyInventory.SniperShop.Level},
                {"BazookaShop", LobbyInventory.BazookaShop.Level},
                {"ShotgunShop", LobbyInventory.ShotgunShop.Level},
                {"ShotgunBlokyShop",LobbyInventory.ShotgunBlokyShop.Level},
                {"BerettaShop", LobbyInventory.BerettaShop.Level},
                {"GlokShop", LobbyInventory.GlokShop.Level},
                {"DesertEagleShop",LobbyInventory.DesertEagleShop.Level},
                {"KnifeShop", LobbyInventory.KnifeShop.Level},
			    {"KarambitShop",LobbyInventory.KarambitShop.Level},
			    {"HatchetShop",LobbyInventory.HatchetShop.Level},
			    {"KatanaShop",LobbyInventory.KatanaShop.Level}
            }
        };
        PlayFabClientAPI.UpdateUserStatistics(request,
            (UpdateUserStatisticsResult result) =>
            {
                Debug.Log("Successfully updated user data");
                Busy = false;
            },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            });
    }

    /// <summary>
    /// Sends the selected weapon of each slot as a code from the Save*Weapoon methods, which must
    /// stay numbered the same as the matching Load*Weapoon methods that decode them.
    /// </summary>
    public IEnumerator SetActiveWeapoonUserData()
    {
        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;
        var request = new UpdateUserStatisticsRequest
        {
            UserStatistics = new Dictionary<string, int>
            {
                {"SelectedPrimaryWeapoon", SaveActivePrimaryWeapoon()},
                {"SelectedSecondaryWeapoon", SaveActiveSecondaryWeapoon()},
                {"SelectedMeele", SaveActiveMeeleWeapoon()},
                {"SelectedExplosiv",SaveActiveExplosivWeapoon() }
            }
        };
        PlayFabClientAPI.UpdateUserStatistics(request,
            (UpdateUserStatisticsResult result) =>
            {
                Debug.Log("Successfully updated user data");
                Busy = false;
            },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            });
    }

    /// <summary>
    /// Turns the option booleans into 0 or 1. Sound starts at 1 and drops to 0 only when sound is
    /// off, matching GetAllUserData, which switches sound off only on a stored 0.
    /// </summary>
    public IEnumerator SetOptionsData()
    {
        int SoundMusic = 1;
        int Shadows = 0;
        int Clouds = 0;

        if (!Options.SoundOn) SoundMusic = 0;
        if (Options.ShadowsOn) Shadows = 1;
        if (Options.CloudsOn) Clouds = 1;

        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;
        var request = new UpdateUserStatisticsRequest
        {
            UserStatistics = new Dictionary<string, int>
            {
                {"DayAward", GameInfo.DayAward},
                {"NumDayAward", GameInfo.NumDayAward},
                {"SelectedLang", 0},
                {"SelectedSens",(int)Options.MouseSensevity},
                {"Sound", SoundMusic},
                {"Shadows", Shadows},
                {"Clouds",Clouds}
            }
        };
        PlayFabClientAPI.UpdateUserStatistics(request,
            (UpdateUserStatisticsResult result) =>
            {
                Debug.Log("Successfully updated user data");
                Busy = false;
            },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            });
    }
    
    /// <summary>
    /// Sends the player's progress statistics. When OenedURL is not empty, it opens that URL only
    /// after the save succeeds, so a link opened this way follows a completed upload. The default
    /// empty string opens nothing.
    /// </summary>
    public IEnumerator SetPlayerStatisticData(string OenedURL = "")
    {
        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;
        var request = new UpdateUserStatisticsRequest
        {
            UserStatistics = new Dictionary<string, int>
            {
                {"PlayerLevel", GameInfo.PlayerLevel},
                {"KillsTotal",GameInfo.KillsTotal},
                {"HeadShots",GameInfo.HeadShots},
                {"DeathTotal", GameInfo.DeathTotal},
                {"TotalRounds", GameInfo.TotalRounds},
                {"GoldSpend",GameInfo.GoldSpend},
                {"GoodsByed",GameInfo.GoodsByed},
			    {"WatchedRewards",GameInfo.WatchedRewards},
			    {"TotalXP",GameInfo.Experience},
			    {"Feedback",GameInfo.Feedback},
			    {"FollowSocial",GameInfo.FollowSocial}
            }
        }; 
        PlayFabClientAPI.UpdateUserStatistics(request,
            (UpdateUserStatisticsResult result) =>
            {
                Debug.Log("Successfully updated user data");
                Busy = false;
                if (OenedURL != string.Empty)
                {
                    Application.OpenURL(OenedURL);
                }
            },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
            });
    }


    /// <summary>
    /// Sets GetUserInfoFlag, waits once for Busy, then starts the six Set*Data coroutines in one
    /// frame. Each one runs to its own Busy check at once: the first found Busy false, claims it
    /// and sends, while the others wait and proceed one at a time as each callback clears the flag.
    /// GetServerTime is called right away, without waiting for any of these uploads.
    /// </summary>
    public IEnumerator SetAllUserData()
    {
        LogIn.Instance.GetUserInfoFlag = true;
        while (Busy)
        {
           yield return new WaitForSeconds(0.3f);
        }
        
            // Order matters only for the first request: SetSkinUserData is started first and so is
            // always the first one sent; the rest go in whatever order their 0.3 s polls happen to
            // win.
            StartCoroutine(SetSkinUserData());
            StartCoroutine(SetRentUserData());
            StartCoroutine(SetGunsUserData());
            StartCoroutine(SetActiveWeapoonUserData());
            StartCoroutine(SetOptionsData());
            StartCoroutine(SetPlayerStatisticData());

            PRent.Instance.GetServerTime();
    }

    /// <summary>
    /// Returns the code of the first selected primary weapon in this check order, from 1 to 13, or
    /// 0 when none is selected. If several are selected, the earliest check wins: with both
    /// AK47ModShop and MP5Shop selected, the result is 1.
    /// </summary>
    public int SaveActivePrimaryWeapoon()
    {
        if (LobbyInventory.AK47ModShop.Selected)
        {
            return 1;
        }
        if (LobbyInventory.M14ModShop.Selected)
        {
            return 2;
        }
        if (LobbyInventory.UZIModShop.Selected)
        {
            return 3;
        }
        if (LobbyInventory.MP5ModShop.Selected)
        {
            return 4;
        }
        if (LobbyInventory.AK47Shop.Selected)
        {
            return 5;
        }
        if (LobbyInventory.SniperShop.Selected)
        {
            return 6;
        }
        if (LobbyInventory.ShotgunShop.Selected)
        {
            return 7;
        }
        if (LobbyInventory.MP5Shop.Selected)
        {
            return 8;
        }
        if (LobbyInventory.UZIShop.Selected)
        {
            return 9;
        }
        if (LobbyInventory.M14Shop.Selected)
        {
            return 10;
        }
        if (LobbyInventory.ShotgunBlokyShop.Selected)
        {
            return 11;
        }
        if (LobbyInventory.AKSUShop.Selected)
        {
            return 12;
        }
        if (LobbyInventory.SWDShop.Selected)
        {
            return 13;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Codes 1 to 3 for Glok, Beretta and Desert Eagle, checked in that order; 0 when none is
    /// selected.
    /// </summary>
    public int SaveActiveSecondaryWeapoon()
    {
        if (LobbyInventory.GlokShop.Selected)
        {
            return 1;
        }
        if (LobbyInventory.BerettaShop.Selected)
        {
            return 2;
        }
        if (LobbyInventory.DesertEagleShop.Selected)
        {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// Codes 1 to 4 for knife, karambit, katana and hatchet; 0 when none is selected.
    /// LoadActiveMeeleWeapoon uses the same numbers.
    /// </summary>
    public int SaveActiveMeeleWeapoon()
    {
        if (LobbyInventory.KnifeShop.Selected)
        {
            return 1;
        }
        if (LobbyInventory.KarambitShop.Selected)
        {
            return 2;
        }
        if (LobbyInventory.KatanaShop.Selected)
        {
            return 3;
        }
        if (LobbyInventory.HatchetShop.Selected)
        {
            return 4;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Code 1 for grenade and 2 for bazooka, grenade checked first; 0 when neither is selected.
    /// </summary>
    public int SaveActiveExplosivWeapoon()
    {
        if (LobbyInventory.GrenadeShop.Selected)
        {
            return 1;
        }
        if (LobbyInventory.BazookaShop.Selected)
        {
            return 2;
        }
        else
        {
            return 0;
        }
    }
    
    /// <summary>
    /// Loads every stored statistic into the game's static state. An empty set is treated as a new
    /// account: it calls LobbyInventory.NewAccount and then uploads everything with SetAllUserData.
    /// Otherwise it reads each key, replays weapon upgrades, rebuilds bought flags and selections,
    /// applies options and skins, and refreshes MainPanel, Options, PRent and LobbyShop where their
    /// instances exist.
    /// </summary>
    public IEnumerator GetAllUserData()
    {
        while (Busy)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Busy = true;
        var request = new GetUserStatisticsRequest();
        PlayFabClientAPI.GetUserStatistics(request,
            (GetUserStatisticsResult result) =>
            {
                Debug.Log("Got user data:");
                // Busy is cleared before SetAllUserData starts, so the upload coroutines are not
                // held back by this finished request.
                if (result.UserStatistics.Count == 0)
                {
                    Busy = false;
                    Debug.Log("No user data available");
                    LobbyInventory.NewAccount();
                    StartCoroutine(SetAllUserData());
                }
                else
                {
                    Busy = false;

                    // Only SelectedSens and SelectedSoundMusic keep these starting values when
                    // their key is missing, because they are read with ContainsKey. Every
                    // TryGetValue below writes 0 on a miss, so, for example, MP5Shop becomes 0
                    // when the "MP5Shop" key is absent.
                    int SkinRiotCop = 0;
                    int SkinGirl = 0;
                    int SkinAvanger = 0;
                    int SkinBiker = 0;
                    int SkinPool = 0;
                    int SkinAnime = 0;
                    int SkinMortal = 0;
                    int SelectedSkin = 0;

                    int AK47Shop = 0;
                    int M14Shop = 0;
                    int MP5Shop = 1;
                    int UZIShop = 0;
                    int SniperShop = 0;
                    int ShotgunShop = 0;
                    int ShotgunBlokyShop = 0;
                    int DesertEagleShop = 0;
                    int SelectedSens = 15;
                    int SelectedPrimaryWeapoon = 0;
                    int SelectedSecondaryWeapoon = 0;
                    int SelectedMeele = 0;
                    int SelectedExplosiv = 0;
                    int Shadows = 0;
                    int Clouds = 0;
                    int SelectedSoundMusic = 1;


                    result.UserStatistics.TryGetValue("SkinRiotCop", out SkinRiotCop);
                    result.UserStatistics.TryGetValue("SkinGirl", out SkinGirl);
                    result.UserStatistics.TryGetValue("SkinAvanger", out SkinAvanger);
                    result.UserStatistics.TryGetValue("SkinBiker", out SkinBiker);
                    result.UserStatistics.TryGetValue("SkinPool", out SkinPool);
                    result.UserStatistics.TryGetValue("SkinMortal", out SkinMortal);
                    result.UserStatistics.TryGetValue("SkinAnime", out SkinAnime);
                    result.UserStatistics.TryGetValue("SelectedSkin", out SelectedSkin);

                    // These reads write straight into static fields, so a missing key resets that
                    // field to 0 rather than keeping its current value.
                    result.UserStatistics.TryGetValue("DayAward", out GameInfo.DayAward);
                    result.UserStatistics.TryGetValue("NumDayAward", out GameInfo.NumDayAward);
                    result.UserStatistics.TryGetValue("SelectedPrimaryWeapoon", out SelectedPrimaryWeapoon);
                    result.UserStatistics.TryGetValue("SelectedSecondaryWeapoon", out SelectedSecondaryWeapoon);
                    result.UserStatistics.TryGetValue("SelectedMeele", out SelectedMeele);
                    result.UserStatistics.TryGetValue("SelectedExplosiv", out SelectedExplosiv);
                    result.UserStatistics.TryGetValue("PlayerLevel", out GameInfo.PlayerLevel);
                    result.UserStatistics.TryGetValue("KillsTotal", out GameInfo.KillsTotal);
                    result.UserStatistics.TryGetValue("HeadShots", out GameInfo.HeadShots);
                    result.UserStatistics.TryGetValue("DeathTotal", out GameInfo.DeathTotal);
                    result.UserStatistics.TryGetValue("TotalRounds", out GameInfo.TotalRounds);
                    result.UserStatistics.TryGetValue("TotalXP", out GameInfo.Experience);
                    // ContainsKey keeps the default of 15 when no sensitivity was ever stored.
                    if (result.UserStatistics.ContainsKey("SelectedSens")) SelectedSens = result.UserStatistics["SelectedSens"];
                    result.UserStatistics.TryGetValue("SelectTexture", out Options.SelectedTexture);
                    result.UserStatistics.TryGetValue("AK47Shop", out AK47Shop);
                    result.UserStatistics.TryGetValue("M14Shop", out M14Shop);
                    result.UserStatistics.TryGetValue("MP5Shop", out MP5Shop);
                    result.UserStatistics.TryGetValue("UZIShop", out UZIShop);
                    result.UserStatistics.TryGetValue("AK47ModShopDays", out PRent.RentAK47ModDays);
                    result.UserStatistics.TryGetValue("AK47ModShopHours", out PRent.RentAK47ModHours);
                    result.UserStatistics.TryGetValue("AK47ModShopMinutes", out PRent.RentAK47ModMinutes);
                    result.UserStatistics.TryGetValue("AKSUShopDays", out PRent.RentAKSUDays);
                    result.UserStatistics.TryGetValue("AKSUShopHours", out PRent.RentAKSUHours);
                    result.UserStatistics.TryGetValue("AKSUShopMinutes", out PRent.RentAKSUMinutes);
                    result.UserStatistics.TryGetValue("SWDShopDays", out PRent.RentSWDDays);
                    result.UserStatistics.TryGetValue("SWDShopHours", out PRent.RentSWDHours);
                    result.UserStatistics.TryGetValue("SWDShopMinutes", out PRent.RentSWDMinutes);
                    result.UserStatistics.TryGetValue("MP5ModShopDays", out PRent.RentMP5ModDays);
                    result.UserStatistics.TryGetValue("MP5ModShopHours", out PRent.RentMP5ModHours);
                    result.UserStatistics.TryGetValue("MP5ModShopMinutes", out PRent.RentMP5ModMinutes);
                    result.UserStatistics.TryGetValue("M14ModShopDays", out PRent.RentM14ModDays);
                    result.UserStatistics.TryGetValue("M14ModShopHours", out PRent.RentM14ModHours);
                    result.UserStatistics.TryGetValue("M14ModShopMinutes", out PRent.RentM14ModMinutes);
                    result.UserStatistics.TryGetValue("UZIModShopDays", out PRent.RentUZIModDays);
                    result.UserStatistics.TryGetValue("UZIModShopHours", out PRent.RentUZIModHours);
                    result.UserStatistics.TryGetValue("UZIModShopMinutes", out PRent.RentUZIModMinutes);
                    result.UserStatistics.TryGetValue("SniperShop", out SniperShop);
                    // These weapons take the stored level directly, with no upgrade replay, unlike
                    // the eight that are read into locals.
                    result.UserStatistics.TryGetValue("BazookaShop", out LobbyInventory.BazookaShop.Level);
                    result.UserStatistics.TryGetValue("ShotgunShop", out ShotgunShop);
                    result.UserStatistics.TryGetValue("ShotgunBlokyShop", out ShotgunBlokyShop);
                    result.UserStatistics.TryGetValue("BerettaShop", out LobbyInventory.BerettaShop.Level);
                    result.UserStatistics.TryGetValue("GlokShop", out LobbyInventory.GlokShop.Level);
                    result.UserStatistics.TryGetValue("DesertEagleShop", out DesertEagleShop);
                    result.UserStatistics.TryGetValue("KnifeShop", out LobbyInventory.KnifeShop.Level);
                    result.UserStatistics.TryGetValue("KarambitShop", out LobbyInventory.KarambitShop.Level);
                    result.UserStatistics.TryGetValue("HatchetShop", out LobbyInventory.HatchetShop.Level);
                    result.UserStatistics.TryGetValue("KatanaShop", out LobbyInventory.KatanaShop.Level);
                    if (result.UserStatistics.ContainsKey("Sound")) SelectedSoundMusic = result.UserStatistics["Sound"];
                    result.UserStatistics.TryGetValue("Shadows", out Shadows);
                    result.UserStatistics.TryGetValue("Clouds", out Clouds);
                    result.UserStatistics.TryGetValue("GoldSpend", out GameInfo.GoldSpend);
                    result.UserStatistics.TryGetValue("GoodsByed", out GameInfo.GoodsByed);
                    result.UserStatistics.TryGetValue("WatchedRewards", out GameInfo.WatchedRewards);
                    result.UserStatistics.TryGetValue("Feedback", out GameInfo.Feedback);
                    result.UserStatistics.TryGetValue("FollowSocial", out GameInfo.FollowSocial);



                    // When the stored level is above 1 and above the local level,
                    // ApplyUpgradeSelectedWeapoon is called for each level from the local level up
                    // to the stored one, both included: local 1 and stored 3 give calls for levels
                    // 1, 2 and 3. In every other case the level is simply overwritten, which can
                    // also lower it, as with stored 2 and local 5.
                    if (AK47Shop > 1 && AK47Shop > LobbyInventory.AK47Shop.Level)
                    {
                        for (int i = LobbyInventory.AK47Shop.Level; i <= AK47Shop; i++)
                        {
                            LobbyShop.Instance.ApplyUpgradeSelectedWeapoon(ShopItem.Ak47, i);
                        }
                    }
                    else
                    {
                        LobbyInventory.AK47Shop.Level = AK47Shop;
                    }
                    if (M14Shop > 1 && M14Shop > LobbyInventory.M14Shop.Level)
                    {
                        for (int i = LobbyInventory.M14Shop.Level; i <= M14Shop; i++)
                        {
                            LobbyShop.Instance.ApplyUpgradeSelectedWeapoon(ShopItem.M14, i);
                        }
                    }
                    else
                    {
                        LobbyInventory.M14Shop.Level = M14Shop;
                    }
                    if (MP5Shop > 1 && MP5Shop > LobbyInventory.MP5Shop.Level)
                    {
                        for (int i = LobbyInventory.MP5Shop.Level; i <= MP5Shop; i++)
                        {
                            LobbyShop.Instance.ApplyUpgradeSelectedWeapoon(ShopItem.MP5, i);
                        }
                    }
                    else
                    {
                        LobbyInventory.MP5Shop.Level = MP5Shop;
                    }
                    if (UZIShop > 1 && UZIShop > LobbyInventory.UZIShop.Level)
                    {
                        for (int i = LobbyInventory.UZIShop.Level; i <= UZIShop; i++)
                        {
                            LobbyShop.Instance.ApplyUpgradeSelectedWeapoon(ShopItem.UZI, i);
                        }
                    }
                    else
                    {
                        LobbyInventory.UZIShop.Level = UZIShop;
                    }
                    if (SniperShop > 1 && SniperShop > LobbyInventory.SniperShop.Level)
                    {
                        for (int i = LobbyInventory.SniperShop.Level; i <= SniperShop; i++)
                        {
                            LobbyShop.Instance.ApplyUpgradeSelectedWeapoon(ShopItem.Sniper, i);
                        }
                    }
                    else
                    {
                        LobbyInventory.SniperShop.Level = SniperShop;
                    }
                    if (ShotgunShop > 1 && ShotgunShop > LobbyInventory.ShotgunShop.Level)
                    {
                        for (int i = LobbyInventory.ShotgunShop.Level; i <= ShotgunShop; i++)
                        {
                            LobbyShop.Instance.ApplyUpgradeSelectedWeapoon(ShopItem.Shotgun, i);
                        }
                    }
                    else
                    {
                        LobbyInventory.ShotgunShop.Level = ShotgunShop;
                    }
                    if (ShotgunBlokyShop > 1 && ShotgunBlokyShop > LobbyInventory.ShotgunBlokyShop.Level)
                    {
                        for (int i = LobbyInventory.ShotgunBlokyShop.Level; i <= ShotgunBlokyShop; i++)
                        {
                            LobbyShop.Instance.ApplyUpgradeSelectedWeapoon(ShopItem.ShotgunBloky, i);
                        }
                    }
                    else
                    {
                        LobbyInventory.ShotgunBlokyShop.Level = ShotgunBlokyShop;
                    }
                    if (DesertEagleShop > 1 && DesertEagleShop > LobbyInventory.DesertEagleShop.Level)
                    {
                        for (int i = LobbyInventory.DesertEagleShop.Level; i <= DesertEagleShop; i++)
                        {
                            LobbyShop.Instance.ApplyUpgradeSelectedWeapoon(ShopItem.DesertEagle, i);
                        }
                    }
                    else
                    {
                        LobbyInventory.DesertEagleShop.Level = DesertEagleShop;
                    }
                    

                    // Any weapon with a level above 0 is marked as bought; this block never clears
                    // a bought flag.
                    if (LobbyInventory.AK47Shop.Level > 0) LobbyInventory.AK47Shop.Byed = true;
                    if (LobbyInventory.M14Shop.Level > 0) LobbyInventory.M14Shop.Byed = true;
                    if (LobbyInventory.MP5Shop.Level > 0) LobbyInventory.MP5Shop.Byed = true;
                    if (LobbyInventory.UZIShop.Level > 0) LobbyInventory.UZIShop.Byed = true;
                    if (LobbyInventory.SniperShop.Level > 0) LobbyInventory.SniperShop.Byed = true;
                    if (LobbyInventory.BazookaShop.Level > 0) LobbyInventory.BazookaShop.Byed = true;
                    if (LobbyInventory.ShotgunShop.Level > 0) LobbyInventory.ShotgunShop.Byed = true;
                    if (LobbyInventory.ShotgunBlokyShop.Level > 0) LobbyInventory.ShotgunBlokyShop.Byed = true;
                    if (LobbyInventory.BerettaShop.Level > 0) LobbyInventory.BerettaShop.Byed = true;
                    if (LobbyInventory.GlokShop.Level > 0) LobbyInventory.GlokShop.Byed = true;
                    if (LobbyInventory.DesertEagleShop.Level > 0) LobbyInventory.DesertEagleShop.Byed = true;
                    if (LobbyInventory.KnifeShop.Level > 0) LobbyInventory.KnifeShop.Byed = true;
                    if (LobbyInventory.KarambitShop.Level > 0) LobbyInventory.KarambitShop.Byed = true;
                    if (LobbyInventory.HatchetShop.Level > 0) LobbyInventory.HatchetShop.Byed = true;
                    if (LobbyInventory.KatanaShop.Level > 0) LobbyInventory.KatanaShop.Byed = true;

                    Options.MouseSensevity = SelectedSens;

                    Debug.Log("Selected MP5 " + LobbyInventory.MP5Shop.Selected);

                    // An account whose MP5 level ends up 0 is reset with NewAccount and uploaded
                    // again; the rest of this method still runs afterwards.
                    if (LobbyInventory.MP5Shop.Level == 0)
                    {
                        LobbyInventory.NewAccount();
                        StartCoroutine(SetAllUserData());
                    }

                    // A stored primary selection clears the MP5 selection first, so that only the
                    // stored weapon ends up selected. Example: with code 5, MP5 is deselected and
                    // AK47Shop is selected. With code 0, LoadActivePrimaryWeapoon selects MP5
                    // again.
                    if (SelectedPrimaryWeapoon > 0)
                    {
                        LobbyInventory.MP5Shop.Selected = false;
                    }

                    LoadActivePrimaryWeapoon(SelectedPrimaryWeapoon);
                    LoadActiveSecondaryWeapoon(SelectedSecondaryWeapoon);
                    LoadActiveMeeleWeapoon(SelectedMeele);
                    LoadActiveExplosWeapoon(SelectedExplosiv);

                    // Clouds follows the stored value both ways, while Shadows is only switched on
                    // and Sound only switched off here, so the other state keeps whatever Options
                    // already held.
                    if (Shadows == 1)
                    {
                        Options.ShadowsOn = true;
                    }
                    if (Clouds == 1)
                    {
                        Options.CloudsOn = true;
                    }
                    else
                    {
                        Options.CloudsOn = false;
                    }
                    if (SelectedSoundMusic == 0)
                    {
                        Options.SoundOn = false;
                    }

                    if (MainPanel.Instance)
                    {
                        MainPanel.Instance.UpdateInfo();
                    }

                    if (Options.Instance)
                    {
                        Options.Instance.InitOptions();
                    }
                    if (PRent.Instance)
                    {
                        PRent.Instance.GetServerTime();
                    }
                    
                    // The stored integer is cast straight to PlayerSkin, so it must match the enum
                    // number SetSkinUserData sent.
                    GameInfo.MySkin = (PlayerSkin)SelectedSkin;

                    // Skin ownership is only ever added here; a stored 0 leaves an already-bought
                    // flag set.
                    if (SkinRiotCop > 0)
                    {
                        LobbyInventory.RiotCop.Byed = true;

                    }
                    if (SkinGirl > 0)
                    {
                        LobbyInventory.StandartGirl.Byed = true;
                    }
                    if (SkinAvanger > 0)
                    {
                        LobbyInventory.Avanger.Byed = true;
                    }
                    if (SkinBiker > 0)
                    {
                        LobbyInventory.Biker.Byed = true;
                    }
                    if (SkinPool > 0)
                    {
                        LobbyInventory.Pool.Byed = true;
                    }
                    if (SkinMortal > 0)
                    {
                        LobbyInventory.Mortal.Byed = true;
                    }
                    if (SkinAnime > 0)
                    {
                        LobbyInventory.Anime.Byed = true;
                    }
                    if (LobbyShop.Instance)
                    {
                        LobbyShop.Instance.LoadGameSkin();
                    }

                    // Shows the feedback panel once the player has at least 200 experience and has
                    // not given feedback yet, for example 250 XP with Feedback 0.
                    if (GameInfo.Feedback <= 0 && GameInfo.Experience >= 200 && PLobby.Instance)
                    {
                        PLobby.Instance.FeedbackPanel.SetActive(true);
                    }

                    if (MainPanel.Instance)
                    {
                        MainPanel.Instance.InitFollowPanel();
                    }

                    GetUserInfoFlag = true;
                }
            },
            (PlayFabError error) =>
            {
                Busy = false;
                Debug.Log("Got error retrieving user data:");
                Debug.Log(error.ErrorMessage);
                PLobby.Instance.ShowErrorWindow(error.ErrorMessage);

            }


         );
    }

    /// <summary>
    /// Turns a code from SaveActivePrimaryWeapoon back into a Selected flag. Any code outside 1 to
    /// 13, including 0, selects MP5Shop. No other primary flag is cleared here, so callers clear
    /// the MP5 default themselves when another weapon is stored.
    /// </summary>
    public void LoadActivePrimaryWeapoon(int NumWeapoon)
    {
        if (NumWeapoon == 1)
        {
            LobbyInventory.AK47ModShop.Selected = true;
        }
        else if (NumWeapoon == 2)
        {
            LobbyInventory.M14ModShop.Selected = true;
        }
        else if (NumWeapoon == 3)
        {
            LobbyInventory.UZIModShop.Selected = true;
        }
        else if (NumWeapoon == 4)
        {
            LobbyInventory.MP5ModShop.Selected = true;
        }
        else if (NumWeapoon == 5)
        {
            LobbyInventory.AK47Shop.Selected = true;
        }
        else if (NumWeapoon == 6)
        {
            LobbyInventory.SniperShop.Selected = true;
        }
        else if (NumWeapoon == 7)
        {
            LobbyInventory.ShotgunShop.Selected = true;
        }
        else if (NumWeapoon == 8)
        {
            LobbyInventory.MP5Shop.Selected = true;
        }
        else if (NumWeapoon == 9)
        {
            LobbyInventory.UZIShop.Selected = true;
        }
        else if (NumWeapoon == 10)
        {
            LobbyInventory.M14Shop.Selected = true;
        }
        else if (NumWeapoon == 11)
        {
            LobbyInventory.ShotgunBlokyShop.Selected = true;
        }
        else if (NumWeapoon == 12)
        {
            LobbyInventory.AKSUShop.Selected = true;
        }
        else if (NumWeapoon == 13)
        {
            LobbyInventory.SWDShop.Selected = true;
        }
        else
        {
            LobbyInventory.MP5Shop.Selected = true;
        }
    }

    /// <summary>
    /// Codes 2 and 3 also clear Glok, which is the default secondary, so that it is not left
    /// selected next to the stored weapon; any other code selects Glok.
    /// </summary>
    public void LoadActiveSecondaryWeapoon(int NumWeapoon)
    {
        if (NumWeapoon == 1)
        {
            LobbyInventory.GlokShop.Selected = true;
        }
        else if (NumWeapoon == 2)
        {
            LobbyInventory.BerettaShop.Selected = true;
            LobbyInventory.GlokShop.Selected = false;
        }
        else if (NumWeapoon == 3)
        {
            LobbyInventory.DesertEagleShop.Selected = true;
            LobbyInventory.GlokShop.Selected = false;
        }
        else
        {
            LobbyInventory.GlokShop.Selected = true;
        }
    }
    
    /// <summary>
    /// Code 2 selects the bazooka and clears the grenade default; any other code selects the
    /// grenade.
    /// </summary>
    public void LoadActiveExplosWeapoon(int NumWeapoon)
    {
        if (NumWeapoon == 1)
        {
            LobbyInventory.GrenadeShop.Selected = true;
        }
        else if (NumWeapoon == 2)
        {
            LobbyInventory.BazookaShop.Selected = true;
            LobbyInventory.GrenadeShop.Selected = false;
        }
        else
        {
            LobbyInventory.GrenadeShop.Selected = true;
        }
    }
    
    /// <summary>
    /// Codes 2 to 4 also clear the knife default; any code outside 1 to 4 selects the knife.
    /// </summary>
    public void LoadActiveMeeleWeapoon(int NumWeapoon)
    {
        if (NumWeapoon == 1)
        {
            LobbyInventory.KnifeShop.Selected = true;
        }
        else if (NumWeapoon == 2)
        {
            LobbyInventory.KarambitShop.Selected = true;
            LobbyInventory.KnifeShop.Selected = false;
        }
        else if (NumWeapoon == 3)
        {
            LobbyInventory.KatanaShop.Selected = true;
            LobbyInventory.KnifeShop.Selected = false;
        }
        else if (NumWeapoon == 4)
        {
            LobbyInventory.HatchetShop.Selected = true;
            LobbyInventory.KnifeShop.Selected = false;
        }
        else
        {
            LobbyInventory.KnifeShop.Selected = true;
        }
    }

    /// <summary>
    /// Packs coins and bought flags into a fixed binary layout: a 4-byte gold count, 14 one-byte
    /// booleans in this order, then a 4-byte silver count, which makes 22 bytes. LoadAllPlayerPrefs
    /// reads the same order, so any change here must be mirrored there.
    /// </summary>
    public byte[] SaveAllPlayerPrefs()
    {

        var stream = new MemoryStream();
        var wtr = new BinaryWriter(stream);
        wtr.Write(LobbyInventory.GoldCoins);


        wtr.Write(LobbyInventory.AK47Shop.Byed);
        wtr.Write(LobbyInventory.MP5Shop.Byed);
        wtr.Write(LobbyInventory.ShotgunShop.Byed);
        wtr.Write(LobbyInventory.ShotgunBlokyShop.Byed);
        wtr.Write(LobbyInventory.SniperShop.Byed);
        wtr.Write(LobbyInventory.M14Shop.Byed);
        wtr.Write(LobbyInventory.BerettaShop.Byed);
        wtr.Write(LobbyInventory.GlokShop.Byed);
        wtr.Write(LobbyInventory.DesertEagleShop.Byed);
        wtr.Write(LobbyInventory.HatchetShop.Byed);
        wtr.Write(LobbyInventory.KnifeShop.Byed);
        wtr.Write(LobbyInventory.KatanaShop.Byed);
        wtr.Write(LobbyInventory.BazookaShop.Byed);
        wtr.Write(LobbyInventory.UZIShop.Byed);
        wtr.Write(LobbyInventory.SilverCoins);

        wtr.Flush();
        return stream.ToArray();
    }

    /// <summary>
    /// Reads the layout written by SaveAllPlayerPrefs field by field. An array shorter than 22
    /// bytes makes BinaryReader throw EndOfStreamException partway through, after the earlier
    /// fields have already been assigned.
    /// </summary>
    public void LoadAllPlayerPrefs(byte[] data)
    {
        var stream = new MemoryStream(data);
        var reader = new BinaryReader(stream);
        LobbyInventory.GoldCoins = reader.ReadInt32();

        LobbyInventory.AK47Shop.Byed = reader.ReadBoolean();
        LobbyInventory.MP5Shop.Byed = reader.ReadBoolean();
        LobbyInventory.ShotgunShop.Byed = reader.ReadBoolean();
        LobbyInventory.ShotgunBlokyShop.Byed = reader.ReadBoolean();
        LobbyInventory.SniperShop.Byed = reader.ReadBoolean();
        LobbyInventory.M14Shop.Byed = reader.ReadBoolean();
        LobbyInventory.BerettaShop.Byed = reader.ReadBoolean();
        LobbyInventory.GlokShop.Byed = reader.ReadBoolean();
        LobbyInventory.DesertEagleShop.Byed = reader.ReadBoolean();
        LobbyInventory.HatchetShop.Byed = reader.ReadBoolean();
        LobbyInventory.KnifeShop.Byed = reader.ReadBoolean();
        LobbyInventory.KatanaShop.Byed = reader.ReadBoolean();
        LobbyInventory.BazookaShop.Byed = reader.ReadBoolean();
        LobbyInventory.UZIShop.Byed = reader.ReadBoolean();
        LobbyInventory.SilverCoins = reader.ReadInt32();
    }

    /// <summary>
    /// Stores the login name, password, region and language in a Hashtable under the keys "Log",
    /// "PW", "Region" and "Lang", and writes it with BinarySaver to a fixed file name under
    /// Application.persistentDataPath. LoadFromDisk reads back the same keys.
    /// </summary>
    public void SaveToDisk()
    {
        Debug.Log("SaveTo DISK");
        var dict = new Hashtable();


        dict.Clear();
        dict.Add("Log", GameInfo.PlayerName);
        dict.Add("PW", GameInfo.Password);
        dict.Add("Region", GameInfo.Region);
        dict.Add("Lang", GameInfo.Lang);

        BinarySaver.Save(dict, Application.persistentDataPath + "/Test28");
        Debug.Log(GameInfo.Lang);
    }

    /// <summary>
    /// Returns false and changes nothing when BinarySaver returns null or something that is not a
    /// Hashtable. Otherwise each key that is present is cast to string and copied into GameInfo,
    /// and missing keys leave their fields unchanged. MenuLang.Instance is then asked to translate,
    /// so it must exist before this is called.
    /// </summary>
    public bool LoadFromDisk()
    {
        Debug.Log("LoadFrom DISK");
        var dict = BinarySaver.Load(Application.persistentDataPath + "/Test28") as Hashtable;
        if (dict == null)
            return false;



        if (dict.ContainsKey("Log"))
        {
            GameInfo.PlayerName = (string)dict["Log"];
        }
        if (dict.ContainsKey("PW"))
        {
            GameInfo.Password = (string)dict["PW"];
        }
        if (dict.ContainsKey("Region"))
        {
            GameInfo.Region = (string)dict["Region"];
        }
        if (dict.ContainsKey("Lang"))
        {
            GameInfo.Lang = (string)dict["Lang"];
        }
        Debug.Log(GameInfo.Lang);
        MenuLang.Instance.Translate();
        return true;
    }
    #endregion
}
