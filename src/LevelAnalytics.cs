/*
 * Reports play to GameAnalytics. Round starts and ends are progression events, with the mode as
 * the first tier and the map as the second. Kills, headshots and game lengths are design events
 * whose ids join their parts with colons. The GameInfo totals go out again here under Level: ids,
 * apart from the ones GoldAnalytics sends. The LogGameNMin methods differ only in the minute count
 * they pass to LogGameMinutes.
 */
using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// GameAnalytics events of play: rounds per mode and map, kills and headshots per weapon, silver
/// earned, and the player's totals.
/// </summary>
public class LevelAnalytics : MonoBehaviour
{
	public static LevelAnalytics Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void SendTotalSpendGold() { GameAnalytics.NewDesignEvent("Level:GoldSpend", GameInfo.GoldSpend); }
	public void SendTotalByedGoods() { GameAnalytics.NewDesignEvent("Level:GoodsByed", GameInfo.GoodsByed); }
	public void SendPlayerLevel() { GameAnalytics.NewDesignEvent("Level:PlayerLevel", GameInfo.PlayerLevel); }
	public void SendTotalRounds() { GameAnalytics.NewDesignEvent("Level:TotalRounds", GameInfo.TotalRounds); }
	public void LogStartRoundOnMap(string map, string mode) { GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, mode, map); }
	public void LogEndRoundOnMap(string map, string mode) { GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, mode, map); }
	public void LogHeadshootWeapoon(string weapon) { GameAnalytics.NewDesignEvent("Headshot:" + weapon); }
	public void LogKillWeapoon(string weapon) { GameAnalytics.NewDesignEvent("Kill:" + weapon); }
	public void LogKillMap(string map, string weapon) { GameAnalytics.NewDesignEvent("KillOnMap:" + map + ":" + weapon); }
	/// <summary>
	/// Silver a round pays out is a Source with item type Round and the map name as its item id.
	/// </summary>
	public void LogGetSilver(int silver, string map) { GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Silver", silver, "Round", map); }
	public void LogGame2Min(string map, string mode, int silverEarned) { LogGameMinutes(2, map, mode, silverEarned); }
	public void LogGame3Min(string map, string mode, int silverEarned) { LogGameMinutes(3, map, mode, silverEarned); }
	public void LogGame4Min(string map, string mode, int silverEarned) { LogGameMinutes(4, map, mode, silverEarned); }
	public void LogGame5Min(string map, string mode, int silverEarned) { LogGameMinutes(5, map, mode, silverEarned); }

	void LogGameMinutes(int minutes, string map, string mode, int silverEarned)
	{
		// For example, LogGame3Min("Map1", "TDM", 150) yields the id Game3Min:TDM:Map1 with the
		// value 150.
		GameAnalytics.NewDesignEvent("Game" + minutes + "Min:" + mode + ":" + map, silverEarned);
	}
}
