using UnityEngine;

/// <summary>
/// The player's coins, weapons and skins. The data is static, so it outlives scene loads; a new
/// account starts with the MP5, the Glock, the knife and grenades, owned and equipped.
/// </summary>
public class LobbyInventory : MonoBehaviour
{
	public static LobbyInventory Instance { get; private set; }

	public static int SilverCoins;
	public static int GoldCoins;
	/// <summary>Silver before the match, so the match's earnings can be shown.</summary>
	public static int OldSilverCoins;
	/// <summary>Silver earned in the current round, paid out at its end.</summary>
	public static int LevelSilverCoins;

	public static WeaponShopData MP5Shop, UZIShop, AK47Shop, M14Shop, ShotgunShop, ShotgunBlokyShop, SniperShop;
	public static WeaponShopData MP5ModShop, UZIModShop, AK47ModShop, AKSUShop, M14ModShop, SWDShop;
	public static WeaponShopData GlokShop, BerettaShop, DesertEagleShop;
	public static WeaponShopData KnifeShop, HatchetShop, KarambitShop, KatanaShop;
	public static WeaponShopData GrenadeShop, BazookaShop;

	public static SkinShopData RiotCop, StandartGirl, Avanger, Biker, Pool, Mortal, Anime;

	static LobbyInventory()
	{
		NewAccount();
	}

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Puts every weapon and skin back to a new account's state; the coins stay, they live on the
	/// server. Prices are in silver (the Karambit's in gold), unlock levels are ranks, upgrade
	/// prices follow Weight, and only the MP5, AK47, M14, UZI, sniper, both shotguns and the Desert
	/// Eagle are upgraded. The rented weapons (the Mod ones, AKSU, SVD) have no price or level.
	/// </summary>
	public static void NewAccount()
	{
		//                            price unlock damage fireRate accuracy minAcc range weight mag reserve
		MP5Shop          = new WeaponShopData( 300,  1,  20, 0.09f, 70, 35,  60,  600, 30,  90);
		UZIShop          = new WeaponShopData( 600,  3,  18, 0.07f, 62, 30,  50,  700, 32,  96);
		AK47Shop         = new WeaponShopData(1200,  5,  30, 0.11f, 72, 35, 100, 1000, 30,  90);
		ShotgunShop      = new WeaponShopData(1000,  6,  18, 0.9f,  55, 30,  30,  900,  8,  32);
		M14Shop          = new WeaponShopData(1800,  8,  28, 0.1f,  78, 40, 110, 1300, 30,  90);
		ShotgunBlokyShop = new WeaponShopData(2200, 10,  22, 0.8f,  58, 30,  35, 1500,  8,  40);
		SniperShop       = new WeaponShopData(3000, 12, 110, 1.5f,  88, 20, 300, 2000, 10,  30);
		MP5ModShop       = new WeaponShopData(   0,  0,  24, 0.08f, 78, 40, 120,    0, 30, 120);
		UZIModShop       = new WeaponShopData(   0,  0,  27, 0.09f, 72, 35,  90,    0, 25, 100);
		AK47ModShop      = new WeaponShopData(   0,  0,  34, 0.11f, 80, 40, 150,    0, 30, 120);
		AKSUShop         = new WeaponShopData(   0,  0,  26, 0.08f, 68, 35,  80,    0, 30, 120);
		M14ModShop       = new WeaponShopData(   0,  0,  32, 0.09f, 82, 45, 150,    0, 30, 120);
		SWDShop          = new WeaponShopData(   0,  0,  90, 1f,    86, 25, 300,    0, 10,  40);
		GlokShop         = new WeaponShopData( 200,  1,  18, 0.25f, 68, 40,  45,    0, 17,  51);
		BerettaShop      = new WeaponShopData( 400,  2,  22, 0.3f,  70, 40,  50,    0, 15,  45);
		DesertEagleShop  = new WeaponShopData( 900,  7,  45, 0.5f,  72, 35,  70,  800,  7,  28);
		KnifeShop        = new WeaponShopData( 100,  1,  50, 0.5f,  90, 90,   3,    0,  0,   0);
		HatchetShop      = new WeaponShopData( 500,  3,  75, 0.7f,  90, 90, 3.5f,   0,  0,   0);
		KarambitShop     = new WeaponShopData(  60,  4,  65, 0.45f, 90, 90,   3,    0,  0,   0);
		KatanaShop       = new WeaponShopData(1500,  9,  95, 0.8f,  90, 90,   4,    0,  0,   0);
		GrenadeShop      = new WeaponShopData(  10,  1, 100, 1.5f,   0,  0,  30,    0,  0,   0);
		BazookaShop      = new WeaponShopData(2500, 14, 120, 2f,    80, 40, 200,    0,  1,   6);

		foreach (WeaponShopData starter in new[] { MP5Shop, GlokShop, KnifeShop, GrenadeShop })
		{
			starter.Level = 1;
			starter.Byed = true;
			starter.Selected = true;
		}

		RiotCop = new SkinShopData();
		StandartGirl = new SkinShopData();
		Avanger = new SkinShopData();
		Biker = new SkinShopData();
		Pool = new SkinShopData();
		Mortal = new SkinShopData();
		Anime = new SkinShopData();

		AddAllAmmo();
	}

	/// <summary>Fills every weapon's magazine and reserve.</summary>
	public static void AddAllAmmo()
	{
		foreach (WeaponShopData weapon in new[] { MP5Shop, UZIShop, AK47Shop, M14Shop, ShotgunShop, ShotgunBlokyShop, SniperShop,
			MP5ModShop, UZIModShop, AK47ModShop, AKSUShop, M14ModShop, SWDShop, GlokShop, BerettaShop, DesertEagleShop,
			KnifeShop, HatchetShop, KarambitShop, KatanaShop, GrenadeShop, BazookaShop })
		{
			weapon.Ammo = weapon.MaxAmmo;
			weapon.TotalAmmo = weapon.TotalAmmoConst;
		}
	}

	// The earlier lobby's calls: the coins, rank and statistics are shown by MainPanel.

	public void UpdatePlayerPrefs()
	{
		if (MainPanel.Instance)
			MainPanel.Instance.UpdateInfo();
	}

	public void ShowAllPlayerPrefs()
	{
		if (MainPanel.Instance)
			MainPanel.Instance.Show();
	}

	public void HideAllPlayerPrefs()
	{
		if (MainPanel.Instance)
			MainPanel.Instance.Hide();
	}

	/// <summary>Asks the earlier lobby's server for the saved inventory.</summary>
	public void AskInventoryFromServer()
	{
		if (Lobby.Instance)
			Lobby.Instance.LoadFromCloud();
	}
}
