/*
 * Keeps the player's inventory, health, gold and respawn state for one scene and drives the
 * matching HUD. Items live as two parallel lists, NumItem holding ids and QuantityOfItems holding
 * counts at the same index, mirrored by Item objects placed under the children of the static slots
 * transform; each add or reduce updates both. Start finds the scene objects and starts
 * LoadGameFromServer, which fills the inventory from the lobby loadout or a local save file and
 * replays it through AddInventoryItem. Update reacts to changes in Life, runs the respawn
 * countdown and saves every 180 seconds, either through the network client or to a local binary
 * file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {
	/// <summary>
	/// Parent of the inventory slots; each child carries a Slot whose item is the displayed Item
	/// object, or null when the slot is empty.
	/// </summary>
	[SerializeField] public  static Transform slots;
	Text NumGoldText;
	/// <summary>
	/// Life as of the last Update that handled a change; it starts at 0, so the first Update sees
	/// Life above it and refreshes the HUD.
	/// </summary>
	float tempLife;
	/// <summary>
	/// Time.time of the last autosave; Update saves again once 180 seconds have passed since it.
	/// </summary>
	public float GameTime;
	/// <summary>
	/// Time.time of the last countdown tick while the death panel is shown.
	/// </summary>
	public float TempDeathTimer;
	public Text HealthIndicator;
	public float PlayerPositionX;
	public float PlayerPositionY;
	public float PlayerPositionZ;
	public GameObject PlayerCamera;
	public GameObject DeathPanel;
	public GameObject ButtonContinue;
	public GameObject ButtonNew;
	public GameObject RedPanel;
	public GameObject TimerGO;
	public GameObject TeamPanelGO;
	public GameObject EndGamePanel;
	public GameObject MyLobby;
	public GameObject LostConnectionPanel;
	public GameObject ComandWinPanel;
	public GameObject GoldRevenue;
	public Text DeadTimerText;

	/// <summary>
	/// Item ids; the count for NumItem[i] is QuantityOfItems[i], so both lists must always grow and
	/// shrink together.
	/// </summary>
	public List<ushort> NumItem = new List<ushort>();
	public List<string> NameItem = new List<string>();
	public  List<ushort> QuantityOfItems = new List<ushort>();
	/// <summary>
	/// Filled from the local save by LoadGameFromServer, then replayed into the live lists by
	/// ReloadInventory.
	/// </summary>
	public List<ushort> TempNumItem = new List<ushort>();
	public List<ushort> TempQuantityOfItems = new List<ushort>();

	public string ID = string.Empty;
	public int GoldCoins = 100;
	public float Life = 100;
	public Object[] AllItems;
	/// <summary>
	/// Id chosen by ChangeItem; ReduceInventoryItem sets it to 0 when a stack runs out.
	/// </summary>
	public ushort SelectedItem;
	public float Hungry = 100;
	/// <summary>
	/// Seconds left on the respawn countdown; reset to 6 by StartNewAfterDeath.
	/// </summary>
	public float DeathTimer = 6;
	/// <summary>
	/// Set in Start, so it is only usable after this component has started.
	/// </summary>
	public static Inventory Instance {get; private set;}
	int i = 2;
	
	void Start(){
		// HUD lookups and hiding happen only in scene 1; in other scenes these fields keep
		// whatever the inspector gave them.
		Instance = this;
		if(Application.loadedLevel == 1){
			HealthIndicator = GameObject.Find("HealthIndicator").GetComponent<Text>();
			MyLobby = GameObject.FindGameObjectWithTag("Lobby");
			DeathPanel = GameObject.Find("DeathPanel");
			DeadTimerText = GameObject.Find("DeadTimer").GetComponent<Text>();
			RedPanel = GameObject.Find("RedPanel");
			ComandWinPanel = GameObject.Find("ComandWinPanel");
			TimerGO = GameObject.FindGameObjectWithTag("Time");
			TeamPanelGO = GameObject.Find("TeamPanel");
			EndGamePanel = GameObject.Find("EndGamePanel");
			LostConnectionPanel = GameObject.Find("LostConnection");
			GoldRevenue = GameObject.Find("GoldRevenue");
			GoldRevenue.SetActive(false);
			LostConnectionPanel.SetActive(false);
			DeathPanel.SetActive(false);
			RedPanel.SetActive(false);
			TimerGO.SetActive(false);
			EndGamePanel.SetActive(false);
			ComandWinPanel.SetActive(false);
			// The team panel shows only when a lobby exists and it is in team deathmatch mode.
			if(MyLobby && MyLobby.GetComponent<Lobby>().TeamDeathmatch){
				TeamPanelGO.SetActive(true);
			}
			else{
				TeamPanelGO.SetActive(false);
			}
		}
		// slots and AllItems must be set before the load coroutine starts, because loading adds
		// items to slots and instantiates from AllItems.
		slots = GameObject.Find("ItemPanel").GetComponent<Transform>();
		AllItems = Resources.LoadAll("Items");
		NumGoldText = GameObject.Find("NumGoldText").GetComponent<Text>();
		StartCoroutine(LoadGameFromServer());

	}

	void Update(){
		 // Damage case: the shake strength follows the size of the drop, for example Life falling
		 // from 100 to 75 is a drop of 25, which takes the 0.4 branch.
		 if(Life < tempLife){			 
			if(tempLife - Life < 20){
				StartCoroutine(Camera.main.GetComponent<CameraBeauty>().ShakeCamera(0.2f));
			}
			if(tempLife - Life >= 20 && tempLife - Life < 40){
				StartCoroutine(Camera.main.GetComponent<CameraBeauty>().ShakeCamera(0.4f));
			}
			if(tempLife - Life >= 40){
				StartCoroutine(Camera.main.GetComponent<CameraBeauty>().ShakeCamera(0.6f));
			}
		 	tempLife = Life;
			RedPanel.SetActive(true);
			// The red flash hides itself after 0.15 seconds unless the death panel is up by then.
			Invoke("HideRedPannel", .15f );
			UpdateHungryAndHealth();
			// This runs on every instance, including a server, for which UpdateHungryAndHealth
			// skips Death.
			if(Life <= 0){
				Death();
			}
		 }

		// Healing only syncs tempLife and the HUD, with no shake or flash.
		if(Life > tempLife){
			tempLife = Life;
			UpdateHungryAndHealth();

		}
		// Countdown ticks at most once per second; the first tick may come at once, since
		// TempDeathTimer still holds the time of the last tick. From 6 the text shows 5 down to 0,
		// and the tick after reaching 0 respawns the player.
		if(DeathPanel.activeSelf)
			if(TempDeathTimer + 1 < Time.time){
				if(DeathTimer <= 0){
					DeathTimer = 0;
					StartNewAfterDeath();
					return;
				}
				else{
					TempDeathTimer = Time.time;
					DeathTimer = DeathTimer - 1;
					DeadTimerText.text = "RESPAWN IN " + DeathTimer.ToString() + "...";
				}
			}
		// Autosave every 180 seconds of game time.
		if(GameTime + 180 < Time.time){
			GameTime = Time.time;
			UpdateHungryAndHealth();
			SaveGameToServer();
		}
	}
	/// <summary>
	/// Hides the gold revenue popup 1.6 seconds after this call.
	/// </summary>
	public void RemoveGoldRevenue(){
		Invoke("RemoveGoldRevenueItself", 1.6f);
	}

	public void RemoveGoldRevenueItself(){
			GoldRevenue.SetActive(false);
	}

	/// <summary>
	/// Maps an item name to its id; the checks are independent, and an unknown name leaves
	/// SelectedItem unchanged.
	/// </summary>
	public void ChangeItem(string item){
		if(item == "Grass"){
			SelectedItem = 6;
		}
		if(item == "Dirt"){
			SelectedItem = 1;
		}
		if(item == "Stone"){
			SelectedItem = 11;
		}
		if(item == "Sand"){
			SelectedItem = 16;
		}
		if(item == "Snow"){
			SelectedItem = 21;
		}
		if(item == "GrayBriks"){
			SelectedItem = 23;
		}
		if(item == "BlueBriks"){
			SelectedItem = 28;
		}
		if(item == "RedBriks"){
			SelectedItem = 33;
		}
		if(item == "Window"){
			SelectedItem = 39;
		}
		if(item == "Steel"){
			SelectedItem = 38;
		}
		if(item == "Ground"){
			SelectedItem = 41;
		}
		if(item == "NewGround"){
			SelectedItem = 46;
		}
		if(item == "TreeTrunk"){
			SelectedItem = 51;
		}
		if(item == "TreeBirch"){
			SelectedItem = 56;
		}
		if(item == "TreeLeaves"){
			SelectedItem = 61;
		}
		if(item == "SakuraLeaves"){
			SelectedItem = 62;
		}
		if(item == "GoldBriks"){
			SelectedItem = 63;
		}
		if(item == "Planks"){
			SelectedItem = 68;
		}
		if(item == "SimpleBriks"){
			SelectedItem = 73;
		}
		if(item == "Sunflower"){
			SelectedItem = 100;
		}
		if(item == "RedFlower"){
			SelectedItem = 101;
		}
		if(item == "RedFlower2"){
			SelectedItem = 102;
		}
		if(item == "RedMushroom"){
			SelectedItem = 103;
		}
		if(item == "BlueMushroom"){
			SelectedItem = 104;
		}
		if(item == "YelowMushroom"){
			SelectedItem = 105;
		}
		if(item == "2Mushrooms"){
			SelectedItem = 106;
		}
		if(item == "PinkFlower"){
			SelectedItem = 107;
		}
		if(item == "PinkLian"){
			SelectedItem = 108;
		}
		if(item == "Grass1"){
			SelectedItem = 109;
		}
		if(item == "GoldGrass"){
			SelectedItem = 110;
		}
		if(item == "Brick"){
			SelectedItem = 111;
		}
		if(item == "Bush"){
			SelectedItem = 112;
		}
	}
	/// <summary>
	/// While dead the red panel stays on, so a pending hide from a damage flash does not clear it.
	/// </summary>
	public void HideRedPannel(){
		if(!DeathPanel.activeSelf){
			RedPanel.SetActive(false);
		}
	}
	/// <summary>
	/// Disables player control and the first-person camera, shows the death panels and plays the
	/// camera's Death animation; RespawnPlayer undoes these.
	/// </summary>
	public void Death(){
		if(PlayerCamera){
			PlayerCamera.SetActive(false);
		}
		GameObject.FindGameObjectWithTag("Player").GetComponent<CameraEventsSender>().enabled = false;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Unit>().isDead = true;
		DeathPanel.SetActive(true);
		RedPanel.SetActive(true);
		PlayerControl.Instance.gameObject.GetComponent<vp_FPController>().enabled = false;
		ZoomButton.Instance.ClearSniperCross();
		Camera.main.GetComponent<vp_FPCamera>().enabled = false;
		Camera.main.GetComponent<Animator>().SetTrigger("Death");
	}
	public void ContinueAfterDeath(){
		
	}
	/// <summary>
	/// Re-enables the camera, leaves the network, refills ammo, drops the lobby object and returns
	/// to scene 0.
	/// </summary>
	public void ExitGame(){
		if(PlayerCamera){
			PlayerCamera.SetActive(true);
		}
		if(Network.isClient){
			Network.Disconnect();
		}
		LobbyInventory.AddAllAmmo();
		if(MyLobby){
			Destroy(MyLobby);
		}

		Camera.main.GetComponent<Animator>().SetTrigger("Reborn");

		Application.LoadLevel(0);
	}
	/// <summary>
	/// Resets Life and the countdown and gives one item 124 if none is held, then saves. The save
	/// runs before Network.Disconnect, so SaveGameToServer still sees Network.isClient and takes
	/// the client path; RespawnPlayer then reconnects.
	/// </summary>
	public void StartNewAfterDeath(){
		Life = 100;
		DeathTimer = 6;
		if(PlayerCamera){
			PlayerCamera.SetActive(true);
		}
		Camera.main.GetComponent<Animator>().SetTrigger("Reborn");
		if(GetQantityItems(124) <= 0){
			AddInventoryItem(124,1);
		}
		// In team deathmatch a connection is started if no Network object exists, then the network
		// client is asked for a respawn point.
		if(MyLobby && MyLobby.GetComponent<Lobby>().TeamDeathmatch){
			if (!GameObject.FindGameObjectWithTag("Network")) {
				Inventory.Instance.gameObject.GetComponent<ConnectionInitializer>().ConnectToServer();
			}
			GameObject.FindGameObjectWithTag("Network").GetComponent<BlokyClient>().FoundRespawn();
		}
		GameObject.FindGameObjectWithTag("Engine").GetComponent<Inventory>().SaveGameToServer();
		LobbyInventory.AddAllAmmo();
		ReloadButton.Instance.UpdateClip();
		Network.Disconnect();
		RespawnPlayer();
	}

	/// <summary>
	/// Reverses Death: control and camera back on, panels hidden, then a new server connection.
	/// </summary>
	public void RespawnPlayer(){
		GameObject.FindGameObjectWithTag("Player").GetComponent<CameraEventsSender>().enabled = true;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Unit>().isDead = false;
		PlayerControl.Instance.gameObject.GetComponent<vp_FPController>().enabled = true;
		Camera.main.GetComponent<vp_FPCamera>().enabled = true;
		DeathPanel.SetActive(false);
		RedPanel.SetActive(false);
		GetComponent<ConnectionInitializer>().ConnectToServer();
	}
	/// <summary>
	/// Clamps Life at 0, calls Death except on a server, then redraws the HUD: Life 7.9 becomes 7
	/// and shows as "007", and 100 gold shows as "00100".
	/// </summary>
	public void UpdateHungryAndHealth(){
		if(Life <= 0){
			Life = 0;
			if(!Network.isServer){
				Death();
			}
		}
		int NLife = (int)Life;
		HealthIndicator.text = NLife.ToString("000");
		NumGoldText.text = GoldCoins.ToString("00000");
	}
	/// <summary>
	/// Linear search of NumItem; returns the count at the first matching index, or 0 when the id is
	/// not held.
	/// </summary>
	public ushort GetQantityItems(ushort item){
		if(NumItem.Contains(item)){
			for(ushort i = 0; i <= NumItem.Count - 1; i++){
				if(NumItem[i] == item){
					return QuantityOfItems[i];
				}
			}
		}

		return 0;
	}
	/// <summary>
	/// Known id: adds to its count and to every slot Item with that NumberItem, returning true.
	/// ushort arithmetic wraps silently, so counts past 65535 restart from 0.
	/// </summary>
	public bool AddInventoryItem(ushort item,ushort Quantity){
		if(NumItem.Contains(item)){
			for(ushort i = 0; i <= NumItem.Count - 1; i++){
				if(NumItem[i] == item){
					QuantityOfItems[i] += Quantity;
					foreach (Transform slot in slots) {
						GameObject GO = slot.GetComponent<Slot>().item;
						if( GO != null){
							if(GO.GetComponent<Item>().NumberItem == item){
								slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().QuantityOfItem += Quantity;
								slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().UpdateQuantityOfItem();
							}
						}
					}
				}
			}
			return true;
		}else{
			// Passes one less than Quantity, raising the new Item's count by Quantity - 1 above
			// what the instantiated object starts with; with Quantity 0 the cast wraps to 65535.
			if(AddGOToInventory(item,(ushort)(Quantity - 1))){
				NumItem.Add(item);
				QuantityOfItems.Add(Quantity);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses only the first empty slot: it instantiates AllItems at the id's index for the listed
	/// ids and returns false for any other id, or when no slot is empty.
	/// </summary>
	public bool AddGOToInventory(ushort item, ushort Quantity){
			foreach (Transform slot in slots) {
				GameObject CurrentRecieveItem = slot.GetComponent<Slot>().item;
				if (CurrentRecieveItem == null)
				{
					
					GameObject itemPref = null;
					if(item == 1){
						itemPref = (GameObject)Instantiate(AllItems[1]);
					}
					if(item == 6){
						itemPref = (GameObject)Instantiate(AllItems[6]);
					}
					if(item == 11){
						itemPref = (GameObject)Instantiate(AllItems[11]);
					}
					if(item == 16){
						itemPref = (GameObject)Instantiate(AllItems[16]);
					}
					if(item == 21){
						itemPref = (GameObject)Instantiate(AllItems[21]);
					}
					if(item == 23){
						itemPref = (GameObject)Instantiate(AllItems[23]);
					}
					if(item == 28){
						itemPref = (GameObject)Instantiate(AllItems[28]);
					}
					if(item == 33){
						itemPref = (GameObject)Instantiate(AllItems[33]);
					}
					if(item == 38){
						itemPref = (GameObject)Instantiate(AllItems[38]);
					}
					if(item == 39){
						itemPref = (GameObject)Instantiate(AllItems[39]);
					}
					if(item == 113){
						itemPref = (GameObject)Instantiate(AllItems[113]);
					}
					if(item == 114){
						itemPref = (GameObject)Instantiate(AllItems[114]);
					}
					if(item == 115){
						itemPref = (GameObject)Instantiate(AllItems[115]);
					}
					if(item == 116){
						itemPref = (GameObject)Instantiate(AllItems[116]);
					}
					if(item == 117){
						itemPref = (GameObject)Instantiate(AllItems[117]);
					}
					if(item == 118){
						itemPref = (GameObject)Instantiate(AllItems[118]);
					}
					if(item == 119){
						itemPref = (GameObject)Instantiate(AllItems[119]);
					}
					if(item == 120){
						itemPref = (GameObject)Instantiate(AllItems[120]);
					}
					if(item == 121){
						itemPref = (GameObject)Instantiate(AllItems[121]);
					}
					if(item == 122){
						itemPref = (GameObject)Instantiate(AllItems[122]);
					}
					if(item == 123){
						itemPref = (GameObject)Instantiate(AllItems[123]);
					}
					if(item == 124){
						itemPref = (GameObject)Instantiate(AllItems[124]);
					}
					if(item == 125){
						itemPref = (GameObject)Instantiate(AllItems[125]);
					}
					if(item == 126){
						itemPref = (GameObject)Instantiate(AllItems[126]);
					}
					if(item == 127){
						itemPref = (GameObject)Instantiate(AllItems[127]);
					}
					if(item == 128){
						itemPref = (GameObject)Instantiate(AllItems[128]);
					}
					if(item == 129){
						itemPref = (GameObject)Instantiate(AllItems[129]);
					}
					if(item == 130){
						itemPref = (GameObject)Instantiate(AllItems[130]);
					}
					if(item == 131){
						itemPref = (GameObject)Instantiate(AllItems[131]);
					}

					if(itemPref != null){
						itemPref.transform.SetParent(slot.gameObject.transform);
						itemPref.transform.localScale = new Vector3(1, 1, 1);
						// The count is set through the slot's Slot.item reference, not through
						// itemPref.
						slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().QuantityOfItem += Quantity;
						slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().UpdateQuantityOfItem();
						return true;
					}else{
						return false;
					}
				}
			}
		return false;
	}

	/// <summary>
	/// Takes Quantity from an id's count and from its slot Items; returns false when the id is
	/// absent or holds fewer than Quantity, leaving everything unchanged.
	/// </summary>
	public bool ReduceInventoryItem(ushort item,ushort Quantity){
		if(NumItem.Contains(item)){
			for(ushort i = 0; i <= NumItem.Count - 1; i++ ){
				if(NumItem[i] == item){
						if(QuantityOfItems[i] >= Quantity){
							QuantityOfItems[i] -= Quantity;
						foreach (Transform slot in slots) {
							GameObject GO = slot.GetComponent<Slot>().item;
							if(GO != null){
								if(GO.GetComponent<Item>().NumberItem == item){
									slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().QuantityOfItem -= Quantity;
									slot.GetComponent<Slot>().item.gameObject.GetComponent<Item>().UpdateQuantityOfItem();
								}
							}

						}
							// ushort cannot go below 0, so this fires exactly when the stack is
							// used up: both list entries go, the selection resets and the matching
							// slot objects are destroyed.
							if(QuantityOfItems[i] <= 0){
								QuantityOfItems.RemoveAt(i);
								NumItem.RemoveAt(i);
								SelectedItem = 0;
								foreach (Transform slot in slots) {
									GameObject GO = slot.GetComponent<Slot>().item;
									if(GO != null){
										if(GO.GetComponent<Item>().NumberItem == item){
											Destroy(slot.GetComponent<Slot>().item.gameObject);
										}
									}
								}
							}
							return true;
						}	
						else{
							return false;
					}
				}
			}
		}else{
			return false;
		}

		return false;
		
	}
	/// <summary>
	/// Only logs the names of items in occupied slots.
	/// </summary>
	public void RecalculateGamePanelItems(){
		foreach (Transform slot in slots) {
			GameObject GO = slot.GetComponent<Slot>().item;
			if(GO != null){
					Debug.Log("Item name: " + GO.name);
			}
		}
	}

	/// <summary>
	/// As a client, sends the live state with the lobby ID to the network client; otherwise saves
	/// locally under "Bloky" with position 0, 40, 0, 1000 gold and an empty ID instead of the live
	/// values.
	/// </summary>
	public void SaveGameToServer(){
		if(Network.isClient){
			GameObject MyLobby = GameObject.FindGameObjectWithTag("Lobby");
			if(MyLobby){
				ID = MyLobby.GetComponent<Lobby>().ID;
			}
			GameObject.FindGameObjectWithTag("Network").GetComponent<BlokyClient>().SaveInventoryToServer(NumItem, QuantityOfItems,Life, Hungry,PlayerPositionX, PlayerPositionY, PlayerPositionZ, GoldCoins, ID);
		}else{
			Debug.Log("Save game Local");
			SaveGameOnServer("Bloky",NumItem, QuantityOfItems,Life,Hungry,0,40,0,1000, string.Empty);
		}
	}

	/// <summary>
	/// Finishes in one frame. With a lobby, gold comes from LobbyInventory and items from the
	/// loadout; without one, the local save fills the temp lists and state fields. ReloadInventory
	/// then adds the temp lists and redraws the HUD.
	/// </summary>
	public IEnumerator LoadGameFromServer(){
			if(MyLobby)
			{
				GoldCoins = LobbyInventory.GoldCoins;
				CheckAllInvItems();
				Debug.Log("Get Inventory from server");
			}else {
			LoadGameOnServer("Bloky", out TempNumItem, out TempQuantityOfItems, out Life, out Hungry,  out PlayerPositionX, out PlayerPositionY, out PlayerPositionZ, out GoldCoins, out ID);
				Debug.Log("Get inventory from local");
			}
			ReloadInventory();
			yield break;
	}
	/// <summary>
	/// Builds the lobby loadout: drops the main guns, tops the block stack up to 30, then adds one
	/// melee, one explosive, one secondary and one primary, taking the first selected shop entry
	/// and a fixed id otherwise.
	/// </summary>
	public void CheckAllInvItems(){
		DeleteMainGunsFromInventory();
		// Top-up example: holding 12 of id 33 adds 18. In a lobby whose ID is "Contra", id 28 is
		// filled instead and any id 33 is removed.
		if(GetQantityItems(33) <= 30){
			if(MyLobby && MyLobby.GetComponent<Lobby>().ID == "Contra"){
				if(GetQantityItems(33) > 0){
					ReduceInventoryItem(33,GetQantityItems(33));
				}
				int b = GetQantityItems(28);
				ushort k = (ushort)(30 - b);
				AddInventoryItem(28,k);	
			}else{
				if(GetQantityItems(28) > 0){
					ReduceInventoryItem(28,GetQantityItems(28));
				}
				int b = GetQantityItems(33);
				ushort k = (ushort)(30 - b);
				AddInventoryItem(33,k);	
			}
		}

		if(LobbyInventory.HatchetShop.Selected){
			AddInventoryItem(116,1);
		}else if(LobbyInventory.KatanaShop.Selected){
			AddInventoryItem(113,1);
		}else{
			AddInventoryItem(125,1);
		}
		
		if(LobbyInventory.BazookaShop.Selected){
			AddInventoryItem(131,1);
			LobbyInventory.BazookaShop.Selected = true;
		}else{
			AddInventoryItem(124,1);
		}
		if(LobbyInventory.BerettaShop.Selected){
			AddInventoryItem(121,1);
		}else
		if(LobbyInventory.DesertEagleShop.Selected){
			AddInventoryItem(115,1);
		}else{
			AddInventoryItem(119,1);
		}
		
		if(LobbyInventory.AK47Shop.Selected){
			AddInventoryItem(120,1);
		}else
		if(LobbyInventory.SniperShop.Selected){
			AddInventoryItem(123,1);
		}else
		if(LobbyInventory.ShotgunShop.Selected){
			AddInventoryItem(122,1);
		}else
		if(LobbyInventory.MP5Shop.Selected){
			AddInventoryItem(126,1);
		}else
		if(LobbyInventory.UZIShop.Selected){
			AddInventoryItem(114,1);
		}else
		if(LobbyInventory.M14Shop.Selected){
			AddInventoryItem(118,1);
		}else
		if(LobbyInventory.ShotgunBlokyShop.Selected){
			AddInventoryItem(117,1);
		}else{
			AddInventoryItem(126,1);
		}
	}

	/// <summary>
	/// Each Delete helper removes the whole stack of every id it lists, skipping ids not held.
	/// </summary>
	public void DeleteMainGunsFromInventory(){
		if(GetQantityItems(120) > 0){
			ReduceInventoryItem(120,GetQantityItems(120));
		}
		if(GetQantityItems(122) > 0){
			ReduceInventoryItem(122,GetQantityItems(122));
		}
		if(GetQantityItems(123) > 0){
			ReduceInventoryItem(123,GetQantityItems(123));
		}
		if(GetQantityItems(126) > 0){
			ReduceInventoryItem(126,GetQantityItems(126));
		}
		if(GetQantityItems(117) > 0){
			ReduceInventoryItem(117,GetQantityItems(117));
		}
		if(GetQantityItems(114) > 0){
			ReduceInventoryItem(114,GetQantityItems(114));
		}
		if(GetQantityItems(118) > 0){
			ReduceInventoryItem(118,GetQantityItems(118));
		}
	}
	public void DeleteSecondaryGunsFromInventory(){
		if(GetQantityItems(119) > 0){
			ReduceInventoryItem(119,GetQantityItems(119));
		}
		if(GetQantityItems(121) > 0){
			ReduceInventoryItem(121,GetQantityItems(121));
		}
		if(GetQantityItems(115) > 0){
			ReduceInventoryItem(115,GetQantityItems(115));
		}
	}
	public void DeleteMeeleFromInventory(){
		if(GetQantityItems(125) > 0){
			ReduceInventoryItem(125,GetQantityItems(125));
		}
		if(GetQantityItems(116) > 0){
			ReduceInventoryItem(116,GetQantityItems(116));
		}
		if(GetQantityItems(113) > 0){
			ReduceInventoryItem(113,GetQantityItems(113));
		}
	}
	public void DeleteGrenadeFromInventory(){
		if(GetQantityItems(124) > 0){
			ReduceInventoryItem(124,GetQantityItems(124));
		}
	}

	/// <summary>
	/// Replays the saved pairs in order; TempQuantityOfItems must be at least as long as
	/// TempNumItem.
	/// </summary>
	public void ReloadInventory(){
		if(TempNumItem.Count > 0){
			for(ushort i = 0; i <= TempNumItem.Count - 1; i++){
				Debug.Log("Quantity " + TempQuantityOfItems[i]);
				AddInventoryItem(TempNumItem[i],TempQuantityOfItems[i]);
			}
		}
		UpdateHungryAndHealth();
	}
	///Заполняем хэшЬтаблицу данными и сохраняем
	public  bool SaveGameOnServer(string username, List<ushort> NumItem,List<ushort> QuantityOfItems,float Life, float Hungry,  float PlayerPosX, float PlayerPosY, float PlayerPosZ, int GoldCoins, string ID)
	{
		// Writes the given arguments, not the fields of the same names, to
		// persistentDataPath/Users/username, with both item lists stored as BinaryFormatter bytes
		// under "Bytes" and "Bytes2". Returns true once BinarySaver.Save returns.
		if(!Directory.Exists(Application.persistentDataPath + "/Users/"))Directory.CreateDirectory(Application.persistentDataPath + "/Users/");
		bool saved=false;
		System.Collections.Hashtable ht=new System.Collections.Hashtable();
		ht.Clear ();
		ht.Add("Life",Life);
		ht.Add("Hungry",Hungry);
		ht.Add("Gold",GoldCoins);
		ht.Add("ID",ID);
		ht.Add("PosX",PlayerPosX);
		ht.Add("PosY",PlayerPosY);
		ht.Add("PosZ",PlayerPosZ);
		ht.Add("Bytes",GetBytes (NumItem));
		ht.Add("Bytes2",GetBytes (QuantityOfItems));
		
		BinarySaver.Save(ht, Application.persistentDataPath + "/Users/" + username);
		saved=true;
		return saved;
	}

	///Считываем данные хэштаблицы и возвращаем в параметрах
	public bool LoadGameOnServer(string username, out List<ushort> NumItem,out  List<ushort> QuantityOfItems,out float Life, out float Hungry,  out float PlayerPosX, out float PlayerPosY, out float PlayerPosZ, out int GoldCoins, out string ID)
	{
		// Outputs start at defaults: empty lists, Life and Hungry 100, 100 gold, empty ID and
		// position 0, 40, 0.
		bool loaded=false;
		NumItem = new List<ushort>();
		QuantityOfItems = new List<ushort>();
		Life = 100.0f;
		Hungry = 100f;
		GoldCoins= 100;
		ID = string.Empty;
		PlayerPosX = 0f;
		PlayerPosY = 40;
		PlayerPosZ = 0f;
		System.Collections.Hashtable ht= BinarySaver.Load(Application.persistentDataPath + "/Users/" + username) as System.Collections.Hashtable;
		
		// With no stored table, the defaults are written to a new save and returned; otherwise
		// each key present overrides its default, and a stored value of another type makes its
		// cast throw.
		if(ht == null){
			SaveGameOnServer(username,NumItem, QuantityOfItems,Life,Hungry,PlayerPosX,PlayerPosY,PlayerPosZ,GoldCoins,ID);
		}else{
			if(ht.ContainsKey("Life")){
				Life = (float) ht ["Life"];
			} 
			if(ht.ContainsKey("Hungry")){
				Hungry = (float) ht ["Hungry"];
			} 
			
			if(ht.ContainsKey("Gold")){
				GoldCoins =(int) ht ["Gold"];
			} 
			if(ht.ContainsKey("ID")){
				ID =(string) ht ["ID"];
			} 
			if(ht.ContainsKey("PosX")){
				PlayerPosX = (float) ht ["PosX"];
			} 
			if(ht.ContainsKey("PosY")){
				PlayerPosY = (float) ht ["PosY"];
			} 
			if(ht.ContainsKey("PosZ")){
				PlayerPosZ = (float) ht ["PosZ"];
			} 
			if(ht.ContainsKey("Bytes")){
				NumItem = GetList((byte[])ht ["Bytes"]);
			}
			if(ht.ContainsKey("Bytes2")){
				QuantityOfItems = GetList((byte[])ht ["Bytes2"]);
			}
		}
		loaded=true;
		return loaded;
	}
	/// <summary>
	/// A separate file holding only the two item lists.
	/// </summary>
	public void SaveMyGame(){
		System.Collections.Hashtable ht=new System.Collections.Hashtable();
		ht.Clear ();
		ht.Add("Bytes",GetBytes (NumItem));
		ht.Add("Bytes2",GetBytes (QuantityOfItems));
		BinarySaver.Save(ht, Application.persistentDataPath + "/settings.fob");
	}
	public void LoadMyGame(){
		// Loads straight into the live lists without touching slots; with no file, the current
		// lists are written first.
		System.Collections.Hashtable ht= BinarySaver.Load(Application.persistentDataPath + "/settings.fob") as System.Collections.Hashtable;
		
		if(ht == null){
			SaveMyGame();
		}else{			
			if(ht.ContainsKey("Bytes")){
				NumItem = GetList((byte[])ht ["Bytes"]);
				if (NumItem.Count > 0) Debug.Log(NumItem[0]);
			}
			if(ht.ContainsKey("Bytes2")){
				QuantityOfItems = GetList((byte[])ht ["Bytes2"]);
				if (QuantityOfItems.Count > 0) Debug.Log(QuantityOfItems[0]);
			}
		}
	}
	public static byte[] GetBytes(List<ushort> list) 
	{ 
		BinaryFormatter bf=new BinaryFormatter(); 
		MemoryStream ms=new MemoryStream(); 
		bf.Serialize(ms,list); 
		return ms.ToArray(); 
	}
	/// <summary>
	/// The binder lets BinaryFormatter build only a List of ushort, a ushort array or a ushort; any
	/// other type in the bytes raises SerializationException.
	/// </summary>
	public static List<ushort> GetList(byte[] bytes) 
	{
		BinaryFormatter bf=new BinaryFormatter();
		bf.Binder = new UShortListBinder();
		MemoryStream ms=new MemoryStream(bytes); 
		return (List<ushort>)bf.Deserialize(ms); 
	}

	sealed class UShortListBinder : SerializationBinder {
		public override System.Type BindToType(string assemblyName, string typeName){
			// A type name that does not resolve gives null here, which matches none of the allowed
			// types and so throws.
			System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
			if(type == typeof(List<ushort>) || type == typeof(ushort[]) || type == typeof(ushort)){
				return type;
			}
			throw new SerializationException("Unexpected type in save data: " + typeName);
		}
	}
}
