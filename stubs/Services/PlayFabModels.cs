// Stand-in for the PlayFab client SDK's models: the requests, results and error the game's calls use.
using System;
using System.Collections.Generic;
using System.Text;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    /// <summary>
    /// These members take values from zero in declaration order. The PlayFab SDK gives each code a
    /// fixed number (InvalidParams is 1000 there), so casting a code here to int does not give the
    /// service's number.
    /// </summary>
    public enum PlayFabErrorCode
    {
        InvalidParams, AccountNotFound, InvalidUsernameOrPassword, UsernameNotAvailable, NameNotAvailable,
        AccountAlreadyLinked, NotAuthenticated, InsufficientFunds, InvalidVirtualCurrency, ContentNotFound,
        CloudScriptNotFound, InvalidReceipt, EmailAddressNotAvailable
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;

        public string GenerateErrorReport()
        {
            var sb = new StringBuilder(ErrorMessage);
            if (ErrorDetails != null)
                foreach (var pair in ErrorDetails)
                    foreach (var line in pair.Value)
                        sb.Append('\n').Append(pair.Key).Append(": ").Append(line);
            return sb.ToString();
        }
    }
}

namespace PlayFab.Json
{
    public class JsonObject : Dictionary<string, object> { }
}

namespace PlayFab.ClientModels
{
    public class RegisterPlayFabUserRequest
    {
        public string TitleId, Username, Email, Password;
        public bool? RequireBothUsernameAndEmail;
    }
    public class RegisterPlayFabUserResult { public string PlayFabId, Username; }

    public class LoginWithPlayFabRequest { public string TitleId, Username, Password; }
    public class LoginResult { public string PlayFabId; }

    public class AddUsernamePasswordRequest { public string Username, Email, Password; }
    public class AddUsernamePasswordResult { public string Username; }

    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { public string DisplayName; }

    public class GetUserCombinedInfoRequest
    {
        public string PlayFabId, Username;
        public bool GetVirtualCurrency;
    }
    public class GetUserCombinedInfoResult { public Dictionary<string, int> VirtualCurrency; }

    public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class SubtractUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class ModifyUserVirtualCurrencyResult { public int Balance; }

    public class GetUserStatisticsRequest { }
    public class GetUserStatisticsResult { public Dictionary<string, int> UserStatistics; }
    public class UpdateUserStatisticsRequest { public Dictionary<string, int> UserStatistics; }
    public class UpdateUserStatisticsResult { }

    public class GetTitleDataRequest { }
    public class GetTitleDataResult { public Dictionary<string, string> Data; }

    public class GetContentDownloadUrlRequest { public string Key; }
    public class GetContentDownloadUrlResult { public string URL; }

    public class GetLeaderboardRequest { public string StatisticName; public int StartPosition; public int? MaxResultsCount; }
    public class GetLeaderboardAroundCurrentUserRequest { public string StatisticName; public int? MaxResultsCount; }
    public class PlayerLeaderboardEntry { public string PlayFabId, DisplayName; public int StatValue, Position; }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
    public class GetLeaderboardAroundCurrentUserResult { public List<PlayerLeaderboardEntry> Leaderboard; }

    public class ExecuteCloudScriptRequest
    {
        public string FunctionName;
        public object FunctionParameter;
        public bool? GeneratePlayStreamEvent;
    }
    public class ExecuteCloudScriptResult { public object FunctionResult; }

    public class ValidateGooglePlayPurchaseRequest { public string ReceiptJson, Signature; }
    public class ValidateGooglePlayPurchaseResult { }
}
