/*
 * Keeps timed weapon rentals in static fields and checks them against server time. GetServerTime
 * calls a PlayFab cloud script, and OnCloudHelloWorld splits the returned seconds into a day
 * count, hour and minute. It also stores the store URL, checks the version, then runs
 * CheckEndRentItem and the daily award. Update counts the shared RentSeconds down once a second
 * and requests server time each time it reaches 1. RentItem records an end point as server day
 * plus rented days, and GetRentTime turns that into time left.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System;

public class PRent : MonoBehaviour
{
    /// <summary>
    /// Set in Start; PLobby null-checks it before asking for server time.
    /// </summary>
    public static PRent Instance { get; private set; }

    /// <summary>
    /// For each item, Days holds the server day number on which the rent ends and Hours/Minutes
    /// hold the time of day. Zero days means no rent. The fields are static, so they survive scene
    /// loads.
    /// </summary>
    public static int RentMP5ModDays = 0;

    public static int RentMP5ModHours;

    public static int RentMP5ModMinutes;

    public static int RentM14ModDays;

    public static int RentM14ModHours;

    public static int RentM14ModMinutes;

    public static int RentAK47ModDays;

    public static int RentAK47ModHours;

    public static int RentAK47ModMinutes;

    public static int RentUZIModDays;

    public static int RentUZIModHours;

    public static int RentUZIModMinutes;

    /// <summary>
    /// One seconds counter shared by every rented item; GetRentTime reports it as the seconds part,
    /// and Update runs it from 59 down to 0.
    /// </summary>
    public static int RentSeconds;
    public static int RentAKSUDays;

    public static int RentAKSUHours;

    public static int RentAKSUMinutes;

    public static int RentSWDDays;

    public static int RentSWDHours;

    public static int RentSWDMinutes;


    /// <summary>
    /// Last server time as split by OnCloudHelloWorld; all zero until the first reply arrives.
    /// </summary>
    private int ServerDays;

    private int ServerHours;

    private int ServerMinutes;
    /// <summary>
    /// Time.time at which the next one-second tick is due.
    /// </summary>
    private float MyTime;

    void Start()
    {
        Instance = this;
        MyTime = Time.time;
        RentSeconds = 59;
    }

	/// <summary>
	/// Once MyTime passes, the next tick is set one second ahead. From 59, the counter reaches 1
	/// after 58 ticks, which requests server time, then reaches 0 and resets to 59. That makes one
	/// request every 60 ticks.
	/// </summary>
	void Update () {
        if (MyTime < Time.time)
        {
            MyTime = Time.time + 1;
            if (RentSeconds > 0)
            {
                RentSeconds--;
                if(RentSeconds == 1)
                {
                    GetServerTime();
                }
            }
            else
            {
                RentSeconds = 59;
            }
        }
	}
    /// <summary>
    /// The outputs start at zero, so an unlisted item or one without a rent yields all zeros. For a
    /// rent ending on day 103 at 10:30, with the server at day 101 12:15: Days is 2, Hours is 24 -
    /// (12 - 10) = 22 and Minutes is 60 - |15 - 30| = 45.
    /// </summary>
    public void GetRentTime(ShopItem Item, out int Days, out int Hours, out int Minutes, out int Seconds)
    {
        Days = 0;
        Hours = 0;
        Minutes = 0;
        Seconds = 0;
        if (Item == ShopItem.MP5Mod)
        {
            if (RentMP5ModDays == 0)
                return;
            Days = RentMP5ModDays - ServerDays;
            Hours = 24 - (ServerHours - RentMP5ModHours);
            Minutes = 60 - Mathf.Abs(ServerMinutes - RentMP5ModMinutes);
            Seconds = RentSeconds;
        }
        else if (Item == ShopItem.AK47Mod)
        {
            if (RentAK47ModDays <= 0)
                return;
            Days = RentAK47ModDays - ServerDays;
            Hours = 24 - (ServerHours - RentAK47ModHours);
            Minutes = 60 - Mathf.Abs(ServerMinutes - RentAK47ModMinutes);
            Seconds = RentSeconds;
        }
        else if (Item == ShopItem.AKSU)
        {
            if (RentAKSUDays <= 0)
                return;
            Days = RentAKSUDays - ServerDays;
            Hours = 24 - (ServerHours - RentAKSUHours);
            Minutes = 60 - Mathf.Abs(ServerMinutes - RentAKSUMinutes);
            Seconds = RentSeconds;
        }
        else if (Item == ShopItem.SWD)
        {
            if (RentSWDDays <= 0)
                return;
            Days = RentSWDDays - ServerDays;
            Hours = 24 - (ServerHours - RentSWDHours);
            Minutes = 60 - Mathf.Abs(ServerMinutes - RentSWDMinutes);
            Seconds = RentSeconds;
        }
        else if (Item == ShopItem.M14Mod)
        {
            if (RentM14ModDays <= 0)
                return;
            Days = RentM14ModDays - ServerDays;
            Hours = 24 - (ServerHours - RentM14ModHours);
            Minutes = 60 - Mathf.Abs(ServerMinutes - RentM14ModMinutes);
            Seconds = RentSeconds;
        }
        else if (Item == ShopItem.UZIMod)
        {
            if (RentUZIModDays <= 0)
                return;
            Days = RentUZIModDays - ServerDays;
            Hours = 24 - (ServerHours - RentUZIModHours);
            Minutes = 60 - Mathf.Abs(ServerMinutes - RentUZIModMinutes);
            Seconds = RentSeconds;
        }
        // When the server and rent hours match, 24 - 0 gives 24, which is shown as 0.
        if (Hours == 24)
            Hours = 0;
    }
    /// <summary>
    /// Records the end point from the current server time; day 100 at 10:30 with Days 3 gives day
    /// 103 at 10:30. Before the first server reply ServerDays is 0, so the end day would equal Days
    /// alone. It also resets the shared seconds counter and saves the rents through LogIn.
    /// </summary>
    public void RentItem(ShopItem Item, int Days)
    {
        if (Item == ShopItem.MP5Mod)
        {
            RentMP5ModDays = ServerDays + Days;
            RentMP5ModHours = ServerHours;
            RentMP5ModMinutes = ServerMinutes;
            RentSeconds = 0;
        }
        else if (Item == ShopItem.AK47Mod)
        {
            RentAK47ModDays = ServerDays + Days;
            RentAK47ModHours = ServerHours;
            RentAK47ModMinutes = ServerMinutes;
            RentSeconds = 0;
        }
        else if (Item == ShopItem.AKSU)
        {
            RentAKSUDays = ServerDays + Days;
            RentAKSUHours = ServerHours;
            RentAKSUMinutes = ServerMinutes;
            RentSeconds = 0;
        }
        else if (Item == ShopItem.SWD)
        {
            RentSWDDays = ServerDays + Days;
            RentSWDHours = ServerHours;
            RentSWDMinutes = ServerMinutes;
            RentSeconds = 0;
        }
        else if (Item == ShopItem.M14Mod)
        {
            RentM14ModDays = ServerDays + Days;
            RentM14ModHours = ServerHours;
            RentM14ModMinutes = ServerMinutes;
            RentSeconds = 0;
        }
        else if (Item == ShopItem.UZIMod)
        {
            RentUZIModDays = ServerDays + Days;
            RentUZIModHours = ServerHours;
            RentUZIModMinutes = ServerMinutes;
            RentSeconds = 0;
        }
        if (LogIn.Instance)
            StartCoroutine(LogIn.Instance.SetRentUserData());
    }
    /// <summary>
    /// Looks only at the stored day number, not at server time; CheckEndRentItem zeros expired
    /// rents, so this turns false after the next server time reply.
    /// </summary>
    public bool CheckRent(ShopItem Item)
    {
        if (Item == ShopItem.MP5Mod)
        {
            if (RentMP5ModDays > 0)
                return true;
            return false; 
        }
        else if (Item == ShopItem.AK47Mod)
        {
            if (RentAK47ModDays > 0)
                return true;
            return false; ;
        }
        else if (Item == ShopItem.AKSU)
        {
            if (RentAKSUDays > 0)
                return true;
            return false; ;
        }
        else if (Item == ShopItem.SWD)
        {
            if (RentSWDDays > 0)
                return true;
            return false; ;
        }
        else if (Item == ShopItem.M14Mod)
        {
            if (RentM14ModDays > 0)
                return true;
            return false; ;
        }
        else if (Item == ShopItem.UZIMod)
        {
            if (RentUZIModDays > 0)
                return true;
            return false; ;
        }
        return false;
    }

    /// <summary>
    /// A rent has ended when its day is before the server day, or when its day is not later and its
    /// minutes since midnight are not after the server's. An end at day 103 10:30 (630) expires at
    /// server day 103 10:30 but not at 10:29 (629). An ended rent clears Byed and Selected and
    /// zeros its fields; a live rent sets Byed. An item with no rent (day 0) always takes the ended
    /// branch.
    /// </summary>
    public void CheckEndRentItem()
    {
        if ((RentMP5ModDays - ServerDays) < 0 || ((RentMP5ModDays <= ServerDays) && (RentMP5ModHours * 60 + RentMP5ModMinutes <= ServerHours * 60 + ServerMinutes)))
        {
            LobbyInventory.MP5ModShop.Byed = false;
            LobbyInventory.MP5ModShop.Selected = false;
            RentMP5ModDays = 0;
            RentMP5ModHours = 0;
            RentMP5ModMinutes = 0;
            if (LobbyShop.Instance)
                LobbyShop.Instance.CalculatePriceAndAbility();
        }
        else
        {
            LobbyInventory.MP5ModShop.Byed = true;
        }

        if ((RentAK47ModDays - ServerDays) < 0 || ((RentAK47ModDays <= ServerDays) && (RentAK47ModHours * 60 + RentAK47ModMinutes <= ServerHours * 60 + ServerMinutes)))
        {
            LobbyInventory.AK47ModShop.Byed = false;
            LobbyInventory.AK47ModShop.Selected = false;
            RentAK47ModDays = 0;
            RentAK47ModHours = 0;
            RentAK47ModMinutes = 0;
            if (LobbyShop.Instance)
                LobbyShop.Instance.CalculatePriceAndAbility();
        }
        else
        {
            LobbyInventory.AK47ModShop.Byed = true;
        }

        if ((RentAKSUDays - ServerDays) < 0 || ((RentAKSUDays <= ServerDays) && (RentAKSUHours * 60 + RentAKSUMinutes <= ServerHours * 60 + ServerMinutes)))
        {
            LobbyInventory.AKSUShop.Byed = false;
            LobbyInventory.AKSUShop.Selected = false;
            RentAKSUDays = 0;
            RentAKSUHours = 0;
            RentAKSUMinutes = 0;
            if (LobbyShop.Instance)
                LobbyShop.Instance.CalculatePriceAndAbility();
        }
        else
        {
            LobbyInventory.AKSUShop.Byed = true;
        }

        if ((RentSWDDays - ServerDays) < 0 || ((RentSWDDays <= ServerDays) && (RentSWDHours * 60 + RentSWDMinutes <= ServerHours * 60 + ServerMinutes)))
        {
            LobbyInventory.SWDShop.Byed = false;
            LobbyInventory.SWDShop.Selected = false;
            RentSWDDays = 0;
            RentSWDHours = 0;
            RentSWDMinutes = 0;
            if (LobbyShop.Instance)
                LobbyShop.Instance.CalculatePriceAndAbility();
        }
        else
        {
            LobbyInventory.SWDShop.Byed = true;
        }

        if ((RentM14ModDays - ServerDays) < 0 || ((RentM14ModDays <= ServerDays) && (RentM14ModHours * 60 + RentM14ModMinutes <= ServerHours * 60 + ServerMinutes)))
        {
            LobbyInventory.M14ModShop.Byed = false;
            LobbyInventory.M14ModShop.Selected = false;
            RentM14ModDays = 0;
            RentM14ModHours = 0;
            RentM14ModMinutes = 0;
            if (LobbyShop.Instance)
                LobbyShop.Instance.CalculatePriceAndAbility();
        }
        else
        {
            LobbyInventory.M14ModShop.Byed = true;
        }

        if ((RentUZIModDays - ServerDays) < 0 || ((RentUZIModDays <= ServerDays) && (RentUZIModHours * 60 + RentUZIModMinutes <= ServerHours * 60 + ServerMinutes)))
        {
            LobbyInventory.UZIModShop.Byed = false;
            LobbyInventory.UZIModShop.Selected = false;
            RentUZIModDays = 0;
            RentUZIModHours = 0;
            RentUZIModMinutes = 0;
            if (LobbyShop.Instance)
                LobbyShop.Instance.CalculatePriceAndAbility();
        }
        else
        {
            LobbyInventory.UZIModShop.Byed = true;
        }
    }
    /// <summary>
    /// The call is asynchronous: the reply arrives later in OnCloudHelloWorld. A failure only logs
    /// PlayFab's error details and leaves the previous server time in place.
    /// </summary>
    public void GetServerTime()
    {
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "helloWorld",
            FunctionParameter = "YOUR NAME",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, OnCloudHelloWorld, (PlayFabError error) =>
        {
            Debug.Log("Error Get Hello World: ");
            Debug.Log(error.ErrorDetails);
        }, null);
    }
    /// <summary>
    /// Reads messageTime, messageVer and messageURL from the cloud reply; a version different from
    /// GameInfo.VersionCode opens the outdated-version panel.
    /// </summary>
    private void OnCloudHelloWorld(ExecuteCloudScriptResult result)
    {
        PlayFab.Json.JsonObject jsonResult = (PlayFab.Json.JsonObject)result.FunctionResult;
        object messageTime;
        jsonResult.TryGetValue("messageTime", out messageTime);
        object messageVer;
        jsonResult.TryGetValue("messageVer", out messageVer);
        object messageURL;
        jsonResult.TryGetValue("messageURL", out messageURL);
        GameInfo.StoreURL = (string)messageURL;
        if ((string)messageVer != GameInfo.VersionCode.ToString())
        {
            if (PLobby.Instance)
                PLobby.Instance.OutdateVersionPanel.SetActive(true);
            Debug.Log("Version out date");
        }
        // The unboxing needs messageTime to be a double; a missing key leaves null and throws
        // here, before rents or the daily award are checked.
        double serverSeconds = (double)messageTime;

        // For example, 90061 seconds gives minute 1 (1501 % 60), hour 1 (25 % 24) and day 1, which
        // is day 1 at 01:01.
        ServerMinutes = (int)((serverSeconds / 60) % 60);
        ServerHours = (int)((serverSeconds / (60 * 60)) % 24);
        ServerDays = (int)(serverSeconds / (60 * 60 * 24));
        CheckEndRentItem();
        if (DayAward.Instance)
            DayAward.Instance.CheckDayAward(ServerDays);
    }
}
