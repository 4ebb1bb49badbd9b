using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The earlier client of the game server (Unity's old networking), on the object tagged "Network":
/// it asks the server for a respawn point and keeps the survival inventory on the server.
/// </summary>
public class BlokyClient : MonoBehaviour
{
	public void FoundRespawn()
	{
		GetComponent<NetworkView>().RPC("FoundRespawn", RPCMode.Server, Network.player);
	}

	public void SaveInventoryToServer(List<ushort> NumItem, List<ushort> QuantityOfItems, float Life, float Hungry, float PlayerPosX, float PlayerPosY, float PlayerPosZ, int GoldCoins, string ID)
	{
		GetComponent<NetworkView>().RPC("SaveInventoryToServer", RPCMode.Server, Network.player, Inventory.GetBytes(NumItem), Inventory.GetBytes(QuantityOfItems),
			Life, Hungry, PlayerPosX, PlayerPosY, PlayerPosZ, GoldCoins, ID);
	}
}
