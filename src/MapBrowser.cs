using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The players' maps: the title data names them, each is downloaded into the data folder
/// ("Maps/name"), and the game modes get their shown names here. The window is hidden by scale.
/// </summary>
public class MapBrowser : MonoBehaviour
{
	public static MapBrowser Instance { get; private set; }

	const string MapsDir = "Maps";
	readonly List<string> namedMaps = new List<string>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>A map the title data names: it is fetched unless it is on this device.</summary>
	public void GetAllMapsFromWWW(string mapName)
	{
		if (mapName.Trim() == string.Empty)
			return;
		namedMaps.Add(mapName);
		if (!File.Exists(MapPath(MapsDir, mapName)) && LogIn.Instance)
			LogIn.Instance.GetMapsInfo(MapsDir, mapName);
	}

	public IEnumerator GetMapFromWWW(string url, string dir, string file)
	{
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("Map " + file + " not loaded: " + www.error);
			yield break;
		}
		Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, dir));
		File.WriteAllBytes(MapPath(dir, file), www.bytes);
	}

	/// <summary>Some time after the downloads were asked for: tells the player if a map is still missing.</summary>
	public void GetAllMaps()
	{
		foreach (string map in namedMaps)
		{
			if (!File.Exists(MapPath(MapsDir, map)))
			{
				if (PLobby.Instance)
					PLobby.Instance.ShowAlertPanel("Maps not loaded");
				return;
			}
		}
	}

	public void Hide()
	{
		transform.localScale = new Vector3(0, 0, 0);
	}

	/// <summary>The shown name of a game mode in the player's language.</summary>
	public string GetNameMode(string modeName)
	{
		bool ru = GameInfo.Lang == "RU", ua = GameInfo.Lang == "UA";
		switch (modeName)
		{
			case "TDM": return ru ? MenuLang.TDMRU : ua ? MenuLang.TDMUA : "Team Deathmatch";
			case "DM": return ru ? MenuLang.DMRU : ua ? MenuLang.DMUA : "Deathmatch";
			case "Infection": return ru ? MenuLang.InfectionRU : ua ? MenuLang.InfectionUA : "Infection";
			case "Classic": return ru ? MenuLang.ClassicRU : ua ? MenuLang.ClassicUA : "Classic";
			case "Zombie": return ru ? MenuLang.ZombieRU : ua ? MenuLang.ZombieUA : "Zombie";
			case "Invasion": return ru ? MenuLang.InvasionRU : ua ? MenuLang.InvasionUA : "Invasion";
			default: return modeName;
		}
	}

	static string MapPath(string dir, string file)
	{
		return Path.Combine(Application.persistentDataPath, dir, file);
	}
}
