/*
 * Checks the lobby's shop, wallet and rewards through the game host. The constructor brings each
 * test to the signed-in main menu of a new account with no coins. Earn grants experience, silver
 * and gold through the game's own PShop handlers, and Primary opens the shop on primary weapons
 * and steps through them. Prices, balances and stats are read from on-screen texts, where a null
 * Text means that text is not shown. Tests that move PlayFabCloud.ClockAhead or call Restart
 * depend on the server's clock and on the account data kept in the test's data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameHost;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The lobby's shop and rewards, from a new account that is signed in.</summary>
    public class ShopTests : Play
    {
        public ShopTests()
        {
            // Thirteen seconds pass the splash; ten more let the new account be created and signed
            // in before any shop handler is pressed.
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(10);
        }

        static LobbyShop Shop { get { return LobbyShop.Instance; } }

        /// <summary>What matches would have paid (experience gives the rank), granted through PShop as the game grants it.</summary>
        void Earn(int xp, int silver, int gold)
        {
            // Experience is written as user data first and given its own second to land, before
            // the coin grants.
            Press("PShop.AddToUserData", "Experience", xp.ToString());
            Wait(1);
            Press("PShop.AddSilverCoins", silver.ToString()); // its answer refreshes the player card, the rank with it
            Press("PShop.AddGoldCoins", gold.ToString());
            Wait(1);
        }

        static string[] Rows(string cell)
        {
            // Takes every Text named for the cell under the leaderboard container in hierarchy
            // order, so index 0 is the top row shown.
            return LeaderBoard.Instance.LeadBoardContainer.GetComponentsInChildren<Text>().Where(t => t.name == cell).Select(t => t.text).ToArray();
        }

        void Primary(string step, int times)
        {
            // Always reopens the shop on the primary list, so the steps count from its first item,
            // MP5 in the browsing test.
            Press("LobbyShop.OpenShopButton");
            Press("LobbyShop.ShowPrimaryWeapoons");
            for (int i = 0; i < times; i++) Press("LobbyShop." + step);
        }

        [Fact]
        public void BrowsingShowsEachCategorysWeaponsWithTheirStats()
        {
            Press("LobbyShop.OpenShopButton");
            Assert.True(Open("ShopPanel"));
            Press("LobbyShop.ShowPrimaryWeapoons");
            // The starter MP5 is already equipped, so it shows SELECTED, and its upgrade button
            // shows the price 300.
            Assert.Equal(new[] { "MP5", "20", "70", "9100", "30/90", "SELECTED", "300" },
                new[] { Text("NameWeapoonText"), Text("DamageText"), Text("AccuracyText"), Text("SpeedText"), Text("MagazineCapacityText"), Text("ShopSelected"), Text("UpgradeSoftButton") });
            // One step forward is AK47, which stays locked below level 5.
            Press("LobbyShop.NextItemShop");
            Assert.Equal(new[] { "AK47", "30", "UNBLOCK ON LEVEL: 05", "LOCKED" }, new[] { Text("NameWeapoonText"), Text("DamageText"), Text("InfoText"), Text("ShopLocked") });
            // Two steps back from AK47 pass MP5 and reach SVD, so stepping back from the first
            // item does not stop there.
            Press("LobbyShop.PrevItemShop");
            Press("LobbyShop.PrevItemShop");
            Assert.Equal("SVD", Text("NameWeapoonText"));
            Press("LobbyShop.ShowSecondary");
            Assert.Equal("GLOCK", Text("NameWeapoonText"));
            Press("LobbyShop.ShowMeele");
            // A melee weapon has no magazine, which is shown as "-".
            Assert.Equal(new[] { "KNIFE", "-" }, new[] { Text("NameWeapoonText"), Text("MagazineCapacityText") });
            Press("LobbyShop.ShowExplosion");
            Press("LobbyShop.NextItemShop");
            Assert.Equal(new[] { "M-79", "120", "UNBLOCK ON LEVEL: 14" }, new[] { Text("NameWeapoonText"), Text("DamageText"), Text("InfoText") });
            // Back closes one layer per press: first the buy panel, then the shop, leaving the
            // servers-or-store panel open.
            Press("PLobby.BackButtonPress");
            Assert.False(Open("ShopByPanel"));
            Press("PLobby.BackButtonPress");
            Assert.False(Open("ShopPanel"));
            Assert.True(Open("ServersOrStorePanel"));
        }

        [Fact]
        public void BuyingTheAk47ForSilverGrantsAndEquipsIt()
        {
            // 1000 experience lets the AK47 be bought, and 1500 silver covers its 1200 price: 1500
            // - 1200 = 300, shown with five digits as 00300.
            Earn(1000, 1500, 0);
            Primary("NextItemShop", 1);
            Assert.Equal("1200", Text("ByButton"));
            Press("LobbyShop.ByItem");
            Wait(1);
            Assert.Equal("00300", Text("NumSilverPlayerText"));
            // Buying also equips it in place of MP5, and the buy button disappears.
            Assert.True(LobbyInventory.AK47Shop.Byed && LobbyInventory.AK47Shop.Selected && !LobbyInventory.MP5Shop.Selected);
            Assert.Equal("SELECTED", Text("ShopSelected"));
            Assert.Null(Text("ByButton"));
        }

        [Fact]
        public void AWeaponLockedByLevelOrBeyondTheBalanceCannotBeBought()
        {
            // With no experience, the AK47 stays locked by level and no buy button is shown.
            Earn(0, 1000, 0);
            Primary("NextItemShop", 1);
            Assert.Equal("UNBLOCK ON LEVEL: 05", Text("InfoText"));
            Assert.Null(Text("ByButton"));
            // Now the level is reached, but 1000 silver is below 1200; stepping away and back
            // redraws the item with the price shown and the button not interactable.
            Earn(1000, 0, 0);
            Press("LobbyShop.NextItemShop");
            Press("LobbyShop.PrevItemShop");
            Assert.Equal("1200", Text("ByButton"));
            Assert.False(Shop.ByButton.GetComponent<Button>().interactable);
            Press("LobbyShop.ByItem"); // pressed all the same: the server refuses the payment
            Wait(1);
            Assert.Equal("Insufficient funds", Text("ErrorPanel"));
            Assert.False(LobbyInventory.AK47Shop.Byed);
            // The refused payment leaves the silver balance unchanged.
            Assert.Equal("01000", Text("NumSilverPlayerText"));
        }

        [Fact]
        public void UpgradingForSilverThenGoldRaisesTheAk47sLevelAndStats()
        {
            // The silver runs 1800 - 1200 for the weapon - 500 for the soft upgrade = 100, and the
            // gold drops from 100 to 47 after the hard upgrade.
            Earn(1000, 1800, 100);
            Primary("NextItemShop", 1);
            Press("LobbyShop.ByItem");
            Wait(1);
            // The texts show the next level and the silver and gold prices of the next upgrade.
            Assert.Equal(new[] { "Upgrade to level: 01", "500", "43" }, new[] { Text("UpgradeText"), Text("UpgradeSoftButton"), Text("UpgradeHardButton") });
            Press("LobbyShop.ByUpgrade", "Soft");
            Wait(1);
            // Each step's accuracy gain grows with the level: 72 + ceil(72 * 0.02), then 74 + ceil(74 * 0.03).
            Assert.Equal(new[] { "Upgrade to level: 02", "31", "32/96", "00100", "74", "+3" }, new[] { Text("UpgradeText"), Text("DamageText"), Text("MagazineCapacityText"), Text("NumSilverPlayerText"), Text("AccuracyText"), Text("AddAccuracyText") });
            Press("LobbyShop.ByUpgrade", "Hard");
            Wait(1);
            Assert.Equal(new[] { "Upgrade to level: 03", "32", "00047", "77" }, new[] { Text("UpgradeText"), Text("DamageText"), Text("NumGoldPlayerText"), Text("AccuracyText") });
            Assert.Equal(3, LobbyInventory.AK47Shop.Level);
        }

        [Fact]
        public void TheEquippedWeaponIsSavedForTheNextStart()
        {
            // Grants enough experience and silver for the three purchases made below.
            Earn(10000, 4100, 0);
            Primary("NextItemShop", 1);
            Press("LobbyShop.ByItem");
            Wait(1);
            // Going back to MP5 shows SELECT, because it is bought but no longer equipped.
            Press("LobbyShop.PrevItemShop");
            Assert.Equal("SELECT", Text("ShopSelect"));
            Press("LobbyShop.SelectItem");
            Wait(1);
            Assert.Equal("SELECTED", Text("ShopSelected"));
            // A bought secondary and explosive weapon are chosen in place of the starter ones.
            Press("LobbyShop.ShowSecondary");
            Press("LobbyShop.NextItemShop");
            Press("LobbyShop.ByItem");
            Press("LobbyShop.ShowExplosion");
            Press("LobbyShop.NextItemShop");
            Press("LobbyShop.ByItem");
            Wait(1);
            // The restart reads the account back from the server; the 20 seconds cover the splash
            // and the sign-in.
            Restart();
            Wait(20);
            // MP5, chosen again before the restart, stays equipped, while the bought AK47 is owned
            // but not worn.
            Assert.True(LobbyInventory.MP5Shop.Selected && LobbyInventory.AK47Shop.Byed && !LobbyInventory.AK47Shop.Selected);
            Assert.True(LobbyInventory.BerettaShop.Selected && !LobbyInventory.GlokShop.Selected);
            Assert.True(LobbyInventory.BazookaShop.Selected && !LobbyInventory.GrenadeShop.Selected);
        }

        [Fact]
        public void ARentalForGoldLastsUntilTheServersClockPassesItsEnd()
        {
            // Grants gold only, because the rental is paid in gold.
            Earn(0, 0, 100);
            // Three steps back from MP5 reach AKSU.
            Primary("PrevItemShop", 3);
            Assert.Equal("AKSU", Text("NameWeapoonText"));
            Assert.Equal("1 DAY", Text("Rent1Day"));
            Press("PShop.RentItemInGoldInLobby", "200", "AKSU", "1"); // more than the balance: refused
            Wait(1);
            Assert.False(LobbyInventory.AKSUShop.Byed);
            // One day costs 30 gold, so 100 - 30 = 70 remains.
            Press("PShop.RentItemInGoldInLobby", "30", "AKSU", "1");
            Wait(1);
            Assert.True(LobbyInventory.AKSUShop.Byed && LobbyInventory.AKSUShop.Selected);
            Assert.Equal("00070", Text("NumGoldPlayerText"));
            // The end of the rent is shown as time left, starting at 1 day, and the rent buttons
            // are hidden.
            Assert.StartsWith("END OF RENT: 1d", Text("InfoText"));
            Assert.Null(Text("Rent1Day"));
            Wait(60); // the server's time is asked again: the day has not passed
            Assert.True(LobbyInventory.AKSUShop.Byed);
            // The server's clock is moved two minutes past the rent's end; the next check, within
            // 61 seconds, ends the rent and offers the gold rental again.
            PlayFabCloud.ClockAhead = TimeSpan.FromDays(1) + TimeSpan.FromMinutes(2);
            Wait(61);
            Assert.False(LobbyInventory.AKSUShop.Byed);
            Assert.True(Shop.RentHardButton.activeSelf);
        }

        [Fact]
        public void SkinsCycleAndABoughtSkinIsWorn()
        {
            Earn(0, 0, 100);
            Press("LobbyShop.OpenShopButton");
            Press("LobbyShop.OpenSkinWindow");
            // Back from SOLDIER gives ANIME, and two steps forward from there give RANGER.
            Assert.Equal("SOLDIER", Text("PlayerSkinName"));
            Press("LobbyShop.PrevSkin");
            Assert.Equal("ANIME", Text("PlayerSkinName"));
            Press("LobbyShop.NextSkin");
            Press("LobbyShop.NextSkin");
            Assert.Equal("RANGER", Text("PlayerSkinName"));
            Assert.True(Shop.BySkinButton.activeSelf);
            // A 50-gold skin leaves 100 - 50 = 50 and swaps the buy button for the unselect
            // button.
            Press("PShop.BySkinInLobby", "50", "Ranger");
            Wait(1);
            Assert.True(Shop.UnSelectSkinButton.activeSelf && !Shop.BySkinButton.activeSelf);
            Assert.Equal("00050", Text("NumGoldPlayerText"));
            Press("LobbyShop.CloseSkinWindow");
            // Closing the window puts the worn skin's material on the menu model.
            Assert.Equal("TerrorRanger", Shop.MainMenuSkin.sharedMaterial.name);
            Restart();
            Wait(20);
            // After the restart, the worn skin is read back into GameInfo.MySkin.
            Assert.Equal(PlayerSkin.Ranger, GameInfo.MySkin);
        }

        [Fact]
        public void AGoldPackIsNotCreditedUnpaidNorWithARefusedReceipt()
        {
            // Without the store paying, the 66-coin pack credits nothing.
            Press("PShop.By66Coins");
            Wait(1);
            Assert.Equal("00000", Text("NumGoldPlayerText"));
            // The store now pays, but the receipt is refused, so an error shows and no gold is
            // credited; the flag is reset in finally so the store does not pay in later tests.
            StoreTestMode.Pays = true;
            try
            {
                Press("PShop.By170Coins");
                Wait(1);
            }
            finally { StoreTestMode.Pays = false; }
            Assert.StartsWith("Error tranzaction", Text("ErrorPanel"));
            Assert.Equal(0, LobbyInventory.GoldCoins);
        }

        [Fact]
        public void ARewardedVideoPaysFiveGoldOnceItsCooldownIsOver()
        {
            // The first press falls inside the video's cooldown and pays nothing.
            Press("LobbyShop.WatchRewardVideo");
            Wait(1);
            Assert.Equal("00000", Text("NumGoldPlayerText"));
            // After 61 seconds, the timer text shows the video is ready.
            Wait(61);
            Assert.Equal("Take!", Text("RewardedVideoAvalTimer"));
            Press("LobbyShop.WatchRewardVideo");
            // Half a second lets the +5 appear before the cooldown text takes over again.
            Wait(0.5f);
            Assert.Equal("+5", Text("GoldRevenueGO"));
            Assert.Equal("00005", Text("NumGoldPlayerText"));
            Assert.StartsWith("VIDEO AVAILABLE IN", Text("RewardedVideoInactive"));
        }

        [Fact]
        public void TheDailyAwardIsOfferedOncePerServerDayAndGrantsItsDaysItem()
        {
            // A new account is offered day 1, a gold coin, and the award window stands at scale 1.
            Assert.Equal(new[] { "1 DAY REWARD", "1 Gold Coins" }, new[] { Text("DayAwardText"), Text("NameAwardText") });
            Assert.Equal(1f, Host.Find("DayAward").transform.parent.localScale.x);
            Press("DayAward.CollectAward");
            Wait(1);
            Assert.Equal("00001", Text("NumGoldPlayerText"));
            Restart();
            Wait(20);
            // On the same server day after a restart, the window is hidden at scale 0.
            Assert.Equal(0f, Host.Find("DayAward").transform.parent.localScale.x);
            for (int day = 2; day <= 7; day++) // gold, a day's AKSU, gold, a day's MP5 Mod, gold, the shotgun
            {
                // Each pass moves the server's clock one more day, and 61 seconds let the lobby
                // ask for the time again.
                PlayFabCloud.ClockAhead = TimeSpan.FromDays(day - 1);
                Wait(61);
                Assert.Equal(day + " DAY REWARD", Text("DayAwardText"));
                Press("DayAward.CollectAward");
                Wait(1);
                if (day == 3) Assert.True(LobbyInventory.AKSUShop.Byed);
            }
            // Day 1's coin plus the gold days in the loop come to 10.
            Assert.Equal("00010", Text("NumGoldPlayerText"));
            Assert.True(LobbyInventory.ShotgunShop.Byed);
        }

        [Fact]
        public void TheOfferWallPaysTheCoinsOfItsOffer()
        {
            // Starting the offer wall pays its offer's 20 gold within half a second.
            Press("FiberLobby.InitFiber");
            Wait(0.5f);
            Assert.Equal("+20", Text("GoldRevenueGO"));
            Assert.Equal("00020", Text("NumGoldPlayerText"));
        }

        [Fact]
        public void FollowingAndFeedbackPayOnce()
        {
            Press("PLobby.FollowSocial", "https://social.example/game");
            Wait(1);
            // The second follow pays nothing, so the gold stays at 5; feedback then adds 10 for
            // 15.
            Press("PLobby.FollowSocial", "https://social.example/game");
            Wait(1);
            Assert.Equal("00005", Text("NumGoldPlayerText"));
            Press("PLobby.GiveFeedback");
            Wait(1);
            Assert.Equal("00015", Text("NumGoldPlayerText"));
        }

        [Fact]
        public void AnOutdatedVersionShowsThePanelAndUpdateOpensTheStore()
        {
            Assert.False(Open("OutdateVersionPanel"));
            // A title version of 2 makes the lobby's next check, within 61 seconds, show the
            // outdated panel.
            PlayFabCloud.SetTitleData("Version", "2");
            Wait(61);
            Assert.True(Open("OutdateVersionPanel"));
            Assert.StartsWith("Update Needed.", Text("InvalidVersionText"));
            var log = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured to read the store link the update opens; the old writer
            // is put back in finally so a failing press cannot leave the console redirected.
            Console.SetOut(log);
            try { Press("PLobby.UpdateGame"); }
            finally { Console.SetOut(console); }
            Assert.Contains("OpenURL: market://details?id=" + Application.identifier, log.ToString());
        }

        [Fact]
        public void TheLeaderboardPagesByTwentyAndFindsTheOwnRank()
        {
            Restart(); // the title's other players join before the player signs in again
            for (int i = 1; i <= 25; i++)
            {
                string name = "rival" + i;
                // Twenty-five rivals get 1 to 25 kills, so the player, who has none, ranks last at
                // 26.
                PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Username = name, Password = "secret1", RequireBothUsernameAndEmail = false }, null, null);
                PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = name }, null, null);
                PlayFabClientAPI.UpdateUserStatistics(new UpdateUserStatisticsRequest { UserStatistics = new Dictionary<string, int> { { "KillsTotal", i } } }, null, null);
            }
            Wait(20);
            Press("LeaderBoard.OpenLeaderBoard");
            Wait(1);
            // Pages hold 20 rows, and the top row is rival25 with 25 kills.
            Assert.Equal(new[] { "YOUR RANK: 26", "1 - 20" }, new[] { Text("PosText"), Text("NumRooms") });
            Assert.Equal(20, Rows("RowName").Length);
            Assert.Equal(new[] { "rival25", "25" }, new[] { Rows("RowName")[0], Rows("RowKills")[0] });
            Press("SwitchLeaderBoard.SwitchRoomIncrease");
            Wait(1);
            Assert.Equal("21 - 40", Text("NumRooms"));
            // The second page holds ranks 21 to 26: rivals 5 down to 1, then the player.
            Assert.Equal(new[] { "rival5", "rival4", "rival3", "rival2", "rival1", GameInfo.PlayerName }, Rows("RowName"));
            Press("LeaderBoard.ShowPlayerPos");
            Wait(1);
            // Showing the player's own position lists a single row, rank 26.
            Assert.Equal(new[] { "26" }, Rows("RowPosition"));
            Press("PLobby.BackButtonPress");
            Assert.False(Open("LeadBoardWindow"));
        }
    }
}
