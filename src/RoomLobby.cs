/*
 * Holds one listed room's settings and player counts, orders rooms by how full they are, and joins
 * a room through Photon. JoinRoom first copies the room's mode, map, master ID, password and
 * no-rotation flag into GameInfo. It then either starts the join or shows an alert picked by
 * GameInfo.Lang, and when not connected it also reconnects to the lobby.
 */
using UnityEngine;
using System;

public class RoomLobby : IComparable<RoomLobby> {
	
	public string IP;
	public int Port;
	public int NumPlayers;
	public int MaxPlayers;
	public int Ping;

	public string NameRoom;
	public string MapName;
	public string ModeName;
	public string MasterID;
	public string Pass;
	public bool NoRotation;

	void Start () {
	
	}
	





	/// <summary>
	/// Sorts rooms with more players first: with this at 3 players and other at 7 the result is 4,
	/// so this goes after other; a null other sorts ahead of this.
	/// </summary>
	public int CompareTo(RoomLobby other)
	{
		// A null value means that this object is greater.
		if (other == null)
		{
			return 1;
		}
		int dif = other.NumPlayers - this.NumPlayers;
		return dif;
	}








	public void JoinRoom()
	{
		GameInfo.GameMode = ModeName;
		GameInfo.GameMap = MapName;
		GameInfo.MasterID = MasterID;
		GameInfo.RoomPassw = Pass;
		GameInfo.NotChangeMap = NoRotation;
		PLobby.MyLoobyState = PLobbyState.ConnectingRoom;
		if (PhotonNetwork.connected)
		{

			// A room whose NumPlayers has reached MaxPlayers is refused before any network call is
			// made.
			if (NumPlayers < MaxPlayers)
			{
				// The browser hides, the connection timer pauses and progress is stored only when
				// this call returns true.
				if (PhotonNetwork.JoinRoom(NameRoom))
				{
				RoomsBrowser.Instance.Hide();
				GameInfo.Instance.gameObject.GetComponent<vp_MPConnection>().m_ConnectionTimer.Paused = true;
				GameInfo.TryConnectionsToRoom = 1;
				if(GameInfo.Instance)
				GameInfo.Instance.gameObject.GetComponent<vp_MPConnection>().NameRoomToConnect = NameRoom;
				if (GameInfo.Instance)
					GameInfo.Instance.StroeGameProgress();
				}
				else{
					if (GameInfo.Lang == "RU")
					{
						PLobby.Instance.ShowAlertPanel(MenuLang.ErrorJoinRU);
					}
					else if (GameInfo.Lang == "UA")
					{
						PLobby.Instance.ShowAlertPanel(MenuLang.ErrorJoinUA);
					}
					else
					{
						PLobby.Instance.ShowAlertPanel("Error join. Try later");
					}
				}
			
			
			}
			else
			{
				if (GameInfo.Lang == "RU")
				{
					PLobby.Instance.ShowAlertPanel(MenuLang.LobbyFullRU);
				}
				else if (GameInfo.Lang == "UA")
				{
					PLobby.Instance.ShowAlertPanel(MenuLang.LobbyFullUA);
				}
				else
				{
					PLobby.Instance.ShowAlertPanel("Lobby is full");
				}
			}
		}
		else{
			if (GameInfo.Lang == "RU")
			{
				PLobby.Instance.ShowAlertPanel(MenuLang.ConnectionUnstableRU);
			}
			else if (GameInfo.Lang == "UA")
			{
				PLobby.Instance.ShowAlertPanel(MenuLang.ConnectionUnstableUA);
			}
			else
			{
				PLobby.Instance.ShowAlertPanel("Connection unstable");
			}

			GameInfo.Instance.ConnectToLobby();
		}
	}








}
