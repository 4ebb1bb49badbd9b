/*
 * Serializable description of one map with its room name, mode, player cap and image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Map  {

	public string NameMap;
	public string NameRoom;
	public string GameMode;
	public byte MaxPlayers;
	public Texture2D MapImage;
}
