/*
 * Drives the lobby shop panel for whichever ShopItem is held in ShopInterface.SelectedItem.
 * CalculatePriceAndAbility first hides the state buttons and clears the info text. It then reads
 * that item's entry in LobbyInventory (Level, UnlockOnLev, Price, Selected), together with
 * GameInfo.PlayerLevel and the coin balances, to show one state: locked, buyable, too expensive,
 * owned but not selected, or owned and selected. It finishes by calling UpdateUpgradeInfo and
 * UpdateRentInfo so the rest of the panel follows the same selection. ByItem passes the selected
 * item's Price and enum value to PShop.Instance.ByItemInShopSilver and then disables the buy
 * button, which in this file only CalculatePriceAndAbility makes interactable again.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class LobbyShop : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the button state from values read at call time and subscribes to nothing, so it has
	/// to be called again after the selection, player level, coin balance or ownership flags
	/// change, or the panel keeps showing the old state.
	/// </summary>
	public void CalculatePriceAndAbility()
	{
		// Everything is cleared first so each branch only has to switch on what its own state
		// needs; without this a lock message or Select button left from the previously viewed item
		// would stay visible.
		InfoText.text = string.Empty;
		ByButton.SetActive(false);
		LockButton.SetActive(false);
		SelectButton.SetActive(false);
		UnSelectButton.SetActive(false);

		// The branches compare the enum in a fixed order and stop at the first match. A value with
		// no branch leaves these four buttons hidden and the text empty, yet the upgrade and rent
		// refresh at the end still runs.
		if (ShopInterface.SelectedItem == ShopItem.Ak47)
		{
			// A Level of 0 is handled as not yet acquired and leads to the lock or buy states; any
			// other value, negative ones included, goes to the select/unselect states.
			if (LobbyInventory.AK47Shop.Level == 0)
			{
				// The unlock test is inclusive: with PlayerLevel 5 and UnlockOnLev 5 the item is
				// unlocked, while with PlayerLevel 4 it stays locked and shows the level message.
				if (GameInfo.PlayerLevel >= LobbyInventory.AK47Shop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					// Affordability also uses >=, so an exact balance is enough: SilverCoins 300
					// against Price 300 enables the button, while 299 leaves it visible but not
					// interactable.
					if (LobbyInventory.SilverCoins >= LobbyInventory.AK47Shop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						// The label is set from Price in both branches, so the cost is shown even
						// when the player cannot pay; only the interactable flag differs between
						// them.
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.AK47Shop.Price.ToString();

					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.AK47Shop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					// A locked item shows the lock button and no buy button, so the coin check is
					// skipped entirely and the balance plays no part until the level requirement
					// is met.
					LockButton.SetActive(true);
					// The "00" format pads to at least two digits: UnlockOnLev 7 shows "07", 12
					// shows "12", and 105 shows "105" unchanged.
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.AK47Shop.UnlockOnLev.ToString("00");
				}

				// Select and UnSelect stay hidden for any item with Level 0, whether it is locked
				// or merely unbought.
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				// Owned items hide buy and lock; Selected false offers the Select button and true
				// offers UnSelect, so within this branch the two are never active at the same
				// time.
				if (LobbyInventory.AK47Shop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);

					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);

					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}

		}
		else if (ShopInterface.SelectedItem == ShopItem.M14)
		{
			// M14 follows the same layout as the AK47 block, reading LobbyInventory.M14Shop and
			// comparing against the silver balance.
			if (LobbyInventory.M14Shop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.M14Shop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					// Example: with SilverCoins 1200 and Price 1500 the buy button reads "1500"
					// but stays disabled until the balance reaches 1500 and this method runs
					// again.
					if (LobbyInventory.SilverCoins >= LobbyInventory.M14Shop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.M14Shop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.M14Shop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.M14Shop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.M14Shop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);

					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);

					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.MP5)
		{
			// MP5 uses the same rules with LobbyInventory.MP5Shop. Each item block carries its own
			// copy of the state logic, so a change to the rules has to be repeated in every block
			// to keep the items consistent.
			if (LobbyInventory.MP5Shop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.MP5Shop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.MP5Shop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.MP5Shop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.MP5Shop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.MP5Shop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.MP5Shop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);

					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);

					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.UZI)
		{
			// UZI block, same rules against LobbyInventory.UZIShop and SilverCoins.
			if (LobbyInventory.UZIShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.UZIShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.UZIShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.UZIShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.UZIShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.UZIShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.UZIShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Sniper)
		{
			// Sniper block, same rules against LobbyInventory.SniperShop; its lock message shows
			// SniperShop.UnlockOnLev padded to two digits like the others.
			if (LobbyInventory.SniperShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.SniperShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.SniperShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.SniperShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.SniperShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.SniperShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.SniperShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Shotgun)
		{
			// Shotgun reads only ShotgunShop; ShotgunBloky below is a separate enum value with its
			// own entry, so owning or selecting one does not change the buttons shown for the
			// other.
			if (LobbyInventory.ShotgunShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.ShotgunShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.ShotgunShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.ShotgunShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.ShotgunShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.ShotgunShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.ShotgunShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.ShotgunBloky)
		{
			// ShotgunBloky block, same rules against LobbyInventory.ShotgunBlokyShop.
			if (LobbyInventory.ShotgunBlokyShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.ShotgunBlokyShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.ShotgunBlokyShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.ShotgunBlokyShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.ShotgunBlokyShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.ShotgunBlokyShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.ShotgunBlokyShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Beretta)
		{
			// Beretta block, same rules against LobbyInventory.BerettaShop and the silver balance.
			if (LobbyInventory.BerettaShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.BerettaShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.BerettaShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.BerettaShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.BerettaShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.BerettaShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.BerettaShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Glok)
		{
			// Glok block, same rules against LobbyInventory.GlokShop.
			if (LobbyInventory.GlokShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.GlokShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.GlokShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.GlokShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.GlokShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.GlokShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.GlokShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.DesertEagle)
		{
			// DesertEagle block, same rules against LobbyInventory.DesertEagleShop.
			if (LobbyInventory.DesertEagleShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.DesertEagleShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.DesertEagleShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.DesertEagleShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.DesertEagleShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.DesertEagleShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.DesertEagleShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Hatchet)
		{
			// Hatchet block, same rules against LobbyInventory.HatchetShop.
			if (LobbyInventory.HatchetShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.HatchetShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.HatchetShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.HatchetShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.HatchetShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.HatchetShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.HatchetShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Knife)
		{
			// Knife block, same rules against LobbyInventory.KnifeShop.
			if (LobbyInventory.KnifeShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.KnifeShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.KnifeShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.KnifeShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.KnifeShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.KnifeShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.KnifeShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Karambit)
		{
			// Karambit differs from the other blocks: while unowned and unlocked it hides
			// ByButton, shows RentHardButton in its place, and compares GoldCoins rather than
			// SilverCoins with Price.
			if (LobbyInventory.KarambitShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.KarambitShop.UnlockOnLev)
				{
					LockButton.SetActive(false);

					ByButton.SetActive(false);
					RentHardButton.SetActive(true);

					// Example: GoldCoins 50 with Price 40 enables RentHardButton labelled "40";
					// GoldCoins 30 leaves it shown but disabled with the same label.
					if (LobbyInventory.GoldCoins >= LobbyInventory.KarambitShop.Price)
					{
						RentHardButton.GetComponent<Button>().interactable = true;
						
						RentHardButton.GetComponentInChildren<Text>().text = LobbyInventory.KarambitShop.Price.ToString();
					}
					else
					{
						RentHardButton.GetComponentInChildren<Text>().text = LobbyInventory.KarambitShop.Price.ToString();
						RentHardButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.KarambitShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				// Once owned, Karambit returns to the shared select/unselect states used by every
				// other item.
				if (LobbyInventory.KarambitShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Katana)
		{
			// Katana block, back to the silver-coin rules, reading LobbyInventory.KatanaShop.
			if (LobbyInventory.KatanaShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.KatanaShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.KatanaShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.KatanaShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.KatanaShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.KatanaShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.KatanaShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Grenade)
		{
			// Grenade block, same rules against LobbyInventory.GrenadeShop.
			if (LobbyInventory.GrenadeShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.GrenadeShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.GrenadeShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.GrenadeShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.GrenadeShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.GrenadeShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.GrenadeShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}
		else if (ShopInterface.SelectedItem == ShopItem.Bazooka)
		{
			// Bazooka is the last comparison; when nothing above matched, control falls through to
			// the refresh calls with the panel still in its cleared state.
			if (LobbyInventory.BazookaShop.Level == 0)
			{
				if (GameInfo.PlayerLevel >= LobbyInventory.BazookaShop.UnlockOnLev)
				{
					LockButton.SetActive(false);
					ByButton.SetActive(true);

					if (LobbyInventory.SilverCoins >= LobbyInventory.BazookaShop.Price)
					{
						ByButton.GetComponent<Button>().interactable = true;

						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.BazookaShop.Price.ToString();
					}
					else
					{
						ByButton.GetComponentInChildren<Text>().text = LobbyInventory.BazookaShop.Price.ToString();
						ByButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					LockButton.SetActive(true);
					InfoText.text = "UNBLOCK ON LEVEL: " + LobbyInventory.BazookaShop.UnlockOnLev.ToString("00");
				}
				
				SelectButton.SetActive(false);
				UnSelectButton.SetActive(false);
			}
			else
			{
				if (LobbyInventory.BazookaShop.Selected == false)
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(true);
					UnSelectButton.SetActive(false);
				}
				else
				{
					ByButton.SetActive(false);
					LockButton.SetActive(false);
					
					SelectButton.SetActive(false);
					UnSelectButton.SetActive(true);
				}
			}
		}

		// These run after every branch, including when no item matched, so the upgrade and rent
		// sections are refreshed from the same selection the buttons were just set for.
		UpdateUpgradeInfo();
		UpdateRentInfo();
	}

	/// <summary>
	/// Finds the selected item's entry, reads its Price, and hands it with the enum value to
	/// PShop.Instance.ByItemInShopSilver; this method changes no inventory fields itself.
	/// </summary>
	public void ByItem()
	{
		// The order of these checks differs from CalculatePriceAndAbility, but every test is an
		// equality on one enum value, so at most one branch can match and the order does not
		// change the result.
		if (ShopInterface.SelectedItem == ShopItem.MP5)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.MP5Shop.Price, ShopItem.MP5);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Ak47)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.AK47Shop.Price, ShopItem.Ak47);
		}
		else if (ShopInterface.SelectedItem == ShopItem.M14)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.M14Shop.Price, ShopItem.M14);
		}
		else if (ShopInterface.SelectedItem == ShopItem.UZI)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.UZIShop.Price, ShopItem.UZI);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Sniper)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.SniperShop.Price, ShopItem.Sniper);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Shotgun)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.ShotgunShop.Price, ShopItem.Shotgun);
		}
		else if (ShopInterface.SelectedItem == ShopItem.ShotgunBloky)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.ShotgunBlokyShop.Price, ShopItem.ShotgunBloky);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Glok)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.GlokShop.Price, ShopItem.Glok);
		}
		else if (ShopInterface.SelectedItem == ShopItem.DesertEagle)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.DesertEagleShop.Price, ShopItem.DesertEagle);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Beretta)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.BerettaShop.Price, ShopItem.Beretta);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Knife)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.KnifeShop.Price, ShopItem.Knife);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Karambit)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.KarambitShop.Price, ShopItem.Karambit);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Hatchet)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.HatchetShop.Price, ShopItem.Hatchet);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Katana)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.KatanaShop.Price, ShopItem.Katana);
		}
		else if (ShopInterface.SelectedItem == ShopItem.Bazooka)
		{
			PShop.Instance.ByItemInShopSilver(LobbyInventory.BazookaShop.Price, ShopItem.Bazooka);
		}

		// Runs after the purchase call and also when no branch matched. It disables the button
		// without hiding it, and the button stays disabled until CalculatePriceAndAbility runs
		// again and its coin check sets interactable back to true.
		ByButton.GetComponent<Button>().interactable = false;
	}
}
