using System;
using GameHost;
using PlayFab;
using Xunit;
using Xunit.Abstractions;

namespace GameTests
{
    public class ScratchShop : Play
    {
        readonly ITestOutputHelper o;
        public ScratchShop(ITestOutputHelper o) { this.o = o; Wait(13); Press("PLobby.ChooseLang", "EN"); Press("LogIn.LoginToGame"); Wait(10); }

        [Fact]
        public void Video()
        {
            Press("LobbyShop.WatchRewardVideo");
            Wait(1);
            Wait(61);
            o.WriteLine("timer " + LobbyShop.Instance.TimerRewardVideo + " " + LobbyShop.Instance.RewardedVideoAvalTimer.text + " " + LobbyShop.Instance.RewardedVideoAvalTimer.gameObject.activeInHierarchy);
            foreach (string t in Host.Texts("Video")) o.WriteLine(t);
        }

        [Fact]
        public void Board()
        {
            o.WriteLine("timer " + LobbyShop.Instance.TimerRewardVideo + " t " + UnityEngine.Time.time);
            Wait(61);
            o.WriteLine("timer " + LobbyShop.Instance.TimerRewardVideo + " t " + UnityEngine.Time.time);
            Restart();
            for (int i = 1; i <= 25; i++)
            {
                string name = "rival" + i;
                PlayFabClientAPI.RegisterPlayFabUser(new PlayFab.ClientModels.RegisterPlayFabUserRequest { Username = name, Password = "secret1", RequireBothUsernameAndEmail = false }, null, null);
                PlayFabClientAPI.UpdateUserTitleDisplayName(new PlayFab.ClientModels.UpdateUserTitleDisplayNameRequest { DisplayName = name }, null, null);
                PlayFabClientAPI.UpdateUserStatistics(new PlayFab.ClientModels.UpdateUserStatisticsRequest { UserStatistics = new System.Collections.Generic.Dictionary<string, int> { { "KillsTotal", i } } }, null, null);
                UnityEngine.EngineHost.RunFrames(3);
            }
            var log = new System.IO.StringWriter(); var c = Console.Out; Console.SetOut(log);
            Wait(20);
            Press("LeaderBoard.OpenLeaderBoard");
            Wait(1);
            Console.SetOut(c);
            o.WriteLine(log.ToString());
            foreach (string t in Host.Texts("Pos")) o.WriteLine(t);
            o.WriteLine(GameInfo.PlayerName);
            PlayFabClientAPI.GetLeaderboardAroundCurrentUser(new PlayFab.ClientModels.GetLeaderboardAroundCurrentUserRequest { StatisticName = "KillsTotal", MaxResultsCount = 2 }, r => { foreach (var e in r.Leaderboard) o.WriteLine("entry " + e.DisplayName + " " + e.Position); }, e => o.WriteLine("err " + e.ErrorMessage));
            UnityEngine.EngineHost.Frame();
            o.WriteLine("postext [" + LeaderBoard.Instance.PosText.text + "] " + LeaderBoard.Instance.PosText.gameObject.activeInHierarchy + " " + LeaderBoard.Instance.PosText.name);
            return;
            o.WriteLine(System.IO.File.ReadAllText(System.IO.Path.Combine(Data, "playfab-cloud.json")).Replace("\n", " ").Replace("  ", ""));
        }

        [Fact]
        public void Rent()
        {
            Press("PShop.AddGoldCoins", "100"); Wait(1);
            Press("PShop.RentItemInGoldInLobby", "30", "AKSU", "1");
            Wait(1);
            o.WriteLine("days " + PRent.RentAKSUDays + " h " + PRent.RentAKSUHours + " m " + PRent.RentAKSUMinutes + " sec " + PRent.RentSeconds);
            Wait(60);
            o.WriteLine("days " + PRent.RentAKSUDays + " byed " + LobbyInventory.AKSUShop.Byed + " sec " + PRent.RentSeconds);
            PlayFabCloud.ClockAhead = TimeSpan.FromDays(1) + TimeSpan.FromMinutes(2);
            Wait(60);
            o.WriteLine("days " + PRent.RentAKSUDays + " byed " + LobbyInventory.AKSUShop.Byed + " sec " + PRent.RentSeconds);
            foreach (string t in Host.Texts("Video")) o.WriteLine(t);
            foreach (string t in Host.Texts("Pos")) o.WriteLine(t);
            o.WriteLine(GameInfo.PlayerName + " timer " + LobbyShop.Instance.TimerRewardVideo);
        }
    }
}
