// Stand-in for the PlayFab client API: an in-process title (accounts, currencies GL/SL, statistics, title data,
// leaderboards, CloudScript) kept in playfab-cloud.json under the data folder; every answer arrives on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;

namespace PlayFab
{
    /// <summary>The title's server side as this process sees it. Reset and SetTitleData are test hooks.</summary>
    public static class PlayFabCloud
    {
        internal class Account
        {
            public string PlayFabId { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public string Email { get; set; }
            public string DisplayName { get; set; }
            public Dictionary<string, int> Currency { get; set; } = new Dictionary<string, int> { { "GL", 0 }, { "SL", 0 } };
            public Dictionary<string, int> Statistics { get; set; } = new Dictionary<string, int>();
        }

        internal class State
        {
            public List<Account> Accounts { get; set; } = new List<Account>();
            // "Maps": comma-separated user maps (none uploaded); "Version"/"StoreURL": read by the helloWorld function.
            public Dictionary<string, string> TitleData { get; set; } = new Dictionary<string, string>
            {
                { "Maps", "" }, { "Version", "1" }, { "StoreURL", "market://details?id=" + Application.identifier }
            };
        }

        static State state;
        static string statePath;
        internal static Account Session;

        static string FilePath { get { return Path.GetFullPath(Path.Combine(EngineHost.DataPath ?? ".", "playfab-cloud.json")); } }

        /// <summary>The stored title; loaded again (and the session dropped) when the data folder changes.</summary>
        internal static State Data
        {
            get
            {
                if (state == null || statePath != FilePath)
                {
                    statePath = FilePath;
                    Session = null;
                    state = File.Exists(statePath) ? JsonSerializer.Deserialize<State>(File.ReadAllText(statePath)) : new State();
                }
                return state;
            }
        }

        internal static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(statePath));
            File.WriteAllText(statePath, JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>As a process restart: nobody is signed in and the file is read again on the next call.</summary>
        public static void Reset()
        {
            state = null;
            Session = null;
            ClockAhead = TimeSpan.Zero;
        }

        /// <summary>Test hook: how far the title's clock (CloudScript's server time) runs ahead of the real one.</summary>
        public static TimeSpan ClockAhead;

        public static void SetTitleData(string key, string value)
        {
            Data.TitleData[key] = value;
            Save();
        }
    }

    public static class PlayFabClientAPI
    {
        class Refusal : Exception
        {
            public readonly PlayFabErrorCode Code;
            public readonly Dictionary<string, List<string>> Details;
            public Refusal(PlayFabErrorCode code, string message, string field = null, string detail = null) : base(message)
            {
                Code = code;
                if (field != null)
                    Details = new Dictionary<string, List<string>> { { field, new List<string> { detail } } };
            }
        }

        static Refusal Invalid(string field, string detail)
        {
            return new Refusal(PlayFabErrorCode.InvalidParams, "Invalid input parameters", field, detail);
        }

        static void Length(string field, string value, int min, int max)
        {
            if (value == null || value.Length < min || value.Length > max)
                throw Invalid(field, "The field " + field + " must be a string with a minimum length of " + min + " and a maximum length of " + max + ".");
        }

        static void CheckCredentials(string username, string password)
        {
            Length("Username", username, 3, 20);
            if (!username.All(c => c < 128 && char.IsLetterOrDigit(c)))
                throw Invalid("Username", "The field Username may hold only latin letters and digits.");
            Length("Password", password, 6, 100);
        }

        static void CheckEmail(string email)
        {
            if (email == null || email.IndexOf('@') <= 0)
                throw Invalid("Email", "The field Email must hold an email address.");
        }

        static PlayFabCloud.Account Find(string username)
        {
            return username == null ? null : PlayFabCloud.Data.Accounts.FirstOrDefault(a => string.Equals(a.Username, username, StringComparison.OrdinalIgnoreCase));
        }

        static void TakeUsername(string username)
        {
            if (Find(username) != null)
                throw new Refusal(PlayFabErrorCode.UsernameNotAvailable, "UsernameNotAvailable", "Username", "User name already exists.");
        }

        /// <summary>Works out the answer next frame (as the server would) and calls back with the result or the error.</summary>
        static void Answer<T>(bool needsLogin, Func<PlayFabCloud.Account, T> work, Action<T> resultCallback, Action<PlayFabError> errorCallback)
        {
            // The caller's customData is dropped by every method here, so results and errors never
            // carry it; the real SDK copies it onto the CustomData of both the result and the
            // error.
            EngineHost.Post(() =>
            {
                T result = default(T);
                PlayFabError error = null;
                try
                {
                    var loaded = PlayFabCloud.Data; // (re)loads the title first: a new data folder drops the session
                    if (needsLogin && PlayFabCloud.Session == null)
                        throw new Refusal(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
                    result = work(PlayFabCloud.Session);
                }
                catch (Refusal r)
                {
                    error = new PlayFabError { Error = r.Code, ErrorMessage = r.Message, ErrorDetails = r.Details };
                }
                if (error == null) { if (resultCallback != null) resultCallback(result); }
                else if (errorCallback != null) errorCallback(error);
                else Debug.LogError(error.GenerateErrorReport());
            });
        }

        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(false, _ =>
            {
                CheckCredentials(request.Username, request.Password);
                if (request.RequireBothUsernameAndEmail != false || request.Email != null)
                    CheckEmail(request.Email);
                TakeUsername(request.Username);
                var a = new PlayFabCloud.Account
                {
                    PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant(),
                    Username = request.Username, Password = request.Password, Email = request.Email
                };
                PlayFabCloud.Data.Accounts.Add(a);
                PlayFabCloud.Save();
                PlayFabCloud.Session = a;
                // Only PlayFabId and Username are filled in, whereas the real result also carries
                // a SessionTicket; here the signed-in account is kept in PlayFabCloud.Session
                // instead.
                return new RegisterPlayFabUserResult { PlayFabId = a.PlayFabId, Username = a.Username };
            }, resultCallback, errorCallback);
        }

        public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(false, _ =>
            {
                var a = Find(request.Username);
                if (a == null)
                    throw new Refusal(PlayFabErrorCode.AccountNotFound, "User not found");
                if (a.Password != request.Password)
                    throw new Refusal(PlayFabErrorCode.InvalidUsernameOrPassword, "Invalid username or password");
                PlayFabCloud.Session = a;
                // Only PlayFabId is set, while the real LoginResult also carries a SessionTicket;
                // later calls here find the account through PlayFabCloud.Session.
                return new LoginResult { PlayFabId = a.PlayFabId };
            }, resultCallback, errorCallback);
        }

        public static void AddUsernamePassword(AddUsernamePasswordRequest request, Action<AddUsernamePasswordResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me =>
            {
                CheckCredentials(request.Username, request.Password);
                CheckEmail(request.Email);
                // An account that has a username may only send that username again: its password and email are replaced.
                if (me.Username != null && !string.Equals(me.Username, request.Username, StringComparison.OrdinalIgnoreCase))
                    throw new Refusal(PlayFabErrorCode.AccountAlreadyLinked, "This account already has a username and password");
                if (me.Username == null)
                    TakeUsername(request.Username);
                if (PlayFabCloud.Data.Accounts.Any(a => a != me && string.Equals(a.Email, request.Email, StringComparison.OrdinalIgnoreCase)))
                    throw new Refusal(PlayFabErrorCode.EmailAddressNotAvailable, "EmailAddressNotAvailable", "Email", "Email address already exists.");
                me.Username = request.Username;
                me.Password = request.Password;
                me.Email = request.Email;
                PlayFabCloud.Save();
                return new AddUsernamePasswordResult { Username = me.Username };
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me =>
            {
                Length("DisplayName", request.DisplayName, 3, 25);
                if (PlayFabCloud.Data.Accounts.Any(a => a != me && string.Equals(a.DisplayName, request.DisplayName, StringComparison.OrdinalIgnoreCase)))
                    throw new Refusal(PlayFabErrorCode.NameNotAvailable, "Name not available");
                me.DisplayName = request.DisplayName;
                PlayFabCloud.Save();
                return new UpdateUserTitleDisplayNameResult { DisplayName = me.DisplayName };
            }, resultCallback, errorCallback);
        }

        /// <summary>Answers for the signed-in account.</summary>
        public static void GetUserCombinedInfo(GetUserCombinedInfoRequest request, Action<GetUserCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me => new GetUserCombinedInfoResult
            {
                VirtualCurrency = request.GetVirtualCurrency ? new Dictionary<string, int>(me.Currency) : new Dictionary<string, int>()
            }, resultCallback, errorCallback);
        }

        static ModifyUserVirtualCurrencyResult Modify(PlayFabCloud.Account me, string currency, int amount, int sign)
        {
            if (currency == null || !me.Currency.ContainsKey(currency))
                throw new Refusal(PlayFabErrorCode.InvalidVirtualCurrency, "Invalid virtual currency");
            if (amount < 0)
                throw Invalid("Amount", "The field Amount must not be negative.");
            long balance = me.Currency[currency] + (long)sign * amount;
            if (balance < 0)
                throw new Refusal(PlayFabErrorCode.InsufficientFunds, "Insufficient funds");
            me.Currency[currency] = (int)Math.Min(balance, int.MaxValue);
            PlayFabCloud.Save();
            return new ModifyUserVirtualCurrencyResult { Balance = me.Currency[currency] };
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me => Modify(me, request.VirtualCurrency, request.Amount, 1), resultCallback, errorCallback);
        }

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me => Modify(me, request.VirtualCurrency, request.Amount, -1), resultCallback, errorCallback);
        }

        public static void GetUserStatistics(GetUserStatisticsRequest request, Action<GetUserStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me => new GetUserStatisticsResult { UserStatistics = new Dictionary<string, int>(me.Statistics) }, resultCallback, errorCallback);
        }

        public static void UpdateUserStatistics(UpdateUserStatisticsRequest request, Action<UpdateUserStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me =>
            {
                if (request.UserStatistics == null)
                    throw Invalid("UserStatistics", "The UserStatistics field is required.");
                foreach (var pair in request.UserStatistics)
                    me.Statistics[pair.Key] = pair.Value;
                PlayFabCloud.Save();
                return new UpdateUserStatisticsResult();
            }, resultCallback, errorCallback);
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me => new GetTitleDataResult { Data = new Dictionary<string, string>(PlayFabCloud.Data.TitleData) }, resultCallback, errorCallback);
        }

        /// <summary>Content lives under DataPath/playfab-content/; the URL is a file:// address.</summary>
        public static void GetContentDownloadUrl(GetContentDownloadUrlRequest request, Action<GetContentDownloadUrlResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me =>
            {
                string path = Path.GetFullPath(Path.Combine(EngineHost.DataPath ?? ".", "playfab-content", request.Key ?? ""));
                if (string.IsNullOrEmpty(request.Key) || !File.Exists(path))
                    throw new Refusal(PlayFabErrorCode.ContentNotFound, "Content not found: " + request.Key);
                return new GetContentDownloadUrlResult { URL = new Uri(path).AbsoluteUri };
            }, resultCallback, errorCallback);
        }

        /// <summary>Accounts holding the statistic, highest first; `extra` is appended with 0 if it has none.</summary>
        static List<PlayerLeaderboardEntry> Ranking(string statistic, PlayFabCloud.Account extra)
        {
            if (string.IsNullOrEmpty(statistic))
                throw Invalid("StatisticName", "The StatisticName field is required.");
            var rows = PlayFabCloud.Data.Accounts.Where(a => a.Statistics.ContainsKey(statistic)).OrderByDescending(a => a.Statistics[statistic]).ToList();
            if (extra != null && !rows.Contains(extra))
                rows.Add(extra);
            int value;
            return rows.Select((a, i) => new PlayerLeaderboardEntry
            {
                PlayFabId = a.PlayFabId, DisplayName = a.DisplayName, Position = i,
                StatValue = a.Statistics.TryGetValue(statistic, out value) ? value : 0
            }).ToList();
        }

        static int Count(int? max)
        {
            int n = max ?? 10;
            if (n < 0 || n > 100)
                throw Invalid("MaxResultsCount", "The field MaxResultsCount must be between 0 and 100.");
            return n;
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me =>
            {
                int n = Count(request.MaxResultsCount);
                if (request.StartPosition < 0)
                    throw Invalid("StartPosition", "The field StartPosition must not be negative.");
                return new GetLeaderboardResult { Leaderboard = Ranking(request.StatisticName, null).Skip(request.StartPosition).Take(n).ToList() };
            }, resultCallback, errorCallback);
        }

        public static void GetLeaderboardAroundCurrentUser(GetLeaderboardAroundCurrentUserRequest request, Action<GetLeaderboardAroundCurrentUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me =>
            {
                int n = Count(request.MaxResultsCount);
                var rows = Ranking(request.StatisticName, me);
                int mine = rows.FindIndex(r => r.PlayFabId == me.PlayFabId);
                int start = Math.Max(0, Math.Min(mine - n / 2, rows.Count - n));
                return new GetLeaderboardAroundCurrentUserResult { Leaderboard = rows.Skip(start).Take(n).ToList() };
            }, resultCallback, errorCallback);
        }

        /// <summary>The title's one function, helloWorld: server time in seconds since 1970 and the title's version and store address.</summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(true, me =>
            {
                if (request.FunctionName != "helloWorld")
                    throw new Refusal(PlayFabErrorCode.CloudScriptNotFound, "No function named " + request.FunctionName + " was found to execute");
                string version, url;
                PlayFabCloud.Data.TitleData.TryGetValue("Version", out version);
                PlayFabCloud.Data.TitleData.TryGetValue("StoreURL", out url);
                return new ExecuteCloudScriptResult
                {
                    FunctionResult = new JsonObject
                    {
                        { "messageTime", (DateTime.UtcNow + PlayFabCloud.ClockAhead - DateTime.UnixEpoch).TotalSeconds },
                        { "messageVer", version }, { "messageURL", url }
                    }
                };
            }, resultCallback, errorCallback);
        }

        /// <summary>No receipt is genuine here: validation always refuses.</summary>
        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer<ValidateGooglePlayPurchaseResult>(true, me =>
            {
                throw new Refusal(PlayFabErrorCode.InvalidReceipt, "Receipt is not valid");
            }, resultCallback, errorCallback);
        }
    }
}
