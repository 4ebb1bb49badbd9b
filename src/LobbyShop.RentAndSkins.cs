using UnityEngine;

public partial class LobbyShop : MonoBehaviour
{
	/// <summary>What the shop shows: its page and the item on it.</summary>
	public static class ShopInterface
	{
		public static ShopCategory SelectedCategory;
		public static ShopItem SelectedItem;
	}

	#region Rent

	/// <summary>
	/// A paid (or awarded) rental: the weapon is owned until PRent's expiry and becomes the
	/// equipped primary weapon, then the choice is saved and the panel refreshed.
	/// </summary>
	public void RentItemItself(ShopItem Item, int Days)
	{
		WeaponShopData weapon = RentedWeapon(Item);
		if (weapon == null)
			return;
		if (PRent.Instance)
			PRent.Instance.RentItem(Item, Days);
		weapon.Byed = true;
		UnselectAllPrimaryWeapoons();
		weapon.Selected = true;
		StartCoroutine(LogIn.Instance.SetActiveWeapoonUserData());
		FillWeapoonParameters();
		CalculatePriceAndAbility();
	}

	/// <summary>
	/// The rent part of the panel: a rented weapon shows its time left and the select buttons, one
	/// not rented offers the rent button and the day choice. Other items hide them, except the
	/// Karambit on sale, which is offered through the rent button.
	/// </summary>
	void UpdateRentInfo()
	{
		WeaponShopData weapon = RentedWeapon(ShopInterface.SelectedItem);
		bool offered = weapon != null && !weapon.Byed;
		Rent1DayT.gameObject.SetActive(offered);
		Rent5DaysT.gameObject.SetActive(offered);
		Rent14DaysT.gameObject.SetActive(offered);
		if (weapon == null)
		{
			if (ShopInterface.SelectedItem != ShopItem.Karambit || LobbyInventory.KarambitShop.Level > 0
				|| GameInfo.PlayerLevel < LobbyInventory.KarambitShop.UnlockOnLev)
				RentHardButton.SetActive(false);
			return;
		}
		RentHardButton.SetActive(offered);
		SelectButton.SetActive(weapon.Byed && !weapon.Selected);
		UnSelectButton.SetActive(weapon.Byed && weapon.Selected);
		if (weapon.Byed && PRent.Instance)
		{
			int days, hours, minutes, seconds;
			PRent.Instance.GetRentTime(ShopInterface.SelectedItem, out days, out hours, out minutes, out seconds);
			string left = days + "d " + hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
			InfoText.text = (GameInfo.Lang == "RU" ? MenuLang.EndRentRU : GameInfo.Lang == "UA" ? MenuLang.EndRentUA : "END OF RENT: ") + left;
		}
	}

	/// <summary>The record of a weapon that is rented, not bought; null for the others.</summary>
	static WeaponShopData RentedWeapon(ShopItem Item)
	{
		switch (Item)
		{
			case ShopItem.AK47Mod: return LobbyInventory.AK47ModShop;
			case ShopItem.AKSU: return LobbyInventory.AKSUShop;
			case ShopItem.M14Mod: return LobbyInventory.M14ModShop;
			case ShopItem.MP5Mod: return LobbyInventory.MP5ModShop;
			case ShopItem.UZIMod: return LobbyInventory.UZIModShop;
			case ShopItem.SWD: return LobbyInventory.SWDShop;
			default: return null;
		}
	}

	#endregion

	#region Skins

	/// <summary>A bought (or awarded) skin is owned and worn, and saved.</summary>
	public void BySkinItself(PlayerSkin Skin)
	{
		SkinShopData record = SkinRecord(Skin);
		if (record != null)
			record.Byed = true;
		GameInfo.MySkin = Skin;
		StartCoroutine(LogIn.Instance.SetSkinUserData());
		CheckAvalSkins();
	}

	/// <summary>The skin window's step back, the reverse of NextSkin.</summary>
	public void PrevSkin()
	{
		TempSkin = TempSkin == PlayerSkin.Soldier ? PlayerSkin.Anime : TempSkin - 1;
		ApplyMenuSkin(TempSkin);
		CheckAvalSkins();
	}

	/// <summary>Dresses both team models of the skin window in a skin.</summary>
	public void ApplyMenuSkin(PlayerSkin Skin)
	{
		SkinTerror.material = GameInfo.Instance.GetPlayerSkinMaterial("Terror", Skin, false, false);
		SkinContra.material = GameInfo.Instance.GetPlayerSkinMaterial("Contra", Skin, false, false);
		PlayerSkinName.text = Skin.ToString().ToUpper();
	}

	/// <summary>Dresses the main menu's model in the skin the player wears.</summary>
	public void ApplyGameSkin()
	{
		MainMenuSkin.material = GameInfo.Instance.GetPlayerSkinMaterial("Terror", GameInfo.MySkin, false, false);
	}

	/// <summary>The skin window's buttons for the skin shown: buy it, or wear it, or it is worn.</summary>
	public void CheckAvalSkins()
	{
		bool owned = SkinOwned(TempSkin);
		BySkinButton.SetActive(!owned);
		SelectSkinButton.SetActive(owned && TempSkin != GameInfo.MySkin);
		UnSelectSkinButton.SetActive(owned && TempSkin == GameInfo.MySkin);
	}

	/// <summary>After the profile is loaded: a worn skin that is not owned falls back to the free one.</summary>
	public void LoadGameSkin()
	{
		if (!SkinOwned(GameInfo.MySkin))
			GameInfo.MySkin = PlayerSkin.Soldier;
		ApplyGameSkin();
	}

	static bool SkinOwned(PlayerSkin Skin)
	{
		SkinShopData record = SkinRecord(Skin);
		return record == null || record.Byed;
	}

	/// <summary>The ownership record of a skin (saved as "Skin..." statistics); the Soldier is free and has none.</summary>
	static SkinShopData SkinRecord(PlayerSkin Skin)
	{
		switch (Skin)
		{
			case PlayerSkin.Ranger: return LobbyInventory.RiotCop;
			case PlayerSkin.SoldierGirl: return LobbyInventory.StandartGirl;
			case PlayerSkin.Sniper: return LobbyInventory.Avanger;
			case PlayerSkin.Specnaz: return LobbyInventory.Biker;
			case PlayerSkin.Pool: return LobbyInventory.Pool;
			case PlayerSkin.Mortal: return LobbyInventory.Mortal;
			case PlayerSkin.Anime: return LobbyInventory.Anime;
			default: return null;
		}
	}

	#endregion
}
