using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads: the rewarded video that pays gold (its cooldown is run by LobbyShop) and the video
/// shown between matches.
/// </summary>
public class Advertiser : MonoBehaviour
{
	public static Advertiser Instance { get; private set; }

	/// <summary>A match has ended, so a video is due once the next loading is done.</summary>
	public bool needToShow;
	public string GameId;

	const string RewardedPlacement = "rewardedVideo";
	const string VideoPlacement = "video";

	void Awake()
	{
		Instance = this;
	}

	/// <summary>Gets the ads going: the service starts once and then keeps videos ready.</summary>
	public void CasheNonSkipableADS()
	{
		if (!Advertisement.isInitialized)
			Advertisement.Initialize(GameId);
	}

	/// <summary>The rewarded video: watched to the end, it pays the prize (LobbyShop.Update) and starts the cooldown again.</summary>
	public IEnumerator ShowAdsAwait()
	{
		CasheNonSkipableADS();
		while (!Advertisement.IsReady(RewardedPlacement))
			yield return null;
		Advertisement.Show(RewardedPlacement, new ShowOptions { resultCallback = OnRewardedVideo });
	}

	void OnRewardedVideo(ShowResult result)
	{
		if (result != ShowResult.Finished)
			return;
		GameInfo.WatchedRewards++;
		GameControllerExample.GetPrizeB = true;
		if (LobbyShop.Instance)
			LobbyShop.Instance.RewardVideoSetInactive();
	}

	/// <summary>The video between matches, which cannot be skipped and pays nothing.</summary>
	public IEnumerator ShowAdsNonSkipableAwait()
	{
		CasheNonSkipableADS();
		while (!Advertisement.IsReady(VideoPlacement))
			yield return null;
		needToShow = false;
		Advertisement.Show(VideoPlacement);
	}
}
