/*
 * Runs the daily login reward popup over a two-row grid of 14 reward cells. CheckDayAward opens
 * the popup only when the given day is later than the last collected day in GameInfo.DayAward, the
 * login panel is gone, user info has loaded and NumDayAward is 14 or less. It then passes the
 * matching day to FillAward, which marks earlier cells as collected, highlights today's cell and
 * clones it into TodayAwardItemContainer. CollectAward reads that clone's Name to grant the
 * reward, destroys the clone, stores the day and advances NumDayAward. FillAward must run before
 * CollectAward, because it creates the clone and sets DayAwardTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayAward : MonoBehaviour {

    public static DayAward Instance { get; private set; }
    /// <summary>
    /// Filled in Start from the children in hierarchy order, so index 0 is day 1. FillAward reaches
    /// index 6 for day 7, so the row needs at least 7 cells.
    /// </summary>
    private DayAwardItem[] Awards7Days;
    /// <summary>
    /// Index 0 is day 8, and day 14 reads index 6, so this row also needs at least 7 cells.
    /// </summary>
    private DayAwardItem[] Awards14Days;
    public GameObject Award7DayContainer;
    public GameObject Award14DayContainer;
    public GameObject TodayAwardItemContainer;
    public Text DayAwardText;
    public Text NameAwardText;
    /// <summary>
    /// Swapped onto the Image of every cell whose day has already been collected.
    /// </summary>
    public Sprite CollectedItems;
    /// <summary>
    /// Holds the day passed to the CheckDayAward call that opened the popup. CollectAward later
    /// saves it as the last collected day.
    /// </summary>
    public int DayAwardTime;

	void Start () {
        Instance= this;
        // Starts hidden. CheckDayAward treats a parent scale x of 0 as "popup not open".
        Hide();
        Awards7Days = Award7DayContainer.GetComponentsInChildren<DayAwardItem>();
        Awards14Days = Award14DayContainer.GetComponentsInChildren<DayAwardItem>();
	}
    public void Show()
    {
        // Visibility is switched by scale rather than SetActive, so the object keeps running and
        // its scale doubles as the open flag.
        transform.parent.localScale = new Vector3(1f, 1f, 1f);
    }
    public void Hide()
    {
        transform.parent.localScale = new Vector3(0f, 0f, 0f);
    }

    public void CollectAward()
    {
        // A counter of 0 was shown as day 1, so it jumps straight to 2. Values up to 14 step by
        // one, so collecting day 14 leaves 15, which CheckDayAward treats as finished.
        if(GameInfo.NumDayAward == 0){
            GameInfo.NumDayAward = 2;
        }else if(GameInfo.NumDayAward <= 14){
            GameInfo.NumDayAward++;
        }
        // The reward is chosen by the Name string of the clone. A name that matches no branch
        // grants nothing, but the day is still used up below.
        if (TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Name == "Gold Coins")
        {
            PShop.Instance.AddGoldCoins(TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Count);
            LobbyShop.Instance.GoldRevenueGO.SetActive(true);
            LobbyShop.Instance.RemoveGoldRevenue();
            // Shows the gold indicator with the amount, for example "+50".
            LobbyShop.Instance.GoldRevenueGO.GetComponentInChildren<Text>().text = "+"+TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Count.ToString();
        }
        else if (TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Name == "AKSU"){
            PShop.Instance.RentItemInGoldInLobby(0, ShopItem.AKSU, 1);
        }else if (TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Name == "MP5Mod"){
            PShop.Instance.RentItemInGoldInLobby(0, ShopItem.MP5Mod, 1);
        }else if (TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Name == "SWD"){
            PShop.Instance.RentItemInGoldInLobby(0, ShopItem.SWD, 1);
        }else if (TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Name == "Shotgun"){
            LobbyShop.Instance.ByItemItself(ShopItem.Shotgun);
        }else if (TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Name == "Skin Ranger"){
            LobbyShop.Instance.BySkinItself(PlayerSkin.Ranger);
            // Applies the skin just granted.
            LobbyShop.Instance.ApplyGameSkin();
        }
        // Removes the clone so that the next FillAward's GetComponentInChildren lookup finds the
        // new one.
        Destroy(TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().gameObject);
        Hide();
        // Saving the day makes the "day - DayAward > 0" test block another popup until a later day
        // arrives.
        GameInfo.DayAward = DayAwardTime;
        Debug.Log("Day award: " + GameInfo.DayAward);
        // Persists the updated counters through the login component's coroutine.
        StartCoroutine(LogIn.Instance.SetOptionsData());
    }

    public void CheckDayAward(int day) { 
        // Once day 14 is collected the counter is 15, so no more popups appear.
        if(GameInfo.NumDayAward > 14){
            return;
        }
        if (LogoPanel.Instance || !LogIn.Instance.GetUserInfoFlag)
            return;
        // Only a strictly later day qualifies. With DayAward 5, a day of 5 shows nothing and a day
        // of 6 opens the popup.
        if (day - GameInfo.DayAward > 0)
        {
            // Skips the call while the popup is already open, so a second clone is never made.
            if (transform.parent.localScale.x == 0)
            {
                if(PLobby.Instance){
                    // Calls the lobby back action twice before the popup opens.
                    PLobby.Instance.BackButtonPress();
                    PLobby.Instance.BackButtonPress();
                }
                DayAwardTime = day;
                // Counters 2 to 14 map to the same day number, and any value of 1 or less,
                // including the initial 0, shows day 1.
                if (GameInfo.NumDayAward == 14)
                {
                    Debug.Log("14 Day award");
                    FillAward(14);
                }
                else if (GameInfo.NumDayAward == 13)
                {
                    Debug.Log("13 Day award");
                    FillAward(13);
                }
                else if (GameInfo.NumDayAward == 12)
                {
                    Debug.Log("12 Day award");
                    FillAward(12);
                }
                else if (GameInfo.NumDayAward == 11)
                {
                    Debug.Log("11 Day award");
                    FillAward(11);
                }
                else if (GameInfo.NumDayAward == 10)
                {
                    Debug.Log("10 Day award");
                    FillAward(10);
                }
                else if (GameInfo.NumDayAward == 9)
                {
                    Debug.Log("9 Day award");
                    FillAward(9);
                }
                else if (GameInfo.NumDayAward == 8)
                {
                    Debug.Log("8 Day award");
                    FillAward(8);
                }else if (GameInfo.NumDayAward == 7)
                {
                    Debug.Log("7 Day award");
                    FillAward(7);
                }
                else if (GameInfo.NumDayAward == 6)
                {
                    Debug.Log("6 Day award");
                    FillAward(6);
                }
                else if (GameInfo.NumDayAward == 5)
                {
                    Debug.Log("5 Day award");
                    FillAward(5);
                }
                else if (GameInfo.NumDayAward == 4)
                {
                    Debug.Log("4 Day award");
                    FillAward(4);
                }
                else if (GameInfo.NumDayAward == 3)
                {
                    Debug.Log("3 Day award");
                    FillAward(3);
                }
                else if (GameInfo.NumDayAward == 2)
                {
                    Debug.Log("2 Day award");
                    FillAward(2);
                }
                else if (GameInfo.NumDayAward <= 1)
                {
                    Debug.Log("1 Day award");
                    FillAward(1);
                }
            }
        }
    }

    /// <summary>
    /// Days 1 to 7 use the first row and days 8 to 14 the second. Earlier days are marked as
    /// collected and today's cell is highlighted green. For example, day 10 marks all of row one
    /// plus second-row cells 0 and 1, then clones cell 2.
    /// </summary>
    public void FillAward(int day) {
        Show();
        GameObject NewAward;
        // The second row is indexed from 0 for day 8, so day minus 8 is today's cell.
        if (day > 7)
        {
            foreach (DayAwardItem item in Awards7Days)
            {
                // Cells with a 3D model had their Image disabled by DayAwardItem.Start. Hiding the
                // model and re-enabling the Image lets the collected sprite show.
                if (item.Model)
                {
                    item.Model.gameObject.SetActive(false);
                    item.gameObject.GetComponent<Image>().enabled = true;
                }
                item.gameObject.GetComponent<Image>().sprite = CollectedItems;
                item.gameObject.GetComponentInChildren<Text>().text = string.Empty;
            }
            // For day 8 no second-row cell is earlier, so the loop is skipped.
            if ((day - 8) > 0)
            {
                for (int i = 0; i <= (day - 9); i++)
                {
                    if (Awards14Days[i].Model)
                    {
                        Awards14Days[i].Model.gameObject.SetActive(false);
                        Awards14Days[i].gameObject.GetComponent<Image>().enabled = true;
                    }   
                    Awards14Days[i].gameObject.GetComponent<Image>().sprite = CollectedItems;
                    Awards14Days[i].gameObject.GetComponentInChildren<Text>().text = string.Empty;
                }
            }
            // The clone copies the cell's DayAwardItem fields, so Name, Count and captions travel
            // with it for CollectAward.
            NewAward = Instantiate(Awards14Days[day - 8].gameObject) as GameObject;
            // The green highlight goes on the cell's parent Image, not on the cell itself.
            Awards14Days[day - 8].gameObject.transform.parent.gameObject.GetComponent<Image>().color = Color.green;
        }else{
            // Day 1 has no earlier cells to mark.
            if ((day - 1) > 0)
            {
                for (int i = 0; i <= day - 2; i++)
                {
                    if (Awards7Days[i].Model)
                    {
                        Awards7Days[i].Model.gameObject.SetActive(false);
                        Awards7Days[i].gameObject.GetComponent<Image>().enabled = true;
                    }
                    Awards7Days[i].gameObject.GetComponent<Image>().sprite = CollectedItems;
                    Awards7Days[i].gameObject.GetComponentInChildren<Text>().text = string.Empty;
                }
            }
            NewAward = Instantiate(Awards7Days[day - 1].gameObject) as GameObject;
            Awards7Days[day-1].transform.parent.gameObject.gameObject.GetComponent<Image>().color = Color.green;
        }
        // Passing false keeps the clone's local layout values under its new parent instead of its
        // world position.
        NewAward.transform.SetParent(TodayAwardItemContainer.transform, false);
        if (TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Model)
        {
            // Enlarges the clone's 3D model so it shows at a larger size in the today slot.
            TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Model.transform.localScale = new Vector3(120f, 120f, 120f);
        }
        // The day title uses a localized suffix for RU and UA, and English otherwise.
        if (GameInfo.Lang == "RU")
        {
            DayAwardText.text = day.ToString() + MenuLang.NumDailyBonusRU;
        }
        else if (GameInfo.Lang == "UA")
        {
            DayAwardText.text = day.ToString() + MenuLang.NumDailyBonusUA;
        }
        else
        {
            DayAwardText.text = day.ToString() + " DAY REWARD";
        }
        // Caption fallback order: the RU or UA caption if it is not empty, then the English
        // caption, then Count and Name. For example, Count 50 and Name "Gold Coins" give "50 Gold
        // Coins".
        if (GameInfo.Lang == "RU" && TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().CaptionRU != string.Empty)
        {
            NameAwardText.text = TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().CaptionRU;
        }
        else if (GameInfo.Lang == "UA" && TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().CaptionUA != string.Empty)
        {
            NameAwardText.text = TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().CaptionUA;
        }
        else if (TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().CaptionEN != string.Empty)
        {
            NameAwardText.text = TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().CaptionEN;
        }
        else
        {
            NameAwardText.text = TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Count + " " + TodayAwardItemContainer.GetComponentInChildren<DayAwardItem>().Name;
        }
        
        Debug.Log("Today Award item: ");

    }
    
}
