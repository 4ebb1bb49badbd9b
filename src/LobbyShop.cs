/*
 * Drives the lobby shop screen. Start hides every shop panel, preview model and the coins window,
 * and publishes this component through Instance. OpenShopButton shows the category view and swaps
 * the lobby buttons, and CloseShop undoes that. FillWeapoonParameters reads
 * LobbyShop.ShopInterface.SelectedItem and the matching LobbyInventory entry to fill the name,
 * ammo, stat texts and fill bars. The shared SelectedCategory and SelectedItem values are the
 * state these methods pass between each other, so SelectedItem must be set before
 * FillWeapoonParameters is called.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyShop : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, not Awake, so it stays null until this component's Start has run; any
	/// script that reads it from its own Awake or earlier can get null.
	/// </summary>
	public static LobbyShop	Instance	{get;	private	set;}

	public GameObject		ShopPanel;
	public GameObject		NextButton;
	public GameObject		PrevButton;
	public GameObject		PrimaryWeapoonButton;
	public GameObject		SecondaryWeapoonButton;
	public GameObject		ExplosivesWeapoonButton;
	public GameObject		MeeleWeapoonButton;
	public GameObject		AK47Model;
	public GameObject		BerettaModel;
	public GameObject		GrenadeModel;
	public GameObject		KnifeModel;
	public GameObject		AvatarModel;
	public Text 			NameWeapoonText;
	public Text 			MagazineCapacityText;
	public Text 			AddDamageText;
	public Text 			AddAccuracyText;
	public Text 			AddSpeedText;
	public Text 			AddMagazineText;
	public Text 			InfoText;
	public Text 			UpgradeText;
	public GameObject		PlayerContra;
	public GameObject		PlayerTerror;
	public GameObject		ShopByPanel;
	public GameObject		ShopUpgradePanel;
	public GameObject		GrenadeShopModel;
	public GameObject		BazookaShopModel;
	public GameObject		BerettaShopModel;
	public GameObject		GlokShopModel;
	public GameObject		DesertEagleShopModel;
	public GameObject		KnifeShopModel;
	public GameObject		HatchetShopModel;
	public GameObject		KatanaShopModel;
	public GameObject		AK47ShopModel;
	public GameObject		AK47ModShopModel;
	public GameObject		M14ShopModel;
	public GameObject		M14ModShopModel;
	public GameObject		MP5ShopModel;
	public GameObject		MP5ModShopModel;
	public GameObject		UZIShopModel;
	public GameObject		UZIModShopModel;
	public GameObject		AKSUShopModel;
	public GameObject		SWDShopModel;
	public GameObject		KarambitShopModel;
	public GameObject		SniperShopModel;
	public GameObject		ShotgunShopModel;
	public GameObject		ShotgunBlokyShopModel;
	public GameObject		LockButton;
	public GameObject		ByButton;
	public GameObject		SelectButton;
	public GameObject		UnSelectButton;
	public GameObject		UpgradeSoftButton;
	public GameObject		UpgradeHardButton;
	public GameObject		RentHardButton;
	public GameObject		GetMoreCoinsWindow;
	public GameObject		RewardedVideoActive;
	public GameObject		RewarderVideoAvalCoin;
	public GameObject		RewarderVideoAvalButton;
	public GameObject		GoldRevenueGO;
	public GameObject		RewarderVideoAvalButton2;
	public Text				DamageText;
	public Text 			AccuracyText;
	public Text 			SpeedText;
	public Image			DamageImg;
	public Image			AccuracyImg;
	public Image			SpeedImg;
	public Text				RewardedVideoInactive;
	public Text				RewardedVideoAvalTimer;
	public Text				RewardedVideoAvalTimer2;
	public int				TimerRewardVideo	=	20;
	public Toggle			Rent1DayT;
	public Toggle			Rent5DaysT;
	public Toggle			Rent14DaysT;

	public SkinnedMeshRenderer	SkinContra;
	public SkinnedMeshRenderer	SkinTerror;
	public GameObject			BySkinButton;
	public GameObject 			SelectSkinButton;
	public GameObject 			UnSelectSkinButton;
	public GameObject 			PlayerSkinPanel;
	public Text					PlayerSkinName;

	public SkinnedMeshRenderer	MainMenuSkin;
	
	Vector2 firstPressPos;
	PlayerSkin	TempSkin;
	float		InternalTimerRewardVideo;

	/// <summary>
	/// Leaves the shop fully closed whatever state the scene was saved in: shop, buy and upgrade
	/// panels off, the five category preview models off, item models cleared, navigation hidden and
	/// the skin window closed.
	/// </summary>
	void Start()
	{
		// Set first so that the helper calls below, and anything they trigger, can already reach
		// LobbyShop.Instance.
		Instance = this;
		CloseAllOpenShopWeapoons();
		ShopPanel.SetActive(false);
		ShopByPanel.SetActive(false);
		ShopUpgradePanel.SetActive(false);
		AK47Model.SetActive(false);
		BerettaModel.SetActive(false);
		GrenadeModel.SetActive(false);
		KnifeModel.SetActive(false);
		AvatarModel.SetActive(false);
		HidePrevNextButtons();
		// Scaled to zero instead of deactivated, so the window's GameObject and its scripts stay
		// active while nothing is drawn.
		GetMoreCoinsWindow.transform.localScale = new Vector3(0f,0f,0f);
		RewardVideoSetInactive();
		// Guarded because this reference may be left unassigned in the scene; the other references
		// here are used without a check and must be set.
		if (GoldRevenueGO)
			GoldRevenueGO.SetActive(false);
		// Runs last, after the weapon views are reset, so the skin panel also starts hidden.
		CloseSkinWindow();
	}

	/// <summary>
	/// Entry point from the lobby: marks the OpenShop category, shows the category view with its
	/// five preview models, and hides the lobby controls that would overlap it.
	/// </summary>
	public void OpenShopButton()
	{
		// Written before any view is shown, so later handlers that read the category see OpenShop.
		LobbyShop.ShopInterface.SelectedCategory = ShopCategory.OpenShop;
		ShopPanel.SetActive(true);
		AK47Model.SetActive(true);
		BerettaModel.SetActive(true);
		GrenadeModel.SetActive(true);
		KnifeModel.SetActive(true);
		AvatarModel.SetActive(true);
		// OptionsButton is checked for null, but Options.Instance itself is read without a check
		// and must exist when the shop opens.
		if(Options.Instance.OptionsButton)
			Options.Instance.OptionsButton.SetActive(false);
		// MainPanel may be absent, so the gold button is touched only when an instance exists;
		// PLobby.Instance below has no such check and must exist.
		if(MainPanel.Instance)
			MainPanel.Instance.AddGoldButton.SetActive(false);
		PLobby.Instance.BackButton.SetActive(true);
		PLobby.Instance.ServersOrStorePanel.SetActive(false);
		
		// Both analytics calls need GoldAnalytics.Instance, so with no analytics object in the
		// scene the shop still opens without logging.
		if(GoldAnalytics.Instance)
			GoldAnalytics.Instance.LogOpenShop();
		
		if (GoldAnalytics.Instance)
		{
			GoldAnalytics.Instance.LogOpenShopAfterAD();
		}
	}
	/// <summary>
	/// Reverses OpenShopButton: clears the shared category and item to None, hides the category
	/// view and navigation, and brings back the lobby Back, Options and gold buttons.
	/// </summary>
	public void CloseShop()
	{
		// Clearing both values means a later FillWeapoonParameters call matches no branch until a
		// new item is chosen.
		LobbyShop.ShopInterface.SelectedCategory = ShopCategory.None;
		LobbyShop.ShopInterface.SelectedItem = ShopItem.None;
		ShopPanel.SetActive(false);
		// Also switches ShopPanel off again; it hides only the five category preview models, not
		// the per-item shop models or the buy and upgrade panels.
		HideCategoryWeapoons();
		// Each arrow is switched off only when it is currently active.
		if(NextButton.activeSelf)
			NextButton.SetActive(false);
		if(PrevButton.activeSelf)	
			PrevButton.SetActive(false);
		// The Back button shown by OpenShopButton is hidden here.
		PLobby.Instance.BackButton.SetActive(false);
		if(Options.Instance.OptionsButton)
			Options.Instance.OptionsButton.SetActive(true);
		if(MainPanel.Instance)
			MainPanel.Instance.AddGoldButton.SetActive(true);
		// Cancels every Invoke or InvokeRepeating still pending on this component, so scheduled
		// calls cannot fire after the shop is closed.
		CancelInvoke();
	}
	/// <summary>
	/// Hides the five category preview models and the shop panel. It leaves the shared category and
	/// item values as they are; CloseShop is the method that resets them.
	/// </summary>
	public void HideCategoryWeapoons()
	{
		AK47Model.SetActive(false);
		BerettaModel.SetActive(false);
		GrenadeModel.SetActive(false);
		KnifeModel.SetActive(false);
		AvatarModel.SetActive(false);
		ShopPanel.SetActive(false);
	}
	/// <summary>
	/// Shows the model and stats of the item in ShopInterface.SelectedItem. Each branch activates
	/// one shop model, then writes name, ammo, damage, accuracy and speed. Damage bars are Damage /
	/// 150 and accuracy bars Accuracy / 90; Image clamps fillAmount to the 0..1 range. If no branch
	/// matches, the three stat texts stay empty and the name and ammo texts keep their previous
	/// values.
	/// </summary>
	public void FillWeapoonParameters()
	{
		// Runs before the branch below, so the SetActive(true) on the chosen item's model comes
		// after the reset of the shop models.
		CloseAllOpenShopWeapoons();
		// Cleared up front because the melee, grenade and launcher branches never write
		// AccuracyText, and grenade and launcher never write SpeedText; without this they would
		// show the last gun's numbers.
		DamageText.text = string.Empty;
		AccuracyText.text = string.Empty;
		SpeedText.text = string.Empty;

		if (LobbyShop.ShopInterface.SelectedItem == ShopItem.AK47)
		{
			AK47ShopModel.SetActive(true);
			NameWeapoonText.text = "AK47";
			// Shown as "MaxAmmo/TotalAmmo". For example, MaxAmmo 30 and TotalAmmo 90 display
			// "30/90".
			MagazineCapacityText.text = LobbyInventory.AK47Shop.MaxAmmo.ToString() + "/" + LobbyInventory.AK47Shop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.AK47Shop.Damage.ToString();
			// A damage of 30 gives 30 / 150 = 0.2 of the bar; any damage of 150 or more fills it.
			DamageImg.fillAmount = LobbyInventory.AK47Shop.Damage / 150f;
			AccuracyText.text = LobbyInventory.AK47Shop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.AK47Shop.Accuracy / 90f;
			// Speed text is (1 - FireRate) * 10000, rounded and padded to at least two digits by
			// "00". A FireRate of 0.9 gives 0.1 * 10000 = 1000, shown as "1000". A FireRate of
			// 0.9999 gives 1, shown as "01".
			SpeedText.text = ((1f - LobbyInventory.AK47Shop.FireRate) * 10000).ToString("00");
			// The bar is 1 - FireRate, so a FireRate of 0.9 fills 0.1 of it. Any FireRate of 1 or
			// more gives zero or less, and the clamp shows an empty bar.
			SpeedImg.fillAmount = (1f - LobbyInventory.AK47Shop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.M14)
		{
			M14ShopModel.SetActive(true);
			NameWeapoonText.text = "M4";
			MagazineCapacityText.text = LobbyInventory.M14Shop.MaxAmmo.ToString() + "/" + LobbyInventory.M14Shop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.M14Shop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.M14Shop.Damage / 150f;
			AccuracyText.text = LobbyInventory.M14Shop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.M14Shop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.M14Shop.FireRate) * 100).ToString();
			SpeedText.text = ((1f - LobbyInventory.M14Shop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1f - LobbyInventory.M14Shop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.MP5)
		{
			MP5ShopModel.SetActive(true);
			NameWeapoonText.text = "MP5";
			MagazineCapacityText.text = LobbyInventory.MP5Shop.MaxAmmo.ToString() + "/" + LobbyInventory.MP5Shop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.MP5Shop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.MP5Shop.Damage / 150f;
			AccuracyText.text = LobbyInventory.MP5Shop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.MP5Shop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.MP5Shop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1f - LobbyInventory.MP5Shop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.UZI)
		{
			UZIShopModel.SetActive(true);
			NameWeapoonText.text = "MAC-10";
			MagazineCapacityText.text = LobbyInventory.UZIShop.MaxAmmo.ToString() + "/" + LobbyInventory.UZIShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.UZIShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.UZIShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.UZIShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.UZIShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.UZIShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1f - LobbyInventory.UZIShop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.AK47Mod)
		{
			AK47ModShopModel.SetActive(true);
			NameWeapoonText.text = "AKM+Scope";
			MagazineCapacityText.text = LobbyInventory.AK47ModShop.MaxAmmo.ToString() + "/" + LobbyInventory.AK47ModShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.AK47ModShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.AK47ModShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.AK47ModShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.AK47ModShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.AK47ModShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1f - LobbyInventory.AK47ModShop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.AKSU)
		{
			AKSUShopModel.SetActive(true);
			NameWeapoonText.text = "AKSU";
			MagazineCapacityText.text = LobbyInventory.AKSUShop.MaxAmmo.ToString() + "/" + LobbyInventory.AKSUShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.AKSUShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.AKSUShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.AKSUShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.AKSUShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.AKSUShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1f - LobbyInventory.AKSUShop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.M14Mod)
		{
			M14ModShopModel.SetActive(true);
			NameWeapoonText.text = "M4A1";
			MagazineCapacityText.text = LobbyInventory.M14ModShop.MaxAmmo.ToString() + "/" + LobbyInventory.M14ModShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.M14ModShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.M14ModShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.M14ModShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.M14ModShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.M14ModShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1f - LobbyInventory.M14ModShop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.MP5Mod)
		{
			MP5ModShopModel.SetActive(true);
			NameWeapoonText.text = "MP5 Mod";
			MagazineCapacityText.text = LobbyInventory.MP5ModShop.MaxAmmo.ToString() + "/" + LobbyInventory.MP5ModShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.MP5ModShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.MP5ModShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.MP5ModShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.MP5ModShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.MP5ModShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1f - LobbyInventory.MP5ModShop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.UZIMod)
		{
			UZIModShopModel.SetActive(true);
			NameWeapoonText.text = "UMP-45";
			MagazineCapacityText.text = LobbyInventory.UZIModShop.MaxAmmo.ToString() + "/" + LobbyInventory.UZIModShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.UZIModShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.UZIModShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.UZIModShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.UZIModShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.UZIModShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1f - LobbyInventory.UZIModShop.FireRate) / 1;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Sniper)
		{
			SniperShopModel.SetActive(true);
			NameWeapoonText.text = "AWP";
			MagazineCapacityText.text = LobbyInventory.SniperShop.MaxAmmo.ToString() + "/" + LobbyInventory.SniperShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.SniperShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.SniperShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.SniperShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.SniperShop.Accuracy / 90f;
			// Both sniper rifles measure from 2 instead of 1. A FireRate of 1.2 gives (0.8) *
			// 10000 = "8000" as text and 0.8 / 2 = 0.4 of the bar.
			SpeedText.text = ((2f - LobbyInventory.SniperShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (2f - LobbyInventory.SniperShop.FireRate) / 2;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.SWD)
		{
			SWDShopModel.SetActive(true);
			NameWeapoonText.text = "SVD";
			MagazineCapacityText.text = LobbyInventory.SWDShop.MaxAmmo.ToString() + "/" + LobbyInventory.SWDShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.SWDShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.SWDShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.SWDShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.SWDShop.Accuracy / 90f;
			SpeedText.text = ((2f - LobbyInventory.SWDShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (2f - LobbyInventory.SWDShop.FireRate) / 2;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Shotgun)
		{
			ShotgunShopModel.SetActive(true);
			NameWeapoonText.text = "SHOTGUN";
			MagazineCapacityText.text = LobbyInventory.ShotgunShop.MaxAmmo.ToString() + "/" + LobbyInventory.ShotgunShop.TotalAmmo.ToString();
			// Shotgun damage is multiplied by 5 for both text and bar. A stored Damage of 20 shows
			// "100" and fills 100 / 150 ≈ 0.67 of the bar.
			DamageText.text = (LobbyInventory.ShotgunShop.Damage*5f).ToString();
			DamageImg.fillAmount = (LobbyInventory.ShotgunShop.Damage*5f) / 150f;
			AccuracyText.text = LobbyInventory.ShotgunShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.ShotgunShop.Accuracy / 90f;
			// Shotguns measure from 1.5 for both text and bar. A FireRate of 0.9 gives 0.6 * 10000
			// = "6000" and 0.6 / 1.5 = 0.4 of the bar.
			SpeedText.text = ((1.5f - LobbyInventory.ShotgunShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1.5f - LobbyInventory.ShotgunShop.FireRate) / 1.5f;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.ShotgunBloky)
		{
			ShotgunBlokyShopModel.SetActive(true);
			NameWeapoonText.text = "SPAS-12";
			MagazineCapacityText.text = LobbyInventory.ShotgunBlokyShop.MaxAmmo.ToString() + "/" + LobbyInventory.ShotgunBlokyShop.TotalAmmo.ToString();
			DamageText.text = (LobbyInventory.ShotgunBlokyShop.Damage * 5f).ToString();
			DamageImg.fillAmount = (LobbyInventory.ShotgunBlokyShop.Damage * 5f) / 150f;
			AccuracyText.text = LobbyInventory.ShotgunBlokyShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.ShotgunBlokyShop.Accuracy / 90f;
			SpeedText.text = ((1.5f - LobbyInventory.ShotgunBlokyShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1.5f - LobbyInventory.ShotgunBlokyShop.FireRate) / 1.5f;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Beretta)
		{
			BerettaShopModel.SetActive(true);
			NameWeapoonText.text = "BERETTA";
			MagazineCapacityText.text = LobbyInventory.BerettaShop.MaxAmmo.ToString() + "/" + LobbyInventory.BerettaShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.BerettaShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.BerettaShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.BerettaShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.BerettaShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.BerettaShop.FireRate) * 10000).ToString("00");
			// For pistols and melee weapons the text measures from 1 and the bar from 1.5. A
			// FireRate of 0.5 shows "5000" but fills (1.5 - 0.5) / 1.5 ≈ 0.67 of the bar.
			SpeedImg.fillAmount = (1.5f - LobbyInventory.BerettaShop.FireRate) / 1.5f;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Glok)
		{
			GlokShopModel.SetActive(true);
			NameWeapoonText.text = "GLOCK";
			MagazineCapacityText.text = LobbyInventory.GlokShop.MaxAmmo.ToString() + "/" + LobbyInventory.GlokShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.GlokShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.GlokShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.GlokShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.GlokShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.GlokShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1.5f - LobbyInventory.GlokShop.FireRate) / 1.5f;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.DesertEagle)
		{
			DesertEagleShopModel.SetActive(true);
			NameWeapoonText.text = "DESERT EAGLE";
			MagazineCapacityText.text = LobbyInventory.DesertEagleShop.MaxAmmo.ToString() + "/" + LobbyInventory.DesertEagleShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.DesertEagleShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.DesertEagleShop.Damage / 150f;
			AccuracyText.text = LobbyInventory.DesertEagleShop.Accuracy.ToString();
			AccuracyImg.fillAmount = LobbyInventory.DesertEagleShop.Accuracy / 90f;
			SpeedText.text = ((1f - LobbyInventory.DesertEagleShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1.5f - LobbyInventory.DesertEagleShop.FireRate) / 1.5f;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Hatchet)
		{
			HatchetShopModel.SetActive(true);
			NameWeapoonText.text = "HATCHET";
			// Melee weapons have no magazine, so "-" replaces the ammo text, the accuracy bar is
			// zeroed, and AccuracyText stays empty from the reset above.
			MagazineCapacityText.text = "-";
			DamageText.text = LobbyInventory.HatchetShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.HatchetShop.Damage / 150f;
			// Set to zero explicitly because the bar is not reset at the start of this method, so
			// it would otherwise keep the previous weapon's fill.
			AccuracyImg.fillAmount = 0f;
			SpeedText.text = ((1f - LobbyInventory.HatchetShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1.5f - LobbyInventory.HatchetShop.FireRate) / 1.5f;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Knife)
		{
			KnifeShopModel.SetActive(true);
			NameWeapoonText.text = "KNIFE";
			MagazineCapacityText.text = "-";
			DamageText.text = LobbyInventory.KnifeShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.KnifeShop.Damage / 150f;
			AccuracyImg.fillAmount = 0f;
			SpeedText.text = ((1f - LobbyInventory.KnifeShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1.5f - LobbyInventory.KnifeShop.FireRate) / 1.5f;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Karambit)
		{
			KarambitShopModel.SetActive(true);
			NameWeapoonText.text = "KARAMBIT";
			MagazineCapacityText.text = "-";
			DamageText.text = LobbyInventory.KarambitShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.KarambitShop.Damage / 150f;
			AccuracyImg.fillAmount = 0f;
			SpeedText.text = ((1f - LobbyInventory.KarambitShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1.5f - LobbyInventory.KarambitShop.FireRate) / 1.5f;
		}
		else if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Katana)
		{
			KatanaShopModel.SetActive(true);
			NameWeapoonText.text = "KATANA";
			MagazineCapacityText.text = "-";
			DamageText.text = LobbyInventory.KatanaShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.KatanaShop.Damage / 150f;
			AccuracyImg.fillAmount = 0f;
			SpeedText.text = ((1f - LobbyInventory.KatanaShop.FireRate) * 10000).ToString("00");
			SpeedImg.fillAmount = (1.5f - LobbyInventory.KatanaShop.FireRate) / 1.5f;
		}
		else  if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Grenade)
		{
			GrenadeShopModel.SetActive(true);
			NameWeapoonText.text = "GRENADE";
			// The grenade's ammo text is fixed at "1/1" and not read from LobbyInventory. Both
			// accuracy and speed bars are zeroed, and their texts stay empty.
			MagazineCapacityText.text = "1/1";
			DamageText.text = LobbyInventory.GrenadeShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.GrenadeShop.Damage / 150f;
			AccuracyImg.fillAmount = 0f;
			SpeedImg.fillAmount = 0f;
		}
		else  if (LobbyShop.ShopInterface.SelectedItem == ShopItem.Bazooka)
		{
			BazookaShopModel.SetActive(true);
			NameWeapoonText.text = "M-79";
			// The launcher reads its Ammo field instead of MaxAmmo for the first number; apart
			// from damage, its other stats are left blank or zero just as for the grenade.
			MagazineCapacityText.text = LobbyInventory.BazookaShop.Ammo.ToString() + "/" + LobbyInventory.BazookaShop.TotalAmmo.ToString();
			DamageText.text = LobbyInventory.BazookaShop.Damage.ToString();
			DamageImg.fillAmount = LobbyInventory.BazookaShop.Damage / 150f;
			AccuracyImg.fillAmount = 0f;
			SpeedImg.fillAmount = 0f;
		}
	}
}
