// Stand-in for the Fyber SDK: the offer wall is always available, shows and closes at once with its one offer
// completed; the currency server reports the coins of the offers completed since its last answer. Callbacks
// arrive on the next frame.
using System;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { OFFER_WALL }
    public enum AdStatus { OK }

    public class Fyber
    {
        const double OfferCoins = 20;
        static bool started;
        static double earnedCoins;
        static string lastTransactionId = "";

        string appId;

        public static Fyber With(string appId)
        {
            return new Fyber { appId = appId };
        }

        public Fyber WithSecurityToken(string token)
        {
            // The token is dropped here, unlike the real Fyber SDK, which uses it for its virtual
            // currency server requests.
            return this;
        }

        public void Start()
        {
            started = true;
            Debug.Log("Fyber started for app " + appId);
        }

        /// <summary>The wall's one offer, completed: its coins wait for the next currency request.</summary>
        internal static void CompleteOffer()
        {
            earnedCoins += OfferCoins;
        }

        internal static bool Started(string what)
        {
            if (!started)
                EngineHost.Post(() => FyberCallback.NotStarted(what + ": Fyber SDK was not started"));
            return started;
        }

        internal static VirtualCurrencyResponse TakeCoins()
        {
            double delta = earnedCoins;
            earnedCoins = 0;
            if (delta > 0)
                lastTransactionId = Guid.NewGuid().ToString("N");
            return new VirtualCurrencyResponse
            {
                DeltaOfCoins = delta, LatestTransactionId = lastTransactionId,
                CurrencyId = "coins", CurrencyName = "Coins", DefaultCurrency = true
            };
        }
    }

    public static class FyberCallback
    {
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;
        public static event Action<VirtualCurrencyResponse> VirtualCurrencySuccess;
        public static event Action<VirtualCurrencyErrorResponse> VirtualCurrencyError;
        public static event Action<string> NativeError;

        internal static void OfferWallAvailable() { AdAvailable?.Invoke(new Ad { AdFormat = AdFormat.OFFER_WALL }); }
        internal static void Started(Ad ad) { AdStarted?.Invoke(ad); }
        internal static void Finished(AdResult result) { AdFinished?.Invoke(result); }
        internal static void Currency(VirtualCurrencyResponse response) { VirtualCurrencySuccess?.Invoke(response); }
        internal static void NotStarted(string message) { NativeError?.Invoke(message); }
    }

    public class Ad
    {
        public AdFormat AdFormat;

        /// <summary>Shows the ad; the player completes its offer and closes it at once.</summary>
        public void Start()
        {
            Debug.Log("Fyber " + AdFormat + " shown");
            // Unlike the real offer wall, where the player may close it without finishing
            // anything, each show credits one offer's coins at once.
            Fyber.CompleteOffer();
            var ad = this;
            EngineHost.Post(() =>
            {
                FyberCallback.Started(ad);
                FyberCallback.Finished(new AdResult { AdFormat = ad.AdFormat, Status = AdStatus.OK, Message = "CLOSE_FINISHED" });
            });
        }
    }

    public class AdResult
    {
        public AdFormat AdFormat;
        public AdStatus Status;
        public string Message;
    }

    public class RequestError { public string Description; }

    public class VirtualCurrencyResponse
    {
        public double DeltaOfCoins;
        public string LatestTransactionId, CurrencyId, CurrencyName;
        public bool DefaultCurrency;
    }

    public class VirtualCurrencyErrorResponse { public string Type, Code, Message; }

    public class OfferWallRequester
    {
        public static OfferWallRequester Create() { return new OfferWallRequester(); }

        public void Request()
        {
            if (Fyber.Started("Offer wall request"))
                EngineHost.Post(FyberCallback.OfferWallAvailable);
        }
    }

    public class VirtualCurrencyRequester
    {
        public static VirtualCurrencyRequester Create() { return new VirtualCurrencyRequester(); }

        public void Request()
        {
            if (Fyber.Started("Virtual currency request"))
            {
                var response = Fyber.TakeCoins();
                EngineHost.Post(() => FyberCallback.Currency(response));
            }
        }
    }
}
