using UnityEngine;
using UnityEngine.UI;
using FyberPlugin;
using System;

public class FiberLobby : MonoBehaviour {

    Ad ofwAd;
    void Start () { 
        Fyber.
            With("YOUR_FYBER_APP_ID").
            WithSecurityToken("YOUR_FYBER_SECURITY_TOKEN").
            Start();

	}
    public void InitFiber() {
        OfferWallRequester.Create().Request();
    }

    /// <summary>
    /// Handlers are attached only while the object is enabled and removed in OnDisable, so no
    /// callbacks reach a disabled object.
    /// </summary>
    void OnEnable()
    {
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.AdStarted += OnAdStarted;
        FyberCallback.AdFinished += OnAdFinished;
        FyberCallback.VirtualCurrencySuccess += OnCurrencyResponse;
        FyberCallback.VirtualCurrencyError += OnCurrencyErrorResponse;
        FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;       
    }

    void OnDisable()
    {
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberCallback.RequestFail -= OnRequestFail;
        FyberCallback.AdStarted -= OnAdStarted;
        FyberCallback.AdFinished -= OnAdFinished;
        FyberCallback.VirtualCurrencySuccess -= OnCurrencyResponse;
        FyberCallback.VirtualCurrencyError -= OnCurrencyErrorResponse;
        FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;
    }
    /* Handling exceptions during native method calls from unity */
    public void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.LogError("SDK NOT INITIALIZED==========================================");
        PLobby.Instance.ShowErrorWindow("SDK INITIALIZED!");
    }

    public void OnCurrencyResponse(VirtualCurrencyResponse response)
    {
        // Only a positive delta is credited. A zero or negative response is logged and ignored.
        if (response.DeltaOfCoins > 0)
        {
            GetGold((int)response.DeltaOfCoins);
        }

        Debug.Log("Delta of coins: " + response.DeltaOfCoins + ". Transaction ID: " + response.LatestTransactionId +
                  ".\nCurreny ID: " + response.CurrencyId + ". Currency Name: " + response.CurrencyName + ". Is the default currency?: " + response.DefaultCurrency);

    }
    public void OnCurrencyErrorResponse(VirtualCurrencyErrorResponse vcsError)
    {
        Debug.Log(string.Format("Delta of coins request failed.\nError Type: {0}\nError Code: {1}\nError Message: {2}", vcsError.Type, vcsError.Code, vcsError.Message));
    }

    private void OnAdStarted(Ad ad)
    {
        // Once the offer wall has started, the stored ad is dropped so it cannot be started again.
        if (ad.AdFormat == AdFormat.OFFER_WALL)
        {
            ofwAd = null;
        }
    }

    /**This function handles whenever an ad is closed which gives the developer an ad format and a message that specifies the result**/
    private void OnAdFinished(AdResult result)
    {
        if (result.AdFormat == AdFormat.OFFER_WALL)
        {
            var message = "Ofw closed with result: " + result.Status + " and message: " + result.Message;
            Debug.Log(message);
            /* To reward the user with the virtual currency you need to request the currency update*/
            VirtualCurrencyRequester.Create().Request();
        }
    }

    /**This function handles when an ad or a specific ad format is available to be shown*/
    private void OnAdAvailable(Ad ad)
    {
        if (ad.AdFormat == AdFormat.OFFER_WALL)
        {
            ofwAd = ad;
            // The offer wall opens as soon as it becomes available after InitFiber requests it.
            ShowOfferWall();
        }
    }

    /**This function handles when an ad isn't available to be shown. Networks might report different specific causes.**/
    private void OnAdNotAvailable(AdFormat adFormat)
    {
        if (adFormat == AdFormat.OFFER_WALL)
        {
            ofwAd = null;
        }
    }

    /**This function handles when an ad/format request fails. The developer have information about the specified ad format and the error*/
    private void OnRequestFail(RequestError error)
    {
        Debug.Log("OnRequestError: " + error.Description);
    }

    /* Check if an Offer Wall Ad is available and show it */
    private void ShowOfferWall()
    {
        if (ofwAd != null)
        {
            ofwAd.Start();
            // The reference is cleared so that each ad is started at most once.
            ofwAd = null;
        }
    }
    public void GetGold(int amount) {
        PShop.Instance.AddGoldCoins(amount);
        LobbyShop.Instance.GoldRevenueGO.SetActive(true);
        LobbyShop.Instance.RemoveGoldRevenue();
        LobbyShop.Instance.GoldRevenueGO.GetComponentInChildren<Text>().text = "+"+amount;
    }
}
