using System;

/// <summary>
/// One Photon room as AllRandomRooms keeps it, to follow a room master into its next room.
/// </summary>
[Serializable]
public class RandomRoom
{
	public string NameRoom;
	public string MasterID;
	public string MapName;
	public string ModeName;
	public string Password;
	public int NumPlayers;
	public int MaxPlayers;
	public int Ping;
	public bool NoRotation;
}
