/*
 * Reports the economy to GameAnalytics. Design events carry running totals read from GameInfo at
 * call time. Resource events log gold or silver flowing in (Source) or out (Sink), each with an
 * item type such as Rent, Weapon, Skin or Upgrade and an item id. Awake publishes the static
 * Instance and initializes the SDK. LevelAnalytics sends to the same SDK without initializing it.
 */
using System;
using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// GameAnalytics events of the economy: gold and silver spent and earned, shop visits, totals.
/// </summary>
public class GoldAnalytics : MonoBehaviour
{
	public static GoldAnalytics Instance { get; private set; }

	void Awake()
	{
		Instance = this;
		// This is the only Initialize call in these files, so events sent from either analytics
		// class rely on this Awake having run.
		GameAnalytics.Initialize();
	}

	public void SendTotalSpendGold() { GameAnalytics.NewDesignEvent("Gold:TotalSpend", GameInfo.GoldSpend); }
	public void SendTotalByedGoods() { GameAnalytics.NewDesignEvent("Gold:TotalGoods", GameInfo.GoodsByed); }
	public void SendPlayerLevel() { GameAnalytics.NewDesignEvent("Player:Level", GameInfo.PlayerLevel); }
	public void SendTotalRounds() { GameAnalytics.NewDesignEvent("Player:TotalRounds", GameInfo.TotalRounds); }
	/// <summary>
	/// The UTC date is part of the event id, not its value, so each calendar day yields a separate
	/// event id in year-month-day form.
	/// </summary>
	public void SendFirstLaunchDate() { GameAnalytics.NewDesignEvent("Player:FirstLaunch:" + DateTime.UtcNow.ToString("yyyy-MM-dd")); }
	public void SendLastEvent() { GameAnalytics.NewDesignEvent("Player:Exit"); }
	public void LogNumDead(int deaths) { GameAnalytics.NewDesignEvent("Match:Deaths", deaths); }
	public void LogOpenShop() { GameAnalytics.NewDesignEvent("Shop:Open"); }
	public void LogOpenShopAfterAD() { GameAnalytics.NewDesignEvent("Shop:OpenAfterAD"); }
	/// <summary>
	/// The item id repeats the amount, so buying 170 gold is logged as item gold170, which matches
	/// the store's product id.
	/// </summary>
	public void LogByGold(int amount) { GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gold", amount, "Pack", "gold" + amount); }
	public void RentWeapoon(int price, string item) { GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gold", price, "Rent", item); }
	public void LogByWeapoonSilver(int silver, string item) { GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Silver", silver, "Weapon", item); }
	public void LogByWeapoonInGold(int gold) { GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gold", gold, "Weapon", "InGame"); }
	public void BySkin(int gold, string skin) { GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gold", gold, "Skin", skin); }
	public void LogByUpdateWeapoonSilver(int silver, string item) { GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Silver", silver, "Upgrade", item); }
}
