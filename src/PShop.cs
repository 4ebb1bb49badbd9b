/*
 * Runs in-game purchases, currency changes and player statistics through PlayFab client calls, and
 * copies each server result into the static LobbyInventory and GameInfo fields the rest of the
 * game reads. Most lobby purchases take two steps: a GetUserCombinedInfo call reloads the GL and
 * SL balances, and only if the price fits is the matching subtract method called. That method's
 * success callback stores the returned balance, refreshes the UI panels that exist, grants the
 * item through LobbyShop or NewInventory, and reports totals to analytics. Instance is assigned in
 * Start, so callers must wait until Start has run.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections;

public class PShop : MonoBehaviour
{
	/// <summary>
	/// Guards ByItemInGame only: it is set just before that method's silver subtraction is sent and
	/// cleared in both of its callbacks, so queued calls wait their turn.
	/// </summary>
	public bool Busy = false;
	public bool ClearPurchase = false;
	
	/// <summary>
	/// Publishes this component as Instance and keeps it alive across scene loads, so its pending
	/// PlayFab callbacks and coroutines are not lost when the lobby scene changes.
	/// </summary>
	void Start()
	{
		Instance = this;
		DontDestroyOnLoad (this);
		
		Busy = false;
	}
	public static PShop Instance { get; private set;}
	private string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	/// <summary>
	/// Four product identifiers whose numbers match the coin counts named by By66Coins through
	/// By2000Coins.
	/// </summary>
	public string[] skus = {"gold66", "gold170", "gold550", "gold2000"};
	
	/// <summary>
	/// These four methods only forward to MyStore; once Google Play returns a receipt, the coins
	/// are credited through CheckGooglePlayTransaction.
	/// </summary>
	public void By66Coins()
	{
		MyStore.Instance.Buy66();
	}
	
	public void By170Coins()
	{
		MyStore.Instance.Buy170();
	}
	
	public void By550Coins()
	{
		MyStore.Instance.Buy550();
	}
	
	public void By2000Coins()
	{
		MyStore.Instance.Buy2000 ();
	}
	
	/// <summary>
	/// Sends the Google Play receipt and signature to PlayFab for validation. On success NumCoins,
	/// captured by the callback, is added to the local gold count rather than reloaded from the
	/// server, so a pack of 170 raises GoldCoins from 30 to 200. On failure the player sees an
	/// error window and nothing is credited.
	/// </summary>
	public void CheckGooglePlayTransaction(string receiptJson, string signature, int NumCoins)
	{
		ValidateGooglePlayPurchaseRequest request = new ValidateGooglePlayPurchaseRequest
		{
			ReceiptJson = receiptJson,
			Signature = signature,
		};
		PlayFabClientAPI.ValidateGooglePlayPurchase(request, (result) => 
		                          {
									  Debug.LogError("Got Confirm Tranzaction: " + result.ToString());
									  LobbyInventory.GoldCoins += NumCoins;

			if( GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.LogByGold(NumCoins);
			}
	                      },
		                          (error) => 
		                          {
									  Debug.LogError("Got error get tranzaction result");
 Debug.LogError(error.ErrorDetails);
		                      PLobby.Instance.ShowErrorWindow("Error tranzaction. Please contact US. REMEMBER TIME OF TRANZACTION!");
		                          });
	}

	/// <summary>
	/// Lobby entry point for buying an inventory item with gold. It first reloads both balances
	/// from the server so the price check below uses fresh numbers. Example: Gold is 50 and the
	/// server reports GL 120; 50 &lt;= 120, so ByItemInGameGold(50, Item) runs.
	/// </summary>
	public void ByItemInShopGoldInGame(int Gold, int Item)
	
	{   
		var request = new GetUserCombinedInfoRequest
		{ 
			PlayFabId = LogIn.Instance.PlayFabId,
			Username = GameInfo.PlayerName,
			GetVirtualCurrency= true,
		};
		
		PlayFabClientAPI.GetUserCombinedInfo(request, (result) =>
		                                     {
			Debug.Log("Got user data:");
			// An empty currency map only logs, leaving the cached balances unchanged and buying
			// nothing.
			if (result.VirtualCurrency.Count == 0)
			{
				Debug.Log( "No Virtual Currency data available" );
				
			}
			else
			{
				
				// TryGetValue writes straight into the static fields through out; a missing key
				// sets that field to 0.
				result.VirtualCurrency.TryGetValue("GL",out LobbyInventory.GoldCoins);
				result.VirtualCurrency.TryGetValue("SL",out LobbyInventory.SilverCoins);
				
				
				if (Gold <= LobbyInventory.GoldCoins)
				{
					ByItemInGameGold ( Gold, Item);				 
				}
				

				if(MainPanel.Instance)
				{
					MainPanel.Instance.UpdateInfo ();
				}

				GameInfo.GoldSpend += Gold;
				GameInfo.GoodsByed ++;
				
				if( GoldAnalytics.Instance)
				{
					GoldAnalytics.Instance.SendTotalSpendGold();
					GoldAnalytics.Instance.SendTotalByedGoods();
				}
				if( LevelAnalytics.Instance)
				{
					LevelAnalytics.Instance.SendTotalSpendGold();
					LevelAnalytics.Instance.SendTotalByedGoods();
				}
				
			}
		},
			(error) => {
			Debug.Log("Got error setting user data Ancestor to Arthur");
			Debug.Log(error.ErrorDetails);
			PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
		});
	}
	

	
	/// <summary>
	/// Asks the server to subtract Gold from GL. The server's reply, not local arithmetic, decides
	/// whether the purchase happens and what the new balance is.
	/// </summary>
	public void ByItemInGameGold (int Gold, int Item)
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "GL",
			Amount = Gold
		};
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			// The returned Balance replaces the cached gold so the UI matches the server after the
			// deduction.
			LobbyInventory.GoldCoins = result.Balance;
			
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			// Item is narrowed to ushort, so values above 65535 wrap (65536 becomes 0); one unit
			// is added.
			NewInventory.Instance.AddInventoryItem((ushort)Item, 1);
			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
			
			GameInfo.GoldSpend += Gold;
			GameInfo.GoodsByed ++;
			
			if( GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.SendTotalSpendGold();
				GoldAnalytics.Instance.SendTotalByedGoods();
			}
			if( LevelAnalytics.Instance)
			{
				LevelAnalytics.Instance.SendTotalSpendGold();
				LevelAnalytics.Instance.SendTotalByedGoods();
			}
			
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});
	}
	
	
	/// <summary>
	/// Same reload-then-check flow as ByItemInShopGoldInLobby, but a fitting price leads to
	/// ByUpgradeInShopGold, which applies upgrade number UpgradeNum to Item.
	/// </summary>
	public void ByUpgradeInShopGoldInLobby(int Gold, ShopItem Item, int UpgradeNum)
	
	{   
		var request = new GetUserCombinedInfoRequest
		{ 
			PlayFabId = LogIn.Instance.PlayFabId,
			Username = GameInfo.PlayerName,
			GetVirtualCurrency= true,
		};
		
		PlayFabClientAPI.GetUserCombinedInfo(request, (result) =>
		                                     {
			Debug.Log("Got user data:");
			if (result.VirtualCurrency.Count == 0)
			{
				Debug.Log( "No Virtual Currency data available" );
				
			}
			else
			{
				
				result.VirtualCurrency.TryGetValue("GL",out LobbyInventory.GoldCoins);
				result.VirtualCurrency.TryGetValue("SL",out LobbyInventory.SilverCoins);
				
				
				if (Gold <= LobbyInventory.GoldCoins)
				{
					ByUpgradeInShopGold ( Gold, Item, UpgradeNum);				 
				}
				
				if(MainPanel.Instance)
				{
					MainPanel.Instance.UpdateInfo ();
				}
				
				GameInfo.GoldSpend += Gold;
				GameInfo.GoodsByed ++;
				
				if( GoldAnalytics.Instance)
				{
					GoldAnalytics.Instance.SendTotalSpendGold();
					GoldAnalytics.Instance.SendTotalByedGoods();
				}
				if( LevelAnalytics.Instance)
				{
					LevelAnalytics.Instance.SendTotalSpendGold();
					LevelAnalytics.Instance.SendTotalByedGoods();
				}
				
			}
		},
			(error) => {
			Debug.Log("Got error setting user data Ancestor to Arthur");
			Debug.Log(error.ErrorDetails);
			PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
		});
	}
	
	/// <summary>
	/// Reloads both balances, then rents Item for NumDays through RentItemInGold when Price fits
	/// the fresh GL balance.
	/// </summary>
	public void RentItemInGoldInLobby(int Price, ShopItem Item, int NumDays)
	
	{   
		var request = new GetUserCombinedInfoRequest
		{ 
			PlayFabId = LogIn.Instance.PlayFabId,
			Username = GameInfo.PlayerName,
			GetVirtualCurrency= true,
		};
		
		PlayFabClientAPI.GetUserCombinedInfo(request, (result) =>
		                                     {
			Debug.Log("Got user data:");
			if (result.VirtualCurrency.Count == 0)
			{
				Debug.Log( "No Virtual Currency data available" );
				
			}
			else
			{
				
				result.VirtualCurrency.TryGetValue("GL",out LobbyInventory.GoldCoins);
				result.VirtualCurrency.TryGetValue("SL",out LobbyInventory.SilverCoins);
				
				
				if (Price <= LobbyInventory.GoldCoins)
				{
					RentItemInGold ( Price, Item, NumDays);				 
				}
				
				// Only rentals that cost something are reported; a price of 0 leaves no analytics
				// entry here.
				if(Price > 0 && GoldAnalytics.Instance)
				{
					GoldAnalytics.Instance.RentWeapoon (Price, Item.ToString ());
				}

				if(MainPanel.Instance)
				{
					MainPanel.Instance.UpdateInfo ();
				}
				
			}
		},
			(error) => {
			Debug.Log("Got error setting user data Ancestor to Arthur");
			Debug.Log(error.ErrorDetails);
			PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
		});
	}

	/// <summary>
	/// Reloads balances, then buys Skin through BySkinInGold when Price fits the fresh GL balance.
	/// </summary>
	public void BySkinInLobby(int Price, PlayerSkin Skin)
	
	{   
		var request = new GetUserCombinedInfoRequest
		{ 
			PlayFabId = LogIn.Instance.PlayFabId,
			Username = GameInfo.PlayerName,
			GetVirtualCurrency= true,
		};
		
		PlayFabClientAPI.GetUserCombinedInfo(request, (result) =>
		                                     {
			Debug.Log("Got user data:");
			if (result.VirtualCurrency.Count == 0)
			{
				Debug.Log( "No Virtual Currency data available" );
				
			}
			else
			{
				
				result.VirtualCurrency.TryGetValue("GL",out LobbyInventory.GoldCoins);
				result.VirtualCurrency.TryGetValue("SL",out LobbyInventory.SilverCoins);
				
				
				if (Price <= LobbyInventory.GoldCoins)
				{
					BySkinInGold ( Price, Skin);				 
				}
				
				if(MainPanel.Instance)
				{
					MainPanel.Instance.UpdateInfo ();
				}
				
			}
		},
			(error) => {
			Debug.Log("Got error setting user data Ancestor to Arthur");
			Debug.Log(error.ErrorDetails);
			PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
		});
	}
	
	/// <summary>
	/// Coroutine, so it must be started with StartCoroutine. It polls every 0.3 seconds until no
	/// earlier call holds Busy. It checks Silver against the cached SilverCoins, with no server
	/// reload. If the price is too high it ends without sending anything and leaves Busy unchanged.
	/// </summary>
	public IEnumerator ByItemInGame (int Silver, ushort item)
	{
		while (Busy)
		{
			yield return new WaitForSeconds (0.3f);
		}

		if(Silver <= LobbyInventory.SilverCoins)
		{
			// Set before the request so a second coroutine waiting in the loop above cannot send
			// an overlapping subtraction.
			Busy = true;

			var request = new SubtractUserVirtualCurrencyRequest
			{VirtualCurrency = "SL",
				Amount = Silver
			};
			PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
			                                             {
				// Cleared first in each callback so waiting coroutines resume even if the lines
				// below throw.
				Busy = false;
				LobbyInventory.SilverCoins = result.Balance;
				
				if(MainPanel.Instance)
				{
					MainPanel.Instance.UpdateInfo ();
				}
				
				if(NewInventory.Instance)
				{
					NewInventory.Instance.UpdateGoldSilverCoins ();
				}
				NewInventory.Instance.AddInventoryItem(item, 1);
				Debug.Log("Currency subsstract. Total: " + result.Balance);
				
			},
			                                             (error) => {
				Busy = false;
				Debug.Log("Got error substract currency");
				Debug.Log(error.ErrorDetails);
				
				if(PLobby.Instance)
				{
					PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
				}
			});
		}
	}
	
	/// <summary>
	/// Buys a shop item with silver without a local balance check; the server's subtraction result
	/// decides. The item is granted through LobbyShop only after success, and the silver purchase
	/// is logged with the item name.
	/// </summary>
	public void ByItemInShopSilver(int Silver, ShopItem Item)
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "SL",
			Amount = Silver
		};
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			LobbyInventory.SilverCoins = result.Balance;
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}

			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			LobbyShop.Instance.ByItemItself(Item);

			if(GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.LogByWeapoonSilver (Silver, Item.ToString ());
			}

			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});
	}
	
	/// <summary>
	/// Gold counterpart of ByItemInShopSilver. After the subtraction succeeds it grants the item,
	/// then adds Gold to the running spend total, adds one to the goods count, and sends both
	/// totals to each analytics component that exists.
	/// </summary>
	public void ByItemInShopGold(int Gold, ShopItem Item)
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "GL",
			Amount = Gold
		};
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			LobbyInventory.GoldCoins = result.Balance;
			
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			LobbyShop.Instance.ByItemItself(Item);
			if(GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.LogByWeapoonInGold (Gold);
			}

			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
			
			GameInfo.GoldSpend += Gold;
			GameInfo.GoodsByed ++;
			
			if( GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.SendTotalSpendGold();
				GoldAnalytics.Instance.SendTotalByedGoods();
			}
			if( LevelAnalytics.Instance)
			{
				LevelAnalytics.Instance.SendTotalSpendGold();
				LevelAnalytics.Instance.SendTotalByedGoods();
			}
			
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});
	}
	
	/// <summary>
	/// Rents Item for NumDays. A positive price sends a GL subtraction and the rental is granted in
	/// its success callback. A price of 0 or less grants the rental at once without contacting the
	/// server.
	/// </summary>
	public void RentItemInGold(int Gold, ShopItem Item, int NumDays)
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "GL",
			Amount = Gold
		};

		if(Gold > 0){
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			LobbyInventory.GoldCoins = result.Balance;
			
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			LobbyShop.Instance.RentItemItself(Item, NumDays);
			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
				
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});

		// These counter and analytics updates run as soon as the request is sent, before its
		// result arrives.
		GameInfo.GoldSpend += Gold;
		GameInfo.GoodsByed ++;
		
		if( GoldAnalytics.Instance)
		{
			GoldAnalytics.Instance.SendTotalSpendGold();
			GoldAnalytics.Instance.SendTotalByedGoods();
		}
		if( LevelAnalytics.Instance)
		{
			LevelAnalytics.Instance.SendTotalSpendGold();
			LevelAnalytics.Instance.SendTotalByedGoods();
		}
		}else{
			
			LobbyShop.Instance.RentItemItself(Item, NumDays);
		}
	}
	
	/// <summary>
	/// Buys Skin with gold; after success the skin is granted through LobbyShop, the purchase is
	/// logged with its name, and the spend and goods totals are updated and sent.
	/// </summary>
	public void BySkinInGold(int Gold, PlayerSkin Skin)
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "GL",
			Amount = Gold
		};
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			LobbyInventory.GoldCoins = result.Balance;
			
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			LobbyShop.Instance.BySkinItself(Skin);
			
			if(GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.BySkin ( Gold, Skin.ToString ());
			}

			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
			
			GameInfo.GoldSpend += Gold;
			GameInfo.GoodsByed ++;
			
			if( GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.SendTotalSpendGold();
				GoldAnalytics.Instance.SendTotalByedGoods();
			}
			if( LevelAnalytics.Instance)
			{
				LevelAnalytics.Instance.SendTotalSpendGold();
				LevelAnalytics.Instance.SendTotalByedGoods();
			}
			
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});
	}
	
	/// <summary>
	/// Upgrades Item to UpgradeNum after the server deducts Gold. Here the spend totals and
	/// analytics are sent before LobbyShop applies the upgrade, all inside the success callback.
	/// </summary>
	public void ByUpgradeInShopGold(int Gold, ShopItem Item, int UpgradeNum)
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "GL",
			Amount = Gold
		};
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			LobbyInventory.GoldCoins = result.Balance;
			
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			GameInfo.GoldSpend += Gold;
			GameInfo.GoodsByed ++;
			
			if( GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.SendTotalSpendGold();
				GoldAnalytics.Instance.SendTotalByedGoods();
			}
			if( LevelAnalytics.Instance)
			{
				LevelAnalytics.Instance.SendTotalSpendGold();
				LevelAnalytics.Instance.SendTotalByedGoods();
			}
			LobbyShop.Instance.ByUpgradeItself(Item, UpgradeNum);
			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
			
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});
	}
	
	
	/// <summary>
	/// Silver counterpart of ByUpgradeInShopGold. It has no spend-total updates; it logs the
	/// upgrade with the item name instead.
	/// </summary>
	public void ByUpgradeInShopSilver(int Silver, ShopItem Item, int UpgradeNum)
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "SL",
			Amount = Silver
		};
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			LobbyInventory.SilverCoins = result.Balance;
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			LobbyShop.Instance.ByUpgradeItself(Item, UpgradeNum);
			
			if(GoldAnalytics.Instance)
			{
				GoldAnalytics.Instance.LogByUpdateWeapoonSilver (Silver, Item.ToString ());
			}
			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});
	}
	
	/// <summary>
	/// Credits Silver to SL on the server and mirrors the returned balance locally and in the UI;
	/// failures are shown in an error window when the lobby exists.
	/// </summary>
	public void AddSilverCoins(int Silver)
	{
		var request = new AddUserVirtualCurrencyRequest
		{VirtualCurrency = "SL",
			Amount = Silver
		};
		PlayFabClientAPI.AddUserVirtualCurrency(request, (result) => 
		                                        {
			LobbyInventory.SilverCoins = result.Balance;
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			
			Debug.Log("Currency added. Total: " + result.Balance);
			
			
		},
		                                        (error) => {
			Debug.Log("Got error Add currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
			
		});
	}
	
	/// <summary>
	/// Subtracts Gold from GL. On success it stores the new balance, then calls
	/// LobbyInventory.NewAccount and starts LogIn's SetAllUserData coroutine on this persistent
	/// component. Both run only after the server has confirmed the subtraction.
	/// </summary>
	public void SubstractAllGold(int Gold )
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "GL",
			Amount = Gold
		};
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			LobbyInventory.GoldCoins = result.Balance;
			
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			
			LobbyInventory.NewAccount();
			Debug.Log("Gold: " + LobbyInventory.GoldCoins);
			StartCoroutine(LogIn.Instance.SetAllUserData());

			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});
	}
	
	
	/// <summary>
	/// Silver version of SubstractAllGold without the account reset; a failure is only logged and
	/// shows no error window.
	/// </summary>
	public void SubstractAllSilver(int Silver )
	{
		var request = new SubtractUserVirtualCurrencyRequest
		{VirtualCurrency = "SL",
			Amount = Silver
		};
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) => 
		                                             {
			LobbyInventory.SilverCoins = result.Balance;
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			
			Debug.Log("Currency subsstract. Total: " + result.Balance);
			
		},
		                                             (error) => {
			Debug.Log("Got error substract currency");
			Debug.Log(error.ErrorDetails);
		});
	}
	
	/// <summary>
	/// Credits Gold to GL on the server and stores the returned balance locally, so the shown value
	/// comes from the server rather than local addition.
	/// </summary>
	public void AddGoldCoins(int Gold)
	{
		var request = new AddUserVirtualCurrencyRequest
		{VirtualCurrency = "GL",
			Amount = Gold
		};
		PlayFabClientAPI.AddUserVirtualCurrency(request, (result) => 
		                                        {
			Debug.Log("Currency added. Total: " + result.Balance);
			
			LobbyInventory.GoldCoins = result.Balance;
			if(MainPanel.Instance)
			{
				MainPanel.Instance.UpdateInfo ();
			}
			
			if(NewInventory.Instance)
			{
				NewInventory.Instance.UpdateGoldSilverCoins ();
			}
			
		},
		                                        (error) => {
			Debug.Log("Got error Add currency");
			Debug.Log(error.ErrorDetails);
			
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
			
		});
	}
	//------------------STATS-------------------
	
	public void AddToUserData(DataType ChangeData, int AddValue)
	{
		// Start of AddToUserData: a read-modify-write of one PlayFab statistic. It fetches all
		// statistics, reads the one selected by ChangeData (missing counts as 0), writes back the
		// sum and mirrors it into GameInfo. Example: KillsTotal is 12 and AddValue is 3, so 15 is
		// written and stored in GameInfo.KillsTotal.
		int TempValue = 0;

		
		var InfoRequest = new GetUserStatisticsRequest{
			
		};
		
		PlayFabClientAPI.GetUserStatistics(InfoRequest, (result) =>
		                                             {
			// A player with no statistics at all gets TotalRounds written as 0, whatever
			// ChangeData asked for; AddValue is dropped in that case.
			if(result.UserStatistics.Count == 0 )
			{
				Debug.Log("No user data available");
				WriteSpecificData("TotalRounds", 0);
			
				}else{

			
			// Each branch pairs a DataType with its server key; Experience is stored under
			// TotalXP, so the names differ there.
			if(ChangeData == DataType.Level)
			{    
				 result.UserStatistics.TryGetValue("PlayerLevel",out TempValue);
				
				WriteSpecificData("PlayerLevel", TempValue + AddValue);
				// The local copy is set from the computed sum right away and does not wait for
				// WriteSpecificData to confirm.
				GameInfo.PlayerLevel = TempValue + AddValue;
				
				if(GoldAnalytics.Instance)
				{
					GoldAnalytics.Instance.SendPlayerLevel();
				}
				if(LevelAnalytics.Instance)
				{
					LevelAnalytics.Instance.SendPlayerLevel();
				}
				
			} else if(ChangeData == DataType.KillsTotal)
			{
				result.UserStatistics.TryGetValue("KillsTotal", out TempValue);
				
				WriteSpecificData("KillsTotal", TempValue + AddValue);
				GameInfo.KillsTotal = TempValue + AddValue;
				
			} else if(ChangeData == DataType.HeadShots)
			{
				result.UserStatistics.TryGetValue("HeadShots", out TempValue);
				
				WriteSpecificData("HeadShots", TempValue + AddValue);
				GameInfo.HeadShots = TempValue + AddValue;
				
			} else if(ChangeData == DataType.DeathTotal)
			{
				result.UserStatistics.TryGetValue("DeathTotal", out TempValue);
				
				WriteSpecificData("DeathTotal", TempValue + AddValue);
				GameInfo.DeathTotal = TempValue +  AddValue;
				
			} else if(ChangeData == DataType.TotalRounds)
			{
				result.UserStatistics.TryGetValue("TotalRounds", out TempValue);
				
				WriteSpecificData("TotalRounds", TempValue + AddValue);
				GameInfo.TotalRounds = TempValue + AddValue;
				
				// Only level and round changes are pushed to the analytics components; the other
				// statistics update just the server and GameInfo.
				if(GoldAnalytics.Instance)
				{
					GoldAnalytics.Instance.SendTotalRounds();
				}
				if(LevelAnalytics.Instance)
				{
					LevelAnalytics.Instance.SendTotalRounds();
				}
				
			} else if(ChangeData == DataType.Experience)
			{
				result.UserStatistics.TryGetValue("TotalXP", out TempValue);
				
				WriteSpecificData("TotalXP", TempValue + AddValue);
				GameInfo.Experience = TempValue + AddValue;
				
			}
				}
		},
		                                             (error) => {
			Debug.Log("Got error retrieving user data:");
			Debug.Log(error.ErrorMessage);
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
		});
	}
	
	/// <summary>
	/// Overwrites one named statistic with Data using a single-entry dictionary. The callers work
	/// out the final value, so this sets a value and does not add to it. Success is only logged; a
	/// failure is shown in the lobby's error window when the lobby exists.
	/// </summary>
	public void WriteSpecificData(string Statistic, int Data)
	{
		var request = new UpdateUserStatisticsRequest {
			
			UserStatistics = new System.Collections.Generic.Dictionary <string, int>{
				{ Statistic, Data }
			}
		};
		
		PlayFabClientAPI.UpdateUserStatistics(request, (result) =>{
			Debug.Log("Successfully updated user data " + Statistic + " " +  Data);
		}, (error) => {
			Debug.Log("ErrorUpdate user data");
			Debug.Log(error.ErrorDetails);
			if(PLobby.Instance)
			{
				PLobby.Instance.ShowErrorWindow(error.ErrorMessage);
			}
			
		});
	}
}
