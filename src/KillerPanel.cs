using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The kill feed: who killed whom with what. Each line stays for ShowTime seconds; the panel is
/// hidden (by scale, as GameUI and TeamWin hide it) when the last one goes.
/// </summary>
public class KillerPanel : MonoBehaviour
{
	public static KillerPanel Instance { get; private set; }

	public Text KillsText;
	public float ShowTime = 5f;
	public int MaxLines = 4;

	private List<string> Kills = new List<string>();

	void Awake()
	{
		Instance = this;
	}

	public void NewKill(string KilledPlayer, string TeamIDKilled, string Killer, string TeamIDKiller, string Weapoon)
	{
		Kills.Add(Weapoon == "Suicided" ? Killer + " [Suicided]" : Killer + " [" + Weapoon + "] " + KilledPlayer);
		if (Kills.Count > MaxLines)
			Kills.RemoveAt(0);
		ShowKills();
		Invoke("RemoveOldestKill", ShowTime);
	}

	public void RemoveOldestKill()
	{
		if (Kills.Count > 0)
			Kills.RemoveAt(0);
		ShowKills();
	}

	void ShowKills()
	{
		KillsText.text = string.Join("\n", Kills.ToArray());
		transform.localScale = Kills.Count > 0 ? Vector3.one : Vector3.zero;
	}
}
