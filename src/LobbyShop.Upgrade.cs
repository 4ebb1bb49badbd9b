/*
 * Prices and starts a weapon upgrade from the lobby shop, then applies a finished upgrade and
 * refreshes the screen. ByUpgrade turns off both upgrade buttons, finds the inventory entry of the
 * selected weapon, and computes a price from its Weight and current Level. Hard currency divides
 * Weight by a divisor for that level, soft currency multiplies it by a factor for that level, and
 * Mathf.RoundToInt rounds either result. The price, the item and the current level then go to
 * PShop.Instance. ByUpgradeItself takes an item and a level number, applies the next level, turns
 * the buttons back on, refreshes the parameters and prices, and starts a coroutine that stores the
 * gun data.
 */
using UnityEngine.UI;
using UnityEngine;

public partial class LobbyShop : MonoBehaviour
{

	/// <summary>
	/// Only the exact string "Hard" takes the gold path. Any other value, including "hard", "Soft"
	/// or null, is charged in silver. If the selected item is none of the eight weapons below, or
	/// its level is outside 1 to 5, no branch matches and nothing is sent to PShop.
	/// </summary>
	public void ByUpgrade(string Currency)
	{
		// Both buttons are turned off before any price is sent, so repeated taps cannot start more
		// purchase calls. In this file only ByUpgradeItself turns them back on, so when no branch
		// below matches, both buttons stay off.
		UpgradeHardButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
		UpgradeSoftButton.GetComponent<UnityEngine.UI.Button>().interactable = false;

		//MP5
		if (ShopInterface.SelectedItem == ShopItem.MP5)
		{
			// The current Level picks the price step. Every weapon block repeats the same table:
			// hard divisors 23.08, 18.75, 15, 12.5 and 11.1, and soft factors 0.5, 0.7, 1, 1.4 and
			// 2 for levels 1 to 5. Both prices therefore rise with each level.
			if (LobbyInventory.MP5Shop.Level == 1)
			{
				// Mathf.RoundToInt rounds an exact .5 to the nearest even integer. A Weight of 5
				// at level 1 gives a soft price of 2.5, which becomes 2, not 3.
				if (Currency == "Hard")
				{
					// Example at level 1 with Weight 100: 100 / 23.08 is about 4.33, which rounds
					// to 4 gold, and the soft price is 100 * 0.5 = 50 silver. The last argument is
					// the weapon's current level, not the level being bought.
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.MP5Shop.Weight / 23.08f)), ShopItem.MP5, 1);
				}
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 0.5f), ShopItem.MP5, 1);
			}

			else
			if (LobbyInventory.MP5Shop.Level == 2)
			{
				// Level 2 example with Weight 150: 150 / 18.75 is exactly 8 gold, and 150 * 0.7 =
				// 105 silver.
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.MP5Shop.Weight / 18.75f)), ShopItem.MP5, 2);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 0.7f), ShopItem.MP5, 2);
			}
			else
			if (LobbyInventory.MP5Shop.Level == 3)
			{
				// At level 3 the soft factor is 1, so the silver price is just Weight rounded to
				// an integer. With Weight 150 that is 150 silver, and the gold price is 150 / 15 =
				// 10.
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.MP5Shop.Weight / 15f)), ShopItem.MP5, 3);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 1f), ShopItem.MP5, 3);
			}
			else
			if (LobbyInventory.MP5Shop.Level == 4)
			{
				// Level 4 example with Weight 150: 150 / 12.5 = 12 gold, and 150 * 1.4 = 210
				// silver.
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.MP5Shop.Weight / 12.5f)), ShopItem.MP5, 4);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 1.4f), ShopItem.MP5, 4);
			}
			else
			if (LobbyInventory.MP5Shop.Level == 5)
			{
				// Level 5 is the highest level handled. A weapon at level 0 or 6 and above matches
				// no branch, so no purchase is sent. With Weight 100, 100 / 11.1 is about 9.01,
				// which gives 9 gold, and the soft price is 200 silver.
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.MP5Shop.Weight / 11.1f)), ShopItem.MP5, 5);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.MP5Shop.Weight * 2f), ShopItem.MP5, 5);
			}
		}
		//AK47
		else
		if (ShopInterface.SelectedItem == ShopItem.Ak47)
		{
			// The AK47 block uses the same five steps as MP5 but reads AK47Shop. A divisor or
			// factor changed in one block has to be changed in every weapon block, or that weapon
			// will be priced differently from the rest.
			if (LobbyInventory.AK47Shop.Level == 1)

			{
				// As in the MP5 block, hard currency divides Weight and any other currency string
				// multiplies it.
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.AK47Shop.Weight / 23.08f)), ShopItem.Ak47, 1);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 0.5f), ShopItem.Ak47, 1);
			}

			else
			if (LobbyInventory.AK47Shop.Level == 2)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.AK47Shop.Weight / 18.75f)), ShopItem.Ak47, 2);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 0.7f), ShopItem.Ak47, 2);
			}
			else
			if (LobbyInventory.AK47Shop.Level == 3)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.AK47Shop.Weight / 15f)), ShopItem.Ak47, 3);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 1f), ShopItem.Ak47, 3);
			}
			else
			if (LobbyInventory.AK47Shop.Level == 4)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.AK47Shop.Weight / 12.5f)), ShopItem.Ak47, 4);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 1.4f), ShopItem.Ak47, 4);
			}
			else
			if (LobbyInventory.AK47Shop.Level == 5)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.AK47Shop.Weight / 11.1f)), ShopItem.Ak47, 5);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.AK47Shop.Weight * 2f), ShopItem.Ak47, 5);
			}


		}
		//M14
		else
		if (ShopInterface.SelectedItem == ShopItem.M14)
		{
			// The M14 block follows the same table, reading M14Shop for both Level and Weight.
			if (LobbyInventory.M14Shop.Level == 1)

			{
				// The ShopItem passed here must match the inventory entry being read, or PShop
				// receives a price worked out for one weapon under another weapon's item.
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.M14Shop.Weight / 23.08f)), ShopItem.M14, 1);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 0.5f), ShopItem.M14, 1);
			}

			else
			if (LobbyInventory.M14Shop.Level == 2)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.M14Shop.Weight / 18.75f)), ShopItem.M14, 2);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 0.7f), ShopItem.M14, 2);
			}
			else
			if (LobbyInventory.M14Shop.Level == 3)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.M14Shop.Weight / 15f)), ShopItem.M14, 3);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 1f), ShopItem.M14, 3);
			}
			else
			if (LobbyInventory.M14Shop.Level == 4)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.M14Shop.Weight / 12.5f)), ShopItem.M14, 4);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 1.4f), ShopItem.M14, 4);
			}
			else
			if (LobbyInventory.M14Shop.Level == 5)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.M14Shop.Weight / 11.1f)), ShopItem.M14, 5);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.M14Shop.Weight * 2f), ShopItem.M14, 5);
			}
		}
		else

		//UZI

		if (ShopInterface.SelectedItem == ShopItem.UZI)
		{
			// The UZI block uses the same level steps, reading UZIShop.
			if (LobbyInventory.UZIShop.Level == 1)

			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.UZIShop.Weight / 23.08f)), ShopItem.UZI, 1);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 0.5f), ShopItem.UZI, 1);
			}

			else
			if (LobbyInventory.UZIShop.Level == 2)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.UZIShop.Weight / 18.75f)), ShopItem.UZI, 2);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 0.7f), ShopItem.UZI, 2);
			}
			else
			if (LobbyInventory.UZIShop.Level == 3)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.UZIShop.Weight / 15f)), ShopItem.UZI, 3);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 1f), ShopItem.UZI, 3);
			}
			else
			if (LobbyInventory.UZIShop.Level == 4)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.UZIShop.Weight / 12.5f)), ShopItem.UZI, 4);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 1.4f), ShopItem.UZI, 4);
			}
			else
			if (LobbyInventory.UZIShop.Level == 5)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.UZIShop.Weight / 11.1f)), ShopItem.UZI, 5);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.UZIShop.Weight * 2f), ShopItem.UZI, 5);
			}
		}
		else

		//Sniper

		if (ShopInterface.SelectedItem == ShopItem.Sniper)
		{
			// The Sniper block uses the same level steps, reading SniperShop.
			if (LobbyInventory.SniperShop.Level == 1)

			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.SniperShop.Weight / 23.08f)), ShopItem.Sniper, 1);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 0.5f), ShopItem.Sniper, 1);
			}

			else
			if (LobbyInventory.SniperShop.Level == 2)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.SniperShop.Weight / 18.75f)), ShopItem.Sniper, 2);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 0.7f), ShopItem.Sniper, 2);
			}
			else
			if (LobbyInventory.SniperShop.Level == 3)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.SniperShop.Weight / 15f)), ShopItem.Sniper, 3);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 1f), ShopItem.Sniper, 3);
			}
			else
			if (LobbyInventory.SniperShop.Level == 4)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.SniperShop.Weight / 12.5f)), ShopItem.Sniper, 4);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 1.4f), ShopItem.Sniper, 4);
			}
			else
			if (LobbyInventory.SniperShop.Level == 5)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.SniperShop.Weight / 11.1f)), ShopItem.Sniper, 5);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.SniperShop.Weight * 2f), ShopItem.Sniper, 5);
			}
		}
		else

		//Shotgun

		if (ShopInterface.SelectedItem == ShopItem.Shotgun)
		{
			// The Shotgun block uses the same level steps, reading ShotgunShop.
			if (LobbyInventory.ShotgunShop.Level == 1)

			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunShop.Weight / 23.08f)), ShopItem.Shotgun, 1);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 0.5f), ShopItem.Shotgun, 1);
			}

			else
			if (LobbyInventory.ShotgunShop.Level == 2)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunShop.Weight / 18.75f)), ShopItem.Shotgun, 2);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 0.7f), ShopItem.Shotgun, 2);
			}
			else
			if (LobbyInventory.ShotgunShop.Level == 3)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunShop.Weight / 15f)), ShopItem.Shotgun, 3);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 1f), ShopItem.Shotgun, 3);
			}
			else
			if (LobbyInventory.ShotgunShop.Level == 4)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunShop.Weight / 12.5f)), ShopItem.Shotgun, 4);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 1.4f), ShopItem.Shotgun, 4);
			}
			else
			if (LobbyInventory.ShotgunShop.Level == 5)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunShop.Weight / 11.1f)), ShopItem.Shotgun, 5);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunShop.Weight * 2f), ShopItem.Shotgun, 5);
			}
		}
		else


		//ShotgunBloky

		if (ShopInterface.SelectedItem == ShopItem.ShotgunBloky)
		{
			// ShotgunBloky reads its own entry, ShotgunBlokyShop, separate from ShotgunShop. The
			// two weapons keep their own Level and Weight and are priced independently, even
			// though the formulas match.
			if (LobbyInventory.ShotgunBlokyShop.Level == 1)

			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunBlokyShop.Weight / 23.08f)), ShopItem.ShotgunBloky, 1);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 0.5f), ShopItem.ShotgunBloky, 1);
			}

			else
			if (LobbyInventory.ShotgunBlokyShop.Level == 2)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunBlokyShop.Weight / 18.75f)), ShopItem.ShotgunBloky, 2);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 0.7f), ShopItem.ShotgunBloky, 2);
			}
			else
			if (LobbyInventory.ShotgunBlokyShop.Level == 3)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunBlokyShop.Weight / 15f)), ShopItem.ShotgunBloky, 3);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 1f), ShopItem.ShotgunBloky, 3);
			}
			else
			if (LobbyInventory.ShotgunBlokyShop.Level == 4)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunBlokyShop.Weight / 12.5f)), ShopItem.ShotgunBloky, 4);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 1.4f), ShopItem.ShotgunBloky, 4);
			}
			else
			if (LobbyInventory.ShotgunBlokyShop.Level == 5)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.ShotgunBlokyShop.Weight / 11.1f)), ShopItem.ShotgunBloky, 5);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.ShotgunBlokyShop.Weight * 2f), ShopItem.ShotgunBloky, 5);
			}
		}
		else

		//DesertEagle

		if (ShopInterface.SelectedItem == ShopItem.DesertEagle)
		{
			// DesertEagle is the last branch in the chain. A selected item not listed above falls
			// through, and both upgrade buttons stay off.
			if (LobbyInventory.DesertEagleShop.Level == 1)

			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.DesertEagleShop.Weight / 23.08f)), ShopItem.DesertEagle, 1);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 0.5f), ShopItem.DesertEagle, 1);
			}

			else
			if (LobbyInventory.DesertEagleShop.Level == 2)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.DesertEagleShop.Weight / 18.75f)), ShopItem.DesertEagle, 2);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 0.7f), ShopItem.DesertEagle, 2);
			}
			else
			if (LobbyInventory.DesertEagleShop.Level == 3)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.DesertEagleShop.Weight / 15f)), ShopItem.DesertEagle, 3);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 1f), ShopItem.DesertEagle, 3);
			}
			else
			if (LobbyInventory.DesertEagleShop.Level == 4)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.DesertEagleShop.Weight / 12.5f)), ShopItem.DesertEagle, 4);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 1.4f), ShopItem.DesertEagle, 4);
			}
			else
			if (LobbyInventory.DesertEagleShop.Level == 5)
			{
				if (Currency == "Hard")
					PShop.Instance.ByUpgradeInShopGoldInLobby(Mathf.RoundToInt((LobbyInventory.DesertEagleShop.Weight / 11.1f)), ShopItem.DesertEagle, 5);
				else
					PShop.Instance.ByUpgradeInShopSilver(Mathf.RoundToInt(LobbyInventory.DesertEagleShop.Weight * 2f), ShopItem.DesertEagle, 5);
			}
		}
	}

	/// <summary>
	/// Applies one upgrade step to Item and refreshes the shop view. UpgradeNum is treated as the
	/// current level. ByUpgrade sends that same current level to PShop, so if it is passed back
	/// here unchanged, a weapon at level 3 is set to 4.
	/// </summary>
	public void ByUpgradeItself(ShopItem Item, int UpgradeNum)
	{

		// The level change comes before the refresh calls below, so the parameters and prices they
		// produce follow the change rather than the old level.
		ApplyUpgradeSelectedWeapoon(Item, UpgradeNum + 1);
		// This re-enables the two buttons that ByUpgrade turned off, so a further upgrade can be
		// started.
		UpgradeHardButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
		UpgradeSoftButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
		// The weapon parameters are refilled before CalculatePriceAndAbility runs, so both refresh
		// steps take place after the level change.
		FillWeapoonParameters();
		CalculatePriceAndAbility();
		// A coroutine runs over later frames, so storing the gun data can still be in progress
		// after this method has returned and the buttons are already active again.
		StartCoroutine(LogIn.Instance.SetGunsUserData());
	}
}
