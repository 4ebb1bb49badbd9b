using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Scene 0's shop and rewards: what their referenced objects hold.</summary>
        static void ShopParts()
        {
            Part<LobbyShop>("RewarderVideoAvalCoin", typeof(Button), typeof(Animator));
            // The buy, upgrade and rent buttons carry their price as their label; the pop-up its "+N".
            foreach (string button in new[] { "ByButton", "UpgradeHardButton", "UpgradeSoftButton", "RentHardButton" })
                Part<LobbyShop>(button, typeof(Button), typeof(Text));
            Part<LobbyShop>("GoldRevenueGO", typeof(Text));
            // The weapon's stats and buttons sit on the buy panel, the upgrade offer on its panel, the skin's on the skin window.
            LobbyShop shop = Get<LobbyShop>();
            Into(shop.ShopByPanel, "NameWeapoonText", "MagazineCapacityText", "DamageText", "AccuracyText", "SpeedText", "InfoText",
                "ByButton", "LockButton", "SelectButton", "UnSelectButton", "RentHardButton", "Rent1DayT", "Rent5DaysT", "Rent14DaysT");
            Into(shop.ShopUpgradePanel, "UpgradeText", "AddDamageText", "AddAccuracyText", "AddSpeedText", "AddMagazineText", "UpgradeHardButton", "UpgradeSoftButton");
            Into(shop.PlayerSkinPanel, "PlayerSkinName", "BySkinButton", "SelectSkinButton", "UnSelectSkinButton");
            // The menu's shop labels are the captions of the buttons and day toggles they name.
            string[][] labels = { new[] { "ShopSelect", "SelectButton" }, new[] { "ShopSelected", "UnSelectButton" }, new[] { "ShopLocked", "LockButton" },
                new[] { "Rent1Day", "Rent1DayT" }, new[] { "Rent5Days", "Rent5DaysT" }, new[] { "Rent14Days", "Rent14DaysT" } };
            foreach (string[] l in labels)
                Part<MenuLang>(l[0]).transform.SetParent(Part<LobbyShop>(l[1]).transform, false);
            AwardCalendar();
            // The outdated-version panel shows its notice; the skins are the teams' blank materials, one per skin.
            Part<MenuLang>("InvalidVersionText").transform.SetParent(Part<PLobby>("OutdateVersionPanel").transform, false);
            GameInfo info = Get<GameInfo>();
            info.TerrorSkins = Skins("Terror");
            info.ContraSkins = Skins("Contra");
            // The leaderboard's row (position, name, kills on the row's first child) and its page switch.
            LeaderBoard board = Get<LeaderBoard>();
            GameObject row = EngineHost.Prefab("LeadBoardRow");
            var cells = new GameObject("Cells");
            cells.transform.SetParent(row.transform, false);
            foreach (string cell in new[] { "RowPosition", "RowName", "RowKills" })
                new GameObject(cell, typeof(Text)).transform.SetParent(cells.transform, false);
            board.LeadBoardPrefab = row;
            board.SwitchLBPrefab = Pager<SwitchLeaderBoard>("SwitchLB");
        }

        static void Into(GameObject panel, params string[] fields)
        {
            foreach (string field in fields) Part<LobbyShop>(field).transform.SetParent(panel.transform, false);
        }

        static Material[] Skins(string team)
        {
            return Array.ConvertAll(Enum.GetNames(typeof(PlayerSkin)), skin => new Material((Shader)null) { name = team + skin });
        }

        /// <summary>
        /// The daily award's two rows of seven days: each day's cell (a DayAwardItem with its picture
        /// and label) sits in a frame that turns green on its day. The awards are the kinds
        /// DayAward.CollectAward pays: gold, a one-day rental, the shotgun and the Ranger skin.
        /// </summary>
        static void AwardCalendar()
        {
            string[] names = { "Gold Coins", "Gold Coins", "AKSU", "Gold Coins", "MP5Mod", "Gold Coins", "Shotgun",
                "Gold Coins", "SWD", "Gold Coins", "Gold Coins", "AKSU", "Gold Coins", "Skin Ranger" };
            int[] counts = { 1, 2, 1, 3, 1, 4, 1, 5, 1, 6, 7, 1, 8, 1 };
            for (int day = 0; day < 14; day++)
            {
                GameObject row = Part<DayAward>(day < 7 ? "Award7DayContainer" : "Award14DayContainer");
                var frame = new GameObject("Day" + (day + 1), typeof(Image));
                frame.transform.SetParent(row.transform, false);
                var cell = new GameObject("Award", typeof(Image));
                cell.transform.SetParent(frame.transform, false);
                new GameObject("AwardLabel", typeof(Text)).transform.SetParent(cell.transform, false);
                DayAwardItem item = cell.AddComponent<DayAwardItem>();
                item.Name = names[day];
                item.Count = counts[day];
                item.CaptionEN = item.CaptionRU = item.CaptionUA = "";
            }
        }
    }
}
